/*
 * Serves the CareerGroup index view with no data and no sign-in check.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace EApp.Web.Controllers
{
    public class CareerGroupController : Controller
    {
        // GET: CareerGroup
        public ActionResult Index()
        {
            return View();
        }
    }
}
