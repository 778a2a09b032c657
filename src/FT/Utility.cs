using System.IO;
using System.Web;

namespace FT
{
    public static class Utility
    {
        /// <summary>
        /// The link tag of the stylesheet Styles/{name}.css
        /// </summary>
        public static string IncludeCSS(string name)
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/Styles/" + name + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }

        /// <summary>
        /// The value of the key in App_Data/{fileName}, whose lines read key=value; null when either is missing
        /// </summary>
        internal static string LookUp(string fileName, string key)
        {
            string path = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", fileName);
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.StartsWith(key + "="))
                    {
                        return line.Substring(key.Length + 1);
                    }
                }
            }
            return null;
        }
    }
}
