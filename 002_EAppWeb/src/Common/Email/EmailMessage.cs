/*
 * The outcome of a send: IsError is set on failure, and Message holds a text for the user.
 */
namespace EApp.Web.Common.Email
{
    public class EmailMessage
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
    }
}
