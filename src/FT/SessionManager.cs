/*
 * Reads the signed-in user from the ASP.NET session under one fixed key, and gives that user the
 * IPOWEB connection string from configuration.
 */
using System.Configuration;
using System.Web;

namespace FT
{
    /// <summary>
    /// The signed-in user, as the sign-in puts it into the session
    /// </summary>
    public class LoggedinUser
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public bool IsAdmin { get; set; }
        public UserInfo UserInfo { get; } = new UserInfo();
    }

    public class UserInfo
    {
        public string IPOWEBConString { get; } = ConfigurationManager.ConnectionStrings["IPOWEB"].ConnectionString;
    }

    public static class SessionManager
    {
        public const string LoggedinUserKey = "LoggedinUser";

        public static LoggedinUser GetLoggedinUser
        {
            // The cast answers null when nothing is stored under the key, so a caller such as
            // IsAdmin then throws NullReferenceException.
            get { return (LoggedinUser)HttpContext.Current.Session[LoggedinUserKey]; }
        }
    }
}
