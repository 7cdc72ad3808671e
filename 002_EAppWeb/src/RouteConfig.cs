/*
 * Maps fixed short URLs to specific controller actions ahead of the general controller/action/id
 * route. That route is added last so it cannot capture these paths.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace EApp.Web
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd resources skip routing and go to their own handlers.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Each fixed route matches only its exact path, for example /user runs Users.AjaxForm,
            // and names a namespace to look in for the controller.
            routes.MapRoute(
                "user",
                "user",
                new { controller = "Users", action = "AjaxForm" },
                new[] { "Code.Web.Controllers" }
            );

            routes.MapRoute(
                "illustration-form",
                "illustration-form",
                new { controller = "Illustration", action = "Index" },
                new[] { "Code.Web.Controllers" }
            );

            routes.MapRoute(
                "my-profile",
                "my-profile",
                new { controller = "Users", action = "MyProfile" },
                new[] { "Code.Web.Controllers" }
            );

            routes.MapRoute(
                "logout",
                "logout",
                new { controller = "Login", action = "LogOut" },
                new[] { "Code.Web.Controllers" }
            );

            // bang-minh-hoa reaches the same Home.Index as /Home/Index.
            routes.MapRoute(
                "bang-minh-hoa",
                "bang-minh-hoa",
                new { controller = "Home", action = "Index" },
                new[] { "Code.Web.Controllers" }
            );

            routes.MapRoute(
                "ShowCaptchaImage",
                "ShowCaptchaImage",
                new { controller = "Login", action = "ShowCaptchaImage" },
                new[] { "Code.Web.Controllers" }
            );

            // An empty path resolves to Login/Index, where HomeController sends users who are not
            // signed in, and id may be left out.
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Login", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
