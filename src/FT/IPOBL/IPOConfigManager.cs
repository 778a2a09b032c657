using System;
using System.Configuration;

namespace FT.IPOBL
{
    public static class IPOConfigManager
    {
        /// <summary>
        /// "ON" offers OFS beside IPO
        /// </summary>
        public static string OFS_ALLOWED
        {
            get { return ConfigurationManager.AppSettings["OFS_ALLOWED"]; }
        }

        public static int IPO_NO_OF_REVISIONS_ALLOWED
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["IPO_NO_OF_REVISIONS_ALLOWED"]); }
        }

        /// <summary>
        /// "OFF" hides the ASBA branch of a slip
        /// </summary>
        public static string IPO_ASBA_BRANCH_FIELD_DISPLAY
        {
            get { return ConfigurationManager.AppSettings["IPO_ASBA_BRANCH_FIELD_DISPLAY"]; }
        }
    }
}
