/*
 * Exposes the user-account operations of the REST API as static methods: create, login check,
 * lookup by username and update. Each method builds a new RestClient on BaseApiUrl with TokenApi
 * in the "refreshtocken" header. Each one either deserializes a 2xx body into the returned model
 * or falls back to a ResponseCreator status. Login and the username lookup return
 * ResponseDataModel, which carries data. Create and Update return the plain ResponseModel. Create,
 * lookup and update share UserUri and differ by HTTP method, while login uses its own path.
 */
using System;
using EApp.Utils;
using EApp.Utils.StaticEnum;
using Newtonsoft.Json;
using RestSharp;

namespace EApp.Services
{
    public class UserServices : BaseServices
    {
        private const string UserUri = "/dorvomex/api/v1.0/user";
        /// <summary>
        /// Only Login posts here. All other user calls go to UserUri.
        /// </summary>
        private const string LoginUri = "/dorvomex/api/v1.0/login/check";

        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UserUri, Method.POST);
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
                return ResponseCreator.CreateResponse(ResponseStatus.Exception);
            }
            return ResponseCreator.CreateResponse(ResponseStatus.Error);
        }

        /// <summary>
        /// Posts the caller's credential JSON unchanged. A 2xx reply is parsed as the login result,
        /// any other status gives Error, and a thrown exception gives Exception.
        /// </summary>
        public static ResponseDataModel Login(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(LoginUri, Method.POST);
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
                return ResponseCreator.CreateResponseData(ResponseStatus.Exception);
            }
            return ResponseCreator.CreateResponseData(ResponseStatus.Error);
        }

        public static ResponseDataModel GetUserByUserName(string username)
        {
            var client = new RestClient(BaseApiUrl);
            // GET on the same path that Create and Update use with POST and PUT. The user is
            // selected by the query string, not a body.
            var request = new RestRequest(UserUri, Method.GET);
            request.AddHeader("refreshtocken", TokenApi);
            // Adds username as a "username" query parameter, passed as given.
            request.AddQueryParameter("username", username);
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
                return ResponseCreator.CreateResponseData(ResponseStatus.Exception);
            }
            return ResponseCreator.CreateResponseData(ResponseStatus.Error);
        }

        /// <summary>
        /// The body is the caller's JSON for the user, sent as-is.
        /// </summary>
        public static ResponseModel Update(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UserUri, Method.PUT);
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
                return ResponseCreator.CreateResponse(ResponseStatus.Exception);
            }
            // As with the other services' updates, a non-2xx reply becomes WarningUpdate rather
            // than Error.
            return ResponseCreator.CreateResponse(ResponseStatus.WarningUpdate);
        }
    }
}
