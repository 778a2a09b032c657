/*
 * Appends one text entry per exception, with the local time, page, method, exception type and
 * message, to App_Data/ErrorLog.txt; File.AppendAllText creates the file when it is missing.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public static class ErrorLog
    {
        /// <summary>
        /// Appends the page, the method and the exception to App_Data/ErrorLog.txt
        /// </summary>
        public static void WriteLog(string page, string method, string stackTraceStatus, Exception ex)
        {
            string entry = DateTime.Now + " " + page + " " + method + ": " + ex.GetType().Name + ": " + ex.Message + Environment.NewLine;
            // Only the exact string "ON" adds the stack trace, so null, "on" or any other value
            // leaves it out.
            if (stackTraceStatus == "ON")
            {
                entry += ex.StackTrace + Environment.NewLine;
            }
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "ErrorLog.txt"), entry);
        }
    }
}
