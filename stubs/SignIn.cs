// Stand-in for the application's sign-in, which is not rebuilt here. It puts the user named on the request
// (?user=ID&group=GROUP, with role=admin for an admin) into the session and checks no password; a page asked for
// with no user in the session is refused.
using System;
using System.Web;

using FT;

public class SignIn : IHttpModule
{
    public void Init(HttpApplication application)
    {
        application.PostAcquireRequestState += SignInNamedUser;
    }

    public void Dispose()
    {
    }

    private static void SignInNamedUser(object sender, EventArgs e)
    {
        HttpContext context = ((HttpApplication)sender).Context;
        if (context.Session == null)
        {
            return;
        }
        string user = context.Request.QueryString["user"];
        if (user != null)
        {
            context.Session[SessionManager.LoggedinUserKey] = new LoggedinUser { UserId = user, GroupId = context.Request.QueryString["group"], IsAdmin = context.Request.QueryString["role"] == "admin" };
        }
        else if (context.Session[SessionManager.LoggedinUserKey] == null)
        {
            context.Response.StatusCode = 401;
            context.Response.Write("Not signed in: name the user on the request, as ?user=ID&group=GROUP, with &role=admin for an admin");
            context.ApplicationInstance.CompleteRequest();
        }
    }
}
