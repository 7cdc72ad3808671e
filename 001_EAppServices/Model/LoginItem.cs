namespace EApp.Model
{
    /// <summary>
    /// A user of the site: what the sign-in form posts, what the API answers for a signed-in user
    /// and what the sign-in cookie keeps.
    /// </summary>
    public class LoginItem
    {
        public string USERNAME { get; set; }
        public string PASSWORD { get; set; }
        public string FULLNAME { get; set; }
        public string EMAIL { get; set; }
        public decimal LoginFail { get; set; }
    }
}
