/*
 * Checks LoginController's sign-in flow against the stub API. The right password sets the
 * encrypted ProviderUser cookie and redirects to the illustration page. Wrong passwords raise a
 * failure count kept for the client, and an empty password is refused before the API is called.
 * After three failures a captcha held in the session is shown and checked, and log-out expires the
 * cookie. Some tests attach two controllers to one FakeHttp to play consecutive requests from the
 * same client.
 */
using System.Web.Mvc;
using EApp.Model;
using EApp.Utils;
using EApp.Web.Controllers;
using Newtonsoft.Json;
using Xunit;

namespace EApp.Tests
{
    [Collection("Stubs")]
    public class LoginTests
    {
        [Fact]
        public void TheRightPasswordSetsTheSignInCookie()
        {
            var http = new FakeHttp();
            var controller = http.Attach(new LoginController());
            var result = controller.Index(new LoginItem { USERNAME = "agent", PASSWORD = "agent123" });

            Assert.Equal("/bang-minh-hoa", Assert.IsType<RedirectResult>(result).Url);
            // The cookie value decrypts to the user's JSON, which is the same form that
            // FakeHttp.SignedIn builds.
            var user = JsonConvert.DeserializeObject<LoginItem>(Encryptor.Decrypt(http.ResponseCookies["ProviderUser"].Value));
            Assert.Equal("Nguyễn Văn An", user.FULLNAME);
            Assert.Equal(0, controller.GetLoginFail());
        }

        [Fact]
        public void AWrongPasswordCountsUpTheFailuresOfTheClient()
        {
            // The client sends no cookies back: the count is kept for it all the same.
            var http = new FakeHttp();
            // This first attempt is counted once. The second controller, on the same client, sees
            // that count, so the count reaches 2 although no cookie is sent back.
            http.Attach(new LoginController()).Index(new LoginItem { USERNAME = "agent", PASSWORD = "wrong" });
            var controller = http.Attach(new LoginController());
            var result = controller.Index(new LoginItem { USERNAME = "agent", PASSWORD = "wrong" });

            Assert.IsType<ViewResult>(result);
            Assert.Equal(2, controller.GetLoginFail());
            Assert.Null(http.ResponseCookies["ProviderUser"]);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedBeforeTheApi()
        {
            var controller = new FakeHttp().Attach(new LoginController());
            var result = Assert.IsType<ViewResult>(controller.Index(new LoginItem { USERNAME = "agent" }));

            Assert.NotNull(result.ViewBag.Message);
            // The count stays 0, so a refusal before the API is not counted as a failure.
            Assert.Equal(0, controller.GetLoginFail());
        }

        [Fact]
        public void AfterThreeFailuresTheCaptchaIsShownAndChecked()
        {
            var http = new FakeHttp();
            var controller = http.Attach(new LoginController());
            // SetLoginFail(3) puts the client straight at the captcha threshold without three real
            // attempts.
            controller.SetLoginFail(3);
            Assert.True(((ViewResult)controller.Index()).ViewBag.ShowCaptcha);

            var image = Assert.IsType<FileContentResult>(controller.ShowCaptchaImage());
            Assert.Equal("image/png", image.ContentType);
            // The captcha text is the only session entry and is stored as a string, which lets the
            // test read it back and answer correctly.
            Assert.IsType<string>(Assert.Single(http.Session).Value);

            System.Func<LoginItem> right = () => new LoginItem { USERNAME = "agent", PASSWORD = "agent123" };
            Assert.IsType<ViewResult>(controller.Index(right(), captcha: "wrong"));
            Assert.Null(http.ResponseCookies["ProviderUser"]);

            controller.ShowCaptchaImage();
            var text = (string)Assert.Single(http.Session).Value;
            // The answer is the stored text in lower case, and with the right password it now
            // signs in.
            Assert.IsType<RedirectResult>(controller.Index(right(), captcha: text.ToLower()));
            Assert.NotNull(http.ResponseCookies["ProviderUser"]);
        }

        [Fact]
        public void LogOutExpiresTheSignInCookie()
        {
            var http = new FakeHttp().SignedIn();
            var result = http.Attach(new LoginController()).LogOut();

            Assert.Equal("/", Assert.IsType<RedirectResult>(result).Url);
            // Log-out sends ProviderUser back with an expiry in the past, which browsers treat as
            // deleting the cookie.
            Assert.True(http.ResponseCookies["ProviderUser"].Expires < System.DateTime.Now);
        }
    }
}
