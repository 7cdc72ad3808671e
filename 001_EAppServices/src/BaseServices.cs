/*
 * Shared base URLs and API token that the service classes inherit as static fields.
 */
namespace EApp.Services
{
    public class BaseServices
    {
        public static readonly string BaseApiUrl = "http://localhost:9898";
        public static readonly string BaseApiPdfUrl = "http://localhost:56565";
        public static readonly string TokenApi = "<api-token>";
    }
}
