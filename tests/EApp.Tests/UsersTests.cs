/*
 * Drives the users, home and illustration controllers through FakeHttp, signed in or not, and
 * checks their results. The last test also calls UserServices directly to confirm that a
 * form-created user reached the API on port 9898. The servers from the "Stubs" collection must be
 * running for that.
 */
using System.Web.Mvc;
using EApp.Model;
using EApp.Services;
using EApp.Utils;
using EApp.Web.Controllers;
using Newtonsoft.Json;
using Xunit;

namespace EApp.Tests
{
    [Collection("Stubs")]
    public class UsersTests
    {
        [Fact]
        public void GuardedPagesSendAVisitorWhoIsNotSignedInToTheSignIn()
        {
            // Each guarded action returns a redirect to "/" when FakeHttp has not been signed in.
            Assert.Equal("/", Assert.IsType<RedirectResult>(new FakeHttp().Attach(new UsersController()).MyProfile()).Url);
            Assert.Equal("/", Assert.IsType<RedirectResult>(new FakeHttp().Attach(new HomeController()).Index()).Url);
            Assert.Equal("/", Assert.IsType<RedirectResult>(new FakeHttp().Attach(new IllustrationController()).Index()).Url);
        }

        [Fact]
        public void MyProfileShowsTheSignedInUsersRecord()
        {
            var result = Assert.IsType<ViewResult>(new FakeHttp().SignedIn().Attach(new UsersController()).MyProfile());

            Assert.Equal("agent@eapp.local", Assert.IsType<LoginItem>(result.Model).EMAIL);
        }

        [Fact]
        public void AUserCreatedThroughTheFormReachesTheApi()
        {
            var http = new FakeHttp().SignedIn();
            // The "do" value of "add" chooses the create path of AjaxForm.
            http.Values["do"] = "add";
            var result = http.Attach(new UsersController()).AjaxForm(new LoginItem { USERNAME = "hoa", PASSWORD = "hoa123", FULLNAME = "Đỗ Thị Hoa" });

            Assert.Equal("00", Assert.IsType<ResponseModel>(Assert.IsType<JsonResult>(result).Data).StatusCode);
            var stored = UserServices.GetUserByUserName("hoa");
            Assert.Equal("Đỗ Thị Hoa", JsonConvert.DeserializeObject<LoginItem>(stored.Data).FULLNAME);
            // Logging in with the new password and getting "00" shows the stored password matches
            // the one posted through the form.
            Assert.Equal("00", UserServices.Login(JsonConvert.SerializeObject(new LoginItem { USERNAME = "hoa", PASSWORD = "hoa123" })).StatusCode);
        }
    }
}
