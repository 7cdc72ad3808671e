/*
 * Handles the extra-coverage records, stored under the insurance-more resource of the remote API,
 * through four stateless static methods. Each builds a RestClient on the inherited BaseApiUrl,
 * sets the inherited TokenApi in the refreshtocken header and executes the request on the calling
 * thread. The response is parsed only when RestSharp marks it successful. Otherwise the method
 * returns a status object from ResponseCreator, so failures inside the try come back as models
 * rather than exceptions.
 */
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace EApp.Services
{
    public class InsuranceMoreServices : BaseServices
    {
        private const string ListAllUri = "/dorvomex/api/v1.0/insurance-more/get-list";
        private const string UpdateUri = "/dorvomex/api/v1.0/insurance-more";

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
                    // Deserialization sits inside the try, so a successful reply with unparseable
                    // content becomes BadRequest instead of propagating.
                    return JsonConvert.DeserializeObject<ResponseDataModel>(response.Content);
                }
            }
            catch (Exception)
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.BadRequest);
            }
            // Non-2xx replies and transport failures both end here as InternalServerError.
            return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.InternalServerError);
        }

        /// <summary>
        /// Returns the plain ResponseModel, unlike GetAll's ResponseDataModel.
        /// </summary>
        public static ResponseModel Create(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.POST);
            request.AddHeader("refreshtocken", TokenApi);
            // The caller serializes the record; this method only forwards the string as the JSON
            // body.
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
            // For writes that change an existing record, an unsuccessful reply is reported as
            // InvalidParameter.
            return ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.InvalidParameter);
        }

        public static ResponseModel Delete(string model)
        {
            var client = new RestClient(BaseApiUrl);
            var request = new RestRequest(UpdateUri, Method.DELETE);
            request.AddHeader("refreshtocken", TokenApi);
            // DELETE sends the same kind of JSON body as PUT, so the server identifies the record
            // from the body.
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
