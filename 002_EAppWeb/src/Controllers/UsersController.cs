/*
 * Lets a signed-in user view their own profile and post a form that creates a user or updates
 * their own record through UserServices. Each action first reads the signed-in record with
 * LoginItem() and sends the browser to the site root when that record has no FULLNAME.
 * SignedInUser then fetches the stored record by USERNAME and falls back to the signed-in record
 * when the service's StatusCode is anything other than "00".
 */
using System.Web.Mvc;
using EApp.Model;
using EApp.Services;
using Newtonsoft.Json;

namespace EApp.Web.Controllers
{
    public class UsersController : BaseController
    {
        public ActionResult MyProfile()
        {
            var provider = LoginItem();
            if (string.IsNullOrEmpty(provider.FULLNAME))
            {
                return Redirect("/");
            }
            return View(SignedInUser(provider));
        }

        [HttpGet]
        public ActionResult AjaxForm()
        {
            var provider = LoginItem();
            if (string.IsNullOrEmpty(provider.FULLNAME))
            {
                return Redirect("/");
            }
            // Only the Edit action loads the stored record into the form; any other DoAction value
            // shows an empty LoginItem and marks the form as "add".
            var edit = DoAction == StaticEnum.ActionType.Edit;
            ViewBag.Do = edit ? "edit" : "add";
            return View(edit ? SignedInUser(provider) : new LoginItem());
        }

        /// <summary>
        /// Creates a user, or with do=edit or do=update updates the signed-in user's own record,
        /// and answers the API's response.
        /// </summary>
        [HttpPost]
        public ActionResult AjaxForm(LoginItem model)
        {
            var provider = LoginItem();
            if (string.IsNullOrEmpty(provider.FULLNAME))
            {
                return Redirect("/");
            }
            if (DoAction == StaticEnum.ActionType.Edit || DoAction == StaticEnum.ActionType.Update)
            {
                // The username is taken from the signed-in record, not from the form, so the
                // update names the signed-in user's record whatever username was posted.
                model.USERNAME = provider.USERNAME;
                return Json(UserServices.Update(JsonConvert.SerializeObject(model)));
            }
            return Json(UserServices.Create(JsonConvert.SerializeObject(model)));
        }

        private static LoginItem SignedInUser(LoginItem provider)
        {
            var response = UserServices.GetUserByUserName(provider.USERNAME);
            return response.StatusCode == "00" ? JsonConvert.DeserializeObject<LoginItem>(response.Data) : provider;
        }
    }
}
