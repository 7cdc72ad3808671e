/*
 * Fetches illustration PDF data from the separate PDF service in one synchronous GET. It returns
 * the deserialized ResponseDataModel on success, or a status-only Error or Exception result
 * otherwise.
 */
using System;
using EApp.Utils;
using Newtonsoft.Json;
using RestSharp;

namespace EApp.Services
{
    public class IllustrationPdfServices : BaseServices
    {
        private const string GetUri = "pdf/api/v1.0/insurrance-api";

        public static ResponseDataModel GetPdf()
        {
            // Uses BaseApiPdfUrl rather than BaseApiUrl, and adds no token header, unlike the
            // other service calls.
            var client = new RestClient(BaseApiPdfUrl);
            var request = new RestRequest(GetUri, Method.GET);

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
    }
}
