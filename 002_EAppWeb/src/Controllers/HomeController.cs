/*
 * Serves the home pages: Index and GetProfile need a signed-in user from the base LoginItem, while
 * About and Contact only set a message for their views.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using EApp.Model;
using EApp.Utils;

namespace EApp.Web.Controllers
{
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            var provider = LoginItem();
            // An empty FULLNAME means there is no sign-in cookie, so the user is sent to the root,
            // which the default route maps to Login/Index.
            if (string.IsNullOrEmpty(provider.FULLNAME))
            {
                return Redirect("/");
            }
            return View();
        }

        public ActionResult GetProfile()
        {
            var provider = LoginItem();
            if (string.IsNullOrEmpty(provider.FULLNAME))
            {
                return Redirect("/");
            }
            return View(provider);
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
