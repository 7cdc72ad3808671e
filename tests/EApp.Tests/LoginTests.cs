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
            var result = http.Attach(new LoginController()).Index(new LoginItem { USERNAME = "agent", PASSWORD = "agent123" });

            Assert.Equal("/bang-minh-hoa", Assert.IsType<RedirectResult>(result).Url);
            var user = JsonConvert.DeserializeObject<LoginItem>(Encryptor.Decrypt(http.ResponseCookies["ProviderUser"].Value));
            Assert.Equal("Nguyễn Văn An", user.FULLNAME);
            Assert.Equal("0", http.ResponseCookies["StatusLg"].Value);
        }

        [Fact]
        public void AWrongPasswordCountsUpTheFailures()
        {
            var http = new FakeHttp();
            http.RequestCookies.Add(new System.Web.HttpCookie("StatusLg", "1"));
            var result = http.Attach(new LoginController()).Index(new LoginItem { USERNAME = "agent", PASSWORD = "wrong" });

            Assert.IsType<ViewResult>(result);
            Assert.Equal("2", http.ResponseCookies["StatusLg"].Value);
            Assert.Null(http.ResponseCookies["ProviderUser"]);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedBeforeTheApi()
        {
            var http = new FakeHttp();
            var result = Assert.IsType<ViewResult>(http.Attach(new LoginController()).Index(new LoginItem { USERNAME = "agent" }));

            Assert.NotNull(result.ViewBag.Message);
            Assert.Null(http.ResponseCookies["StatusLg"]);
        }

        [Fact]
        public void AfterThreeFailuresTheCaptchaIsShownAndChecked()
        {
            var http = new FakeHttp();
            http.RequestCookies.Add(new System.Web.HttpCookie("StatusLg", "3"));
            var controller = http.Attach(new LoginController());
            Assert.True(((ViewResult)controller.Index()).ViewBag.ShowCaptcha);

            var image = Assert.IsType<FileContentResult>(controller.ShowCaptchaImage());
            Assert.Equal("image/png", image.ContentType);
            Assert.IsType<string>(Assert.Single(http.Session).Value);

            System.Func<LoginItem> right = () => new LoginItem { USERNAME = "agent", PASSWORD = "agent123" };
            Assert.IsType<ViewResult>(controller.Index(right(), captcha: "wrong"));
            Assert.Null(http.ResponseCookies["ProviderUser"]);

            controller.ShowCaptchaImage();
            var text = (string)Assert.Single(http.Session).Value;
            Assert.IsType<RedirectResult>(controller.Index(right(), captcha: text.ToLower()));
            Assert.NotNull(http.ResponseCookies["ProviderUser"]);
        }

        [Fact]
        public void LogOutExpiresTheSignInCookie()
        {
            var http = new FakeHttp().SignedIn();
            var result = http.Attach(new LoginController()).LogOut();

            Assert.Equal("/", Assert.IsType<RedirectResult>(result).Url);
            Assert.True(http.ResponseCookies["ProviderUser"].Expires < System.DateTime.Now);
        }
    }
}
