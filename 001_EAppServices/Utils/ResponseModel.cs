/*
 * The status code and message that every service answer carries; ResponseDataModel adds Data.
 */
namespace EApp.Utils
{
    public class ResponseModel
    {
        public string StatusCode { get; set; }
        public string Message { get; set; }
    }
}
