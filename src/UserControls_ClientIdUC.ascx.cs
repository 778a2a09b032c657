using System.Web.UI;
using System.Web.UI.WebControls;

using FT;
using FT.IPOBL;

/// <summary>
/// Client search: the group and the client id of a client
/// </summary>
public class UserControls_ClientIdUC : UserControl
{
    protected DropDownList ddlGroupId;
    protected TextBox txtClientId;

    public string ClientId
    {
        get { return txtClientId.Text.Trim(); }
    }

    public string GroupId
    {
        get { return ddlGroupId.SelectedValue; }
    }

    public void BindGroupId()
    {
        ddlGroupId.DataSource = DBHelper.Fill(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, "SELECT sGroupId FROM groups ORDER BY sGroupId");
        ddlGroupId.DataTextField = "sGroupId";
        ddlGroupId.DataValueField = "sGroupId";
        ddlGroupId.DataBind();
    }

    /// <summary>
    /// True when the client exists in that group
    /// </summary>
    public bool ValidateClientId(string clientId, string groupId)
    {
        return DBHelper.Fill(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, "SELECT 1 FROM clients WHERE sUserId = @p0 AND sGroupId = @p1", clientId, groupId).Tables[0].Rows.Count > 0;
    }
}
