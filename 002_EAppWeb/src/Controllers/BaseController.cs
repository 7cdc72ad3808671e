/*
 * Shared base for controllers that parses common request values and keeps sign-in state. The
 * signed-in user is kept in an encrypted JSON cookie that SetLoginSuccess writes and LoginItem
 * reads back. A failed sign-in count is kept in the server cache, keyed by client address;
 * SetLoginFail stores it and GetLoginFail returns it.
 */
using EApp.Utils;
using EApp.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;

namespace EApp.Web.Controllers
{
    public class BaseController : Controller
    {
        private decimal _loginFail;

        public List<int> ArrID
        {
            get
            {
                // The Request indexer ignores case, so itemID and ItemID name the same value.
                // "3,5" gives [3, 5], "7" gives [7] and a missing value gives an empty list. A
                // non-numeric or empty part, such as the one after a trailing comma, makes
                // Convert.ToInt32 throw.
                return !string.IsNullOrEmpty(Request["itemID"]) ?
                    Request["ItemID"].Contains(",") ?
                        Request["ItemID"].Trim().Split(',').Select(o => Convert.ToInt32(o)).ToList() :
                        new List<int> { Convert.ToInt32(Request["ItemID"]) }
                    : new List<int>();
            }
        }

        public decimal LoginFail
        {
            get { return _loginFail; }
        }

        public StaticEnum.ActionType DoAction
        {
            get
            {
                // A missing do value gives View. Any value not listed, after trimming and
                // lower-casing, falls to the default and gives Add, so "Edit " gives Edit but
                // "remove" gives Add.
                if (!string.IsNullOrEmpty(Request["do"]))
                    switch (Request["do"].Trim().ToLower())
                    {
                        default: return StaticEnum.ActionType.Add;
                        case "add": return StaticEnum.ActionType.Add;
                        case "create": return StaticEnum.ActionType.Create;
                        case "edit": return StaticEnum.ActionType.Edit;
                        case "delete": return StaticEnum.ActionType.Delete;
                        case "show": return StaticEnum.ActionType.Show;
                        case "hide": return StaticEnum.ActionType.Hide;
                        case "order": return StaticEnum.ActionType.Order;
                        case "active": return StaticEnum.ActionType.Active;
                        case "public": return StaticEnum.ActionType.Public;
                        case "complete": return StaticEnum.ActionType.Complete;
                        case "update": return StaticEnum.ActionType.Update;
                        case "usermodule": return StaticEnum.ActionType.UserModule;
                        case "rolemodule": return StaticEnum.ActionType.RoleModule;
                    }

                return StaticEnum.ActionType.View;
            }
        }

        /// <summary>
        /// Without the cookie this returns an empty LoginItem rather than null, so callers test
        /// fields such as FULLNAME.
        /// </summary>
        public LoginItem LoginItem()
        {
            var provider = new LoginItem();
            if (Request.Cookies["ProviderUser"] != null)
            {
                var cookie = Request.Cookies["ProviderUser"].Value;
                var json = Encryptor.Decrypt(cookie);
                provider = JsonConvert.DeserializeObject<LoginItem>(json);
            }

            return provider;
        }

        public decimal GetLoginFail()
        {
            // With no cache entry the field is returned unchanged, which is zero unless this
            // instance read a count earlier.
            var loginFail = HttpRuntime.Cache[LoginFailKey];
            if (loginFail != null)
            {
                _loginFail = (decimal)loginFail;
            }
            return _loginFail;
        }

        public void SetLoginSuccess(LoginItem data, int saveLogin)
        {
            // An existing cookie is left as it is, with its data and expiry unchanged.
            if (Request.Cookies["ProviderUser"] == null && data != null)
            {
                var json = JsonConvert.SerializeObject(data);
                var jsonEncrypt = Encryptor.Encrypt(json);
                HttpCookie cookie = new HttpCookie("ProviderUser");
                cookie.Value = jsonEncrypt;
                // A saveLogin of 1 keeps the cookie for seven days, and any other value keeps it
                // for one day.
                cookie.Expires = saveLogin == 1 ? DateTime.Now.AddDays(7) : DateTime.Now.AddDays(1);
                Response.SetCookie(cookie);
            }
        }

        public void SetLoginFail(decimal value)
        {
            // The expiry is absolute, so each write restarts the one-day window.
            HttpRuntime.Cache.Insert(LoginFailKey, value, null, DateTime.Now.AddDays(1), Cache.NoSlidingExpiration);
        }

        /// <summary>
        /// The failed sign-ins are counted on the server for each client address, so that a
        /// client cannot reset or change its count.
        /// </summary>
        private string LoginFailKey
        {
            get { return "StatusLg:" + Request.UserHostAddress; }
        }
    }
}
