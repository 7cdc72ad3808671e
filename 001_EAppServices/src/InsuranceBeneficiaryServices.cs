/*
 * Lets the application read and change insurance beneficiary records on the remote API through
 * four independent static methods. Each one builds its own client and request, adds the inherited
 * TokenApi under the refreshtocken header and executes synchronously, so a slow server blocks the
 * caller's thread. Success means a 2xx reply whose body parses into the return type. Everything
 * else collapses into a status made by ResponseCreator.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class InsuranceBeneficiaryServices : BaseServices
    {
        /// <summary>
        /// GetAll reads from the get-list path; every write goes to the bare resource path with a
        /// different verb.
        /// </summary>
        private const string ListAllUri = "/dorvomex/api/v1.0/insurance-beneficiary/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/insurance-beneficiary";

        public static ResponseDataModel GetAll()
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(ListAllUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);

            try
            {
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    // The reply body is parsed straight into ResponseDataModel; a body that does
                    // not parse throws inside the try and is reported as BadRequest.
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.BadRequest);
            }
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Returns ResponseDataModel, the same type as GetAll, unlike Update and Delete.
        /// </summary>
        public static ResponseDataModel Create(string model)
        {
            // A new RestClient per call means no client settings carry over from one call to the
            // next.
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            request.AddParameter("application/json", model, ParameterType.RequestBody);

            try
            {
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.BadRequest);
            }
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        public static ResponseModel Update(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.PUT);
            request.AddHeader("refreshtocken", TokenApi);
            request.AddParameter("application/json", model, ParameterType.RequestBody);

            try
            {
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    return JsonConvert.DeserializeObject<ResponseModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.BadRequest);
            }
            // Any non-2xx status, a timeout or an unreachable host lands here, since Execute does
            // not throw for these. All of them are reported as InvalidParameter regardless of the
            // real cause.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            // DELETE carries the record as a JSON body instead of an id in the path, so the server
            // has to read bodies on DELETE.
            request.AddParameter("application/json", model, ParameterType.RequestBody);

            try
            {
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    return JsonConvert.DeserializeObject<ResponseModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.BadRequest);
            }
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }
    }
}
