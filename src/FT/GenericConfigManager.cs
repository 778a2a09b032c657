using System.Configuration;

namespace FT
{
    public static class GenericConfigManager
    {
        public static bool IsAdminUser
        {
            get { return SessionManager.GetLoggedinUser.IsAdmin; }
        }

        /// <summary>
        /// "ON" writes the stack trace of a logged exception too
        /// </summary>
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }
}
