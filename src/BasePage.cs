using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// Base class of the application's pages
/// </summary>
public class BasePage : Page
{
    /// <summary>
    /// Virtual folder that holds the Files folder
    /// </summary>
    public static readonly string FILESFolder = "~/";

    /// <summary>
    /// Shows the message to the user in an alert box of the browser
    /// </summary>
    public void ShowCustomizedErrorMessage(string message, Page page, Type type)
    {
        page.ClientScript.RegisterStartupScript(type, "CustomizedErrorMessage", "alert(" + HttpUtility.JavaScriptStringEncode(message, true) + ");", true);
    }
}
