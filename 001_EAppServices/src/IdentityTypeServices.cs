/*
 * Wraps the identity-type resource of the remote API in static list, create, update and delete
 * methods. Each method builds a request against the inherited BaseApiUrl with the inherited
 * TokenApi in the refreshtocken header. It runs the request with RestSharp's synchronous Execute
 * and maps the outcome to a response model. There are three outcomes per call: a parsed 2xx body,
 * BadRequest when the try block throws, or a fixed fallback status otherwise.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class IdentityTypeServices : BaseServices
    {
        /// <summary>
        /// ListAllUri appends get-list to the resource path; UpdateUri is used for all three
        /// writes.
        /// </summary>
        private const string ListAllUri = "/dorvomex/api/v1.0/identity-type/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/identity-type";

        public static ResponseDataModel GetAll()
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(ListAllUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);

            try
            {
                // Execute records network errors and timeouts on the response rather than throwing
                // them, so IsSuccessful being false covers both HTTP error codes and failed
                // connections.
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
            // Every unsuccessful list call gets the same InternalServerError, whatever the cause.
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Returns ResponseModel; a failed create falls back to InternalServerError, not
        /// InvalidParameter as Update does.
        /// </summary>
        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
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
            // Delete below uses the same fallback, so a rejected update and a server fault look
            // alike to the caller.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            // The body is sent with DELETE, so whatever identifies the record must be inside the
            // JSON string.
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
