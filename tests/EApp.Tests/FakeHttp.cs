/*
 * Gives a controller a mocked HTTP context whose request, response and session read from and write
 * to the public collections of one FakeHttp. A test can therefore seed values and cookies before
 * an action and inspect the response cookies and session after it. Attach can be called for
 * several controllers in turn; they then share the same collections and client address, which lets
 * a test play several requests from one client. SignedIn adds the sign-in cookie before attaching.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EApp.Model;
using EApp.Utils;
using Moq;
using Newtonsoft.Json;

namespace EApp.Tests
{
    /// <summary>
    /// One client's request to a controller: its values (form and query string), cookies, session
    /// and address, and the cookies that the controller sets on the response.
    /// </summary>
    public sealed class FakeHttp
    {
        public readonly NameValueCollection Values = new NameValueCollection();
        public readonly HttpCookieCollection RequestCookies = new HttpCookieCollection();
        public readonly HttpCookieCollection ResponseCookies = new HttpCookieCollection();
        public readonly Dictionary<string, object> Session = new Dictionary<string, object>();
        /// <summary>
        /// A fresh GUID is made per instance, so two FakeHttp objects never share a client address.
        /// </summary>
        public readonly string ClientAddress = System.Guid.NewGuid().ToString();

        public T Attach<T>(T controller) where T : Controller
        {
            var request = new Mock<HttpRequestBase>();
            // The request indexer answers from Values alone, so form and query-string values are
            // not told apart, and a missing key gives null.
            request.Setup(o => o[It.IsAny<string>()]).Returns((string key) => Values[key]);
            request.Setup(o => o.Cookies).Returns(RequestCookies);
            request.Setup(o => o.UserHostAddress).Returns(ClientAddress);

            var response = new Mock<HttpResponseBase>();
            response.Setup(o => o.Cookies).Returns(ResponseCookies);
            // SetCookie goes into ResponseCookies with Set, so a cookie that is set twice keeps
            // only its last value, and tests find it where Cookies puts it.
            response.Setup(o => o.SetCookie(It.IsAny<HttpCookie>())).Callback((HttpCookie cookie) => ResponseCookies.Set(cookie));

            var session = new Mock<HttpSessionStateBase>();
            // A missing session key reads as null rather than throwing.
            session.Setup(o => o[It.IsAny<string>()]).Returns((string key) => Session.TryGetValue(key, out var value) ? value : null);
            session.SetupSet(o => o[It.IsAny<string>()] = It.IsAny<object>()).Callback((string key, object value) => Session[key] = value);
            session.Setup(o => o.Remove(It.IsAny<string>())).Callback((string key) => Session.Remove(key));

            var server = new Mock<HttpServerUtilityBase>();
            server.Setup(o => o.MapPath(It.IsAny<string>()))
                .Returns((string path) => Path.Combine(StubServers.RepoRoot, "002_EAppWeb", "src", path.TrimStart('~', '/')));

            var context = new Mock<HttpContextBase>();
            context.Setup(o => o.Request).Returns(request.Object);
            context.Setup(o => o.Response).Returns(response.Object);
            context.Setup(o => o.Session).Returns(session.Object);
            context.Setup(o => o.Server).Returns(server.Object);

            controller.ControllerContext = new ControllerContext(context.Object, new RouteData(), controller);
            return controller;
        }

        /// <summary>Signs the seeded agent in, with the cookie that a sign-in sets.</summary>
        public FakeHttp SignedIn()
        {
            var user = new LoginItem { USERNAME = "agent", FULLNAME = "Nguyễn Văn An" };
            // The cookie holds the user's JSON encrypted with Encryptor, which is the form that
            // LoginTests decrypts after a real sign-in.
            RequestCookies.Add(new HttpCookie("ProviderUser", Encryptor.Encrypt(JsonConvert.SerializeObject(user))));
            return this;
        }
    }
}
