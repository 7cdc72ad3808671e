/*
 * Builds the answers that the services return by looking a ResponseStatus up in one static table
 * of code and message pairs. CreateResponse gives the pair alone and CreateResponseData adds a
 * payload. CreateResponseValidate keeps the code but puts in the caller's message and a field
 * name.
 */
using System.Collections.Generic;
using EApp.Utils.StaticEnum;

namespace EApp.Utils
{
    public static class ResponseCreator
    {
        /// <summary>
        /// The code and message of each status. Success is "00", which every caller checks for.
        /// </summary>
        private static readonly Dictionary<ResponseStatus, KeyValuePair<string, string>> Statuses =
            new Dictionary<ResponseStatus, KeyValuePair<string, string>>
            {
                { ResponseStatus.Success, new KeyValuePair<string, string>("00", "Thành công") },
                { ResponseStatus.Error, new KeyValuePair<string, string>("01", "Có lỗi xảy ra, vui lòng thử lại") },
                { ResponseStatus.Exception, new KeyValuePair<string, string>("02", "Có lỗi ngoại lệ xảy ra khi xử lý") },
                { ResponseStatus.BadRequest, new KeyValuePair<string, string>("03", "Yêu cầu không hợp lệ") },
                { ResponseStatus.InternalServerError, new KeyValuePair<string, string>("04", "Máy chủ gặp lỗi, vui lòng thử lại sau") },
                { ResponseStatus.InvalidParameter, new KeyValuePair<string, string>("05", "Tham số không hợp lệ") },
                { ResponseStatus.MethodNotAllowed, new KeyValuePair<string, string>("06", "Thao tác không được phép") },
                { ResponseStatus.WarningUpdate, new KeyValuePair<string, string>("07", "Cập nhật không thành công") },
                { ResponseStatus.UnValidate, new KeyValuePair<string, string>("08", "Dữ liệu chưa hợp lệ") },
                { ResponseStatus.Failed, new KeyValuePair<string, string>("09", "Lưu dữ liệu không thành công") }
            };

        /// <summary>
        /// Every ResponseStatus member has an entry, so a named status always finds its pair; an
        /// int cast to ResponseStatus outside 0 to 9 throws KeyNotFoundException. For example,
        /// Failed gives StatusCode "09".
        /// </summary>
        public static ResponseModel CreateResponse(ResponseStatus status)
        {
            return new ResponseModel { StatusCode = Statuses[status].Key, Message = Statuses[status].Value };
        }

        public static ResponseDataModel CreateResponseData(ResponseStatus status, string data = null)
        {
            return new ResponseDataModel { StatusCode = Statuses[status].Key, Message = Statuses[status].Value, Data = data };
        }

        /// <summary>
        /// A validation answer: its own message, and in Data the name of the form field at fault.
        /// </summary>
        public static ResponseDataModel CreateResponseValidate(ResponseStatus status, string message, string field = null)
        {
            // The code still comes from the table, so
            // CreateResponseValidate(ResponseStatus.UnValidate, ValidateConst.BuyPhoneEmpty,
            // "Phone1") answers "08" with that phone message and Data "Phone1"; the table's own
            // message goes unused.
            return new ResponseDataModel { StatusCode = Statuses[status].Key, Message = message, Data = field };
        }
    }
}
