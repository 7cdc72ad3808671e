/*
 * Connects the application to the insurance product records on the remote API. GetAll fetches the
 * list; Create, Update and Delete send a caller-built JSON string to one shared path using POST,
 * PUT or DELETE respectively. Each call makes its own RestClient and request and adds the
 * inherited token header. It returns a response model, either parsed from a 2xx body or built by
 * ResponseCreator with a status chosen by how the call failed.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class InsuranceServices : BaseServices
    {
        private const string ListAllUri = "/dorvomex/api/v1.0/insurance/get-list";
        /// <summary>
        /// One path serves all writes; only the HTTP method tells the server which operation is
        /// meant.
        /// </summary>
        private const string UpdateUri = "/dorvomex/api/v1.0/insurance";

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
                    // Any status from 200 to 299 counts as success here, so a 204 reply with no
                    // body is still handed to the JSON parser.
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                // Chiefly reached by a parse failure in DeserializeObject, since Execute itself
                // does not throw on network or HTTP errors.
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.BadRequest);
            }
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Failed creates report InternalServerError, matching GetAll rather than Update and
        /// Delete.
        /// </summary>
        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            // The model argument is placed verbatim as the request body with an application/json
            // content type.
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
            // HTTP error codes and lost connections both end here as InvalidParameter; the
            // server's message is discarded.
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
