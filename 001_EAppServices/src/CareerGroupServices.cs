/*
 * Gives the application four blocking calls for career groups on the remote API. One is a list
 * read; the other three write to a single resource path and are told apart by POST, PUT and
 * DELETE. Each call is self-contained: it creates its client on every call and sends the inherited
 * TokenApi as the refreshtocken header, so the calls can run in any order. Replies are judged only
 * by IsSuccessful and then parsed from JSON.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class CareerGroupServices : BaseServices
    {
        private const string ListAllUri = "/dorvomex/api/v1.0/career-group/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/career-group";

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
                    // Parsing happens inside the try, so a 2xx body that is not valid JSON for
                    // ResponseDataModel is reported as BadRequest rather than thrown to the
                    // caller.
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.BadRequest);
            }
            // Reached when IsSuccessful is false; the actual HTTP code and any error body from the
            // server are not passed on.
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Create here returns ResponseModel, matching Update and Delete, and its failure fallback
        /// is InternalServerError.
        /// </summary>
        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            // The caller supplies already-serialized JSON; the string is not checked here, so a
            // malformed body only shows up in the server's reply.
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
            // Unlike Create, a failed update falls back to InvalidParameter, so the two write
            // calls signal the same failure differently.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            // The record to delete travels in the body; the path carries no identifier.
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
