/*
 * Exposes list, create, update and delete for illustrations as static calls. Each call builds a
 * fresh RestClient from the inherited BaseApiUrl, sends TokenApi in the refreshtocken header and
 * blocks until the reply arrives. Nothing is shared between calls except those two inherited
 * values, so no call order is required. A 2xx reply is deserialized into the return model;
 * anything else becomes a status response made by ResponseCreator.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class IllustrationServices : BaseServices
    {
        /// <summary>
        /// The list call has its own path; create, update and delete share UpdateUri and differ
        /// only in HTTP verb.
        /// </summary>
        private const string ListAllUri = "/dorvomex/api/v1.0/illustration/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/illustration";

        public static ResponseDataModel GetAll()
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(ListAllUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);

            try
            {
                // RestSharp's Execute reports failed connections and non-2xx codes through the
                // response instead of throwing, so those reach the fallback return below, while
                // the catch mainly sees a reply body that cannot be deserialized.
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
            // The server's own error status and body are dropped here in favour of
            // InternalServerError.
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Create returns ResponseDataModel here, the same type as GetAll, rather than
        /// ResponseModel.
        /// </summary>
        public static ResponseDataModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            // The string is sent unchanged as the JSON body, so the caller must already have
            // serialized it.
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
            // Failed updates and deletes report InvalidParameter, whereas list and create report
            // InternalServerError for the same situation.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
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
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

    }
}
