/*
 * Signs users in and out and serves the captcha image. A POST to Index first checks that both
 * fields are filled. Once the failure count has reached 3, it also checks that the captcha
 * matches, and only then does it call UserServices.Login. Success hands the user to
 * SetLoginSuccess and zeroes the count; failure adds one. ShowCaptchaImage must run before a
 * captcha POST, because it puts the expected text in Session.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.Mvc;
using EApp.Model;
using EApp.Services;
using EApp.Web.Common;
using Newtonsoft.Json;

namespace EApp.Web.Controllers
{
    public class LoginController : BaseController
    {
        /// <summary>
        /// From this many failures on, the form shows a captcha and each POST must pass it.
        /// </summary>
        private const int CaptchaAfterFailures = 3;
        private const string CaptchaSessionKey = "CaptchaText";
        /// <summary>
        /// 32 characters, without I, O, 0 or 1; five draws give 32^5 = 33,554,432 possible texts.
        /// </summary>
        private const string CaptchaChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private const BackgroundNoiseLevel CaptchaBackgroundNoise = BackgroundNoiseLevel.Low;
        private const FontWarpFactor CaptchaFontWarp = FontWarpFactor.Medium;
        private const LineNoiseLevel CaptchaLineNoise = LineNoiseLevel.Low;
        /// <summary>
        /// One instance is shared by all requests, and System.Random is not thread-safe, hence the
        /// lock in ShowCaptchaImage.
        /// </summary>
        private static readonly Random CaptchaRandom = new Random();

        [HttpGet]
        public ActionResult Index()
        {
            if (!string.IsNullOrEmpty(LoginItem().USERNAME))
            {
                return Redirect("/bang-minh-hoa");
            }
            return LoginForm(new LoginItem(), null);
        }

        [HttpPost]
        public ActionResult Index(LoginItem model, bool rememberMe = false, string captcha = null)
        {
            if (string.IsNullOrWhiteSpace(model.USERNAME) || string.IsNullOrWhiteSpace(model.PASSWORD))
            {
                return LoginForm(model, "Vui lòng nhập tên đăng nhập và mật khẩu");
            }
            // A wrong captcha returns before the service call and adds no failure. Example: with
            // the count at 2, a bad password makes it 3, so the next POST needs the text from
            // ShowCaptchaImage.
            if (GetLoginFail() >= CaptchaAfterFailures && !CaptchaMatches(captcha))
            {
                return LoginForm(model, "Mã xác nhận không đúng");
            }

            // A fresh LoginItem carries only the two credentials, so no other posted field reaches
            // the service.
            var response = UserServices.Login(JsonConvert.SerializeObject(new LoginItem { USERNAME = model.USERNAME, PASSWORD = model.PASSWORD }));
            if (response.StatusCode == "00")
            {
                // "00" is ResponseCreator's Success code, and Data then holds the user as JSON;
                // rememberMe is passed on as 1 or 0.
                SetLoginSuccess(JsonConvert.DeserializeObject<LoginItem>(response.Data), rememberMe ? 1 : 0);
                SetLoginFail(0);
                return Redirect("/bang-minh-hoa");
            }

            var loginFail = GetLoginFail() + 1;
            SetLoginFail(loginFail);
            // The new count is passed in, so this failure already decides whether the captcha
            // shows.
            return LoginForm(model, response.Message, loginFail);
        }

        public ActionResult LogOut()
        {
            // Replaces the ProviderUser cookie with one that expired yesterday, so the browser
            // drops it.
            Response.SetCookie(new HttpCookie("ProviderUser") { Expires = DateTime.Now.AddDays(-1) });
            return Redirect("/");
        }

        public ActionResult ShowCaptchaImage()
        {
            var text = new char[5];
            lock (CaptchaRandom)
            {
                for (var i = 0; i < text.Length; i++)
                {
                    text[i] = CaptchaChars[CaptchaRandom.Next(CaptchaChars.Length)];
                }
            }
            var captcha = new string(text);
            Session[CaptchaSessionKey] = captcha;
            return File(DrawCaptcha(captcha), "image/png");
        }

        private ActionResult LoginForm(LoginItem model, string message, decimal? loginFail = null)
        {
            model.PASSWORD = null;
            model.LoginFail = loginFail ?? GetLoginFail();
            ViewBag.Message = message;
            ViewBag.ShowCaptcha = model.LoginFail >= CaptchaAfterFailures;
            return View("Index", model);
        }

        /// <summary>
        /// The captcha text is good for one try: it is dropped from the session once checked.
        /// </summary>
        private bool CaptchaMatches(string typed)
        {
            var expected = Session[CaptchaSessionKey] as string;
            Session.Remove(CaptchaSessionKey);
            // Case and surrounding spaces are ignored, so " ab3cd" passes for AB3CD; when Session
            // holds no text, the check fails.
            return expected != null && string.Equals(expected, (typed ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static byte[] DrawCaptcha(string text)
        {
            const int width = 180, height = 50;
            var random = new Random();
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 22, FontStyle.Bold))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.White);

                // Background noise: specks, more of them at each level.
                for (var i = 0; i < (int)CaptchaBackgroundNoise * width * height / 40; i++)
                {
                    // The number of specks is level × 180 × 50 / 40, so 450 at a level value of 2
                    // and none at 0; each colour channel stays within 120 to 219.
                    bitmap.SetPixel(random.Next(width), random.Next(height), Color.FromArgb(random.Next(120, 220), random.Next(120, 220), random.Next(120, 220)));
                }

                // Font warp: each character turned and shifted, further at each level.
                var warp = (int)CaptchaFontWarp;
                for (var i = 0; i < text.Length; i++)
                {
                    var state = graphics.Save();
                    // Characters start 32 px apart from x = 12 (12, 44, 76, 108, 140). Each one is
                    // moved by up to 2 × warp px and turned by up to 8 × warp degrees.
                    graphics.TranslateTransform(12 + i * 32 + random.Next(-2, 3) * warp, 8 + random.Next(-2, 3) * warp);
                    graphics.RotateTransform(random.Next(-8, 9) * warp);
                    graphics.DrawString(text[i].ToString(), font, Brushes.DarkSlateBlue, 0, 0);
                    graphics.Restore(state);
                }

                // Line noise: curves across the text, more of them at each level.
                using (var pen = new Pen(Color.SlateGray, 1.5f))
                {
                    for (var i = 0; i < (int)CaptchaLineNoise * 2; i++)
                    {
                        // Each curve spans the full width from the left edge to the right edge and
                        // is drawn after the text, so it crosses it; the number of curves is twice
                        // the level value.
                        graphics.DrawBezier(pen, 0, random.Next(height), random.Next(width), random.Next(height), random.Next(width), random.Next(height), width, random.Next(height));
                    }
                }

                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }
    }
}
