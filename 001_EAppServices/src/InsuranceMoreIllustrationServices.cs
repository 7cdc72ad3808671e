/*
 * Calls the remote insurance-more-illustration endpoints to list, create, update and delete by id.
 * Each method builds a new RestClient on BaseApiUrl, sends the token in the refreshtocken header
 * and runs synchronously. It then either deserializes the body on success or returns a
 * ResponseCreator status. Create returns ResponseDataModel, so any data the server sends back
 * reaches the caller, while Update and Delete return the plainer ResponseModel.
 */
using System;
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;

namespace EApp.Services
{
    public class InsuranceMoreIllustrationServices : BaseServices
    {
        /// <summary>
        /// GetAll uses this list path, and every other method shares UpdateUri and picks the
        /// operation through the HTTP verb.
        /// </summary>
        private const string ListAllUri = "/dorvomex/api/v1.0/insurance-more-illustration/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/insurance-more-illustration";

        public static ResponseDataModel GetAll()
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(ListAllUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);

            try
            {
                var response = client.Execute(request);

                if (response.IsSuccessful) return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Exception);
            }

            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Error);
        }

        /// <summary>
        /// Returns the full response envelope, including any data the server sends back. A non-2xx
        /// response gives Error.
        /// </summary>
        public static ResponseDataModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            request.AddParameter("application/json", model, ParameterType.RequestBody);

            try
            {
                // Execute runs synchronously and blocks the calling thread until the response
                // returns.
                var response = client.Execute(request);

                if (response.IsSuccessful)
                {
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Exception);
            }

            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Error);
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

                if (response.IsSuccessful) return JsonConvert.DeserializeObject<ResponseModel>(response.Content);
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.Exception);
            }

            // All unsuccessful updates collapse to MethodNotAllowed, so this result cannot be used
            // to tell the server's status codes apart.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.MethodNotAllowed);
        }

        /// <summary>
        /// Deletes by integer id rather than by a JSON body, with the id added as a plain request
        /// parameter.
        /// </summary>
        public static ResponseModel Delete(int id)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            request.AddParameter("id", id);

            try
            {
                var response = client.Execute(request);

                if (response.IsSuccessful) return JsonConvert.DeserializeObject<ResponseModel>(response.Content);
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.Exception);
            }

            // Applies the same MethodNotAllowed mapping as Update to any failed delete.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.MethodNotAllowed);
        }
    }
}
