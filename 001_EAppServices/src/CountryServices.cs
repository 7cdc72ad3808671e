/*
 * Reads the country list from the remote API and sends create, update and delete requests to the
 * country resource path held in UpdateUri, the same resource as the one listed. Each static
 * call builds its own client and request, adds the inherited TokenApi as the refreshtocken header
 * and executes synchronously. A successful reply is parsed from JSON. An exception in the try
 * gives BadRequest, and any other failure gives a fixed fallback status.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class CountryServices : BaseServices
    {
        private const string ListAllUri = "/dorvomex/api/v1.0/country/get-list";
        /// <summary>
        /// All three write methods use this path, so changing it moves create, update and delete
        /// together.
        /// </summary>
        private const string UpdateUri = "/dorvomex/api/v1.0/country";

        public static ResponseDataModel GetAll()
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(ListAllUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);

            try
            {
                // RestSharp reports failed connections and error codes through the returned
                // response, so IsSuccessful being false covers both, and the catch below mainly
                // handles parse failures.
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
            // The list call's fallback keeps no detail from the server.
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Create returns ResponseModel and falls back to InternalServerError on an unsuccessful
        /// reply.
        /// </summary>
        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            // The string is sent as given; it is not validated or re-serialized here.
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
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InternalServerError);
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
            // Update and Delete fall back to InvalidParameter instead of InternalServerError.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            // Delete passes the record in the JSON body, not in the URL.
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
