/*
 * Lets a user look up the TRS details of an IPO or OFS bid application, then mail the report or
 * download it as a PDF. The first request fills the offer type, IPO code and revision lists.
 * Changing the offer type rebinds the IPO codes and swaps the print control for the mail and PDF
 * buttons. btnView_Click fetches the report from Reports, fills the labels and bid grid, and
 * stores the owner, IPO code and revision in hidden fields. The email and download handlers read
 * those fields back through GetReportOwner, so they act on the last report viewed and depend on a
 * view having filled them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using FT;
using FT.IPOBL;
using FT.GenericBL;
using FTWebControl;

/// <summary>
/// Class for to order view details of given TRS related application details
/// </summary>
public class IPO_frmTRSReport : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// These are the page's server controls, matched to the markup by ID. btnView_Click shows or
    /// hides the tr* table rows to suit the offer type and payment mode, and fills each lbl*Val
    /// label from one column of the report's first row.
    /// </summary>
    protected Label lblMessage;
    protected ValidationSummary vsTRS;
    protected FTWebLiteral lblOfferType;
    protected DropDownList ddlOfferType;
    protected FTWebLiteral FTWebLiteral3;
    protected DropDownList ddlIPOCode;
    protected FTWebLiteral FTWebLiteral1;
    protected RadioButtonList rblSearchMode;
    protected FTWebLiteral FTWebLiteral2;
    protected TextBox txtApplicationNo;
    protected UserControls_ClientIdUC ClientIdSearchUC;
    protected CheckBox chkWalkinClient;
    protected FTWebLiteral FTWebLiteral4;
    protected DropDownList ddlRevisions;
    protected Label lblFRevision;
    protected FTWebButton btnView;
    protected FTWebLiteral lblPrint;
    protected ImageButton imgPrint;
    protected FTWebLiteral FTWebLiteral5;
    /// <summary>
    /// These hidden fields keep the owner, walk-in flag, IPO code and revision of the last report
    /// shown. btnView_Click writes them and the email and download handlers read them back, so
    /// those actions follow the viewed report even if the dropdowns or client search change later.
    /// </summary>
    protected HiddenField hidClientId;
    protected HiddenField hidGroupId;
    protected HiddenField hidWalkinClient;
    protected HiddenField hidIPOCode;
    protected HiddenField hidRevision;
    protected FTWebLiteral FTWebLiteral6;
    protected FTWebLabel lblAppNoVal;
    protected HtmlTableRow trApplicationNo;
    protected FTWebLiteral FTWebLiteral7;
    protected FTWebLabel lblRevisionVal;
    protected HtmlTableRow trRevision;
    protected FTWebLiteral FTWebLiteral8;
    protected Label lblPayModeVal;
    protected HtmlTableRow trPaymentMode;
    protected FTWebLiteral FTWebLiteral26;
    protected Label lblASBABank;
    protected HtmlTableRow trASBABank;
    protected FTWebLiteral FTWebLiteral27;
    protected Label lblASBABranch;
    protected HtmlTableRow trASBABranch;
    protected FTWebLiteral FTWebLiteral28;
    protected Label lblASBALocation;
    protected HtmlTableRow trASBALocation;
    protected FTWebLiteral FTWebLiteral29;
    protected Label lblASBAAccNumber;
    protected HtmlTableRow trASBAAccNumber;
    protected FTWebLiteral FTWebLiteral9;
    protected FTWebLabel lblChequeNoVal;
    protected HtmlTableRow trChequeNo;
    protected FTWebLiteral FTWebLiteral10;
    protected Label lblPGTranNoVal;
    protected HtmlTableRow trPGTransNo;
    protected FTWebLiteral FTWebLiteral11;
    protected FTWebLabel lblAmountVal;
    protected HtmlTableRow trAmtPaid;
    protected FTWebLiteral FTWebLiteral12;
    protected FTWebLabel lblClientIdVal;
    protected FTWebLiteral FTWebLiteral13;
    protected FTWebLabel lblClientNameVal;
    protected FTWebLiteral FTWebLiteral14;
    protected FTWebLabel lblClientPANNoVal;
    protected FTWebLiteral FTWebLiteral15;
    protected Label lblAddressVal;
    protected HtmlTableRow trAddress;
    protected FTWebLiteral FTWebLiteral16;
    protected Label lblDateVal;
    protected FTWebLiteral FTWebLiteral17;
    protected Label lblIPOCodeVal;
    protected FTWebLiteral FTWebLiteral18;
    protected FTWebLabel lblIPONameVal;
    protected FTWebLiteral FTWebLiteral19;
    protected FTWebLabel lblFaceValueVal;
    protected HtmlTableRow trFaceValue;
    protected FTWebLiteral FTWebLiteral20;
    protected FTWebLabel lblExchangeVal;
    protected FTWebLiteral FTWebLiteral25;
    protected FTWebLabel lblUCC;
    protected HtmlTableRow trUCC;
    protected FTWebLiteral FTWebLiteral21;
    protected FTWebLabel lblAppCategoryVal;
    protected HtmlTableRow trAppCat;
    protected FTWebLiteral FTWebLiteral22;
    protected FTWebLabel lblPriceTypeVal;
    protected HtmlTableRow trPriceType;
    protected FTWebLiteral FTWebLiteral23;
    protected FTWebLabel lblDPNoVal;
    protected HtmlTableRow trDPId;
    protected FTWebLiteral FTWebLiteral24;
    protected FTWebLabel lblClientDPNoVal;
    protected HtmlTableRow trBeneficiary;
    protected GridView gvBidDetails;
    protected FTWebButton btnMail;
    protected CheckBox chkAttachedPdf;
    protected FTWebButton btnDownloadPDF;
    protected HtmlGenericControl fdTRSDetails;
    protected HtmlGenericControl divTRS;
    protected CustomValidator cvIPOTRSReport;
    protected HtmlForm frmTRSReport;

    /// <summary>
    /// Filled with the grid stylesheet markup on every load, postbacks included, and protected so
    /// the page markup can read it.
    /// </summary>
    protected string strCSS = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            strCSS = Utility.IncludeCSS("Grid");

            // List binding runs only on the first request, after which the items come back from
            // view state. Running BindRevisions again would insert a second set of revision items,
            // because it never clears the list.
            if (!Page.IsPostBack)
            {
                BindOffers();
                // The details block starts hidden and is shown only after a successful view fills
                // it.
                fdTRSDetails.Style.Add("display", "none");
                BindIPOCodes();
                BindRevisions();

                // Default mode "1" makes an admin's view use the typed application number;
                // btnView_Click switches non-admins to "0".
                rblSearchMode.SelectedValue = "1";
                if (GenericConfigManager.IsAdminUser)
                {
                    ClientIdSearchUC.BindGroupId();
                }
                else
                {
                    // The walk-in flag only counts for admins, so the checkbox is hidden from
                    // other users.
                    chkWalkinClient.Style.Add("display", "none");
                }
                ddlOfferType.Focus();
            }

            // This runs on every request, not just the first, because attributes set on individual
            // list items are not kept in view state and would be gone after a postback.
            if (GenericConfigManager.IsAdminUser)
            {
                rblSearchMode.Items[0].Attributes.Add("OnClick", "javascript:ModeSelectionChanged();");
                rblSearchMode.Items[1].Attributes.Add("OnClick", "javascript:ModeSelectionChanged();");
            }

            // Hooks the page's Text_NumKeyPress script to keystrokes in the application number
            // box; it is re-added each request for the same reason as the attributes above.
            txtApplicationNo.Attributes.Add("onkeypress", "javascript:return Text_NumKeyPress(event);");
        }
        catch (Exception ex)
        {
            // Errors are only logged, so the page still renders with whatever lists were bound
            // before the failure.
            ErrorLog.WriteLog("frmTRSReport.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #region private methods

    private void BindOffers()
    {
        try
        {
            // OFS is added only when the setting is exactly "ON". Its value "3" is the code every
            // handler below tests to tell the OFS path apart.
            if (IPOConfigManager.OFS_ALLOWED == "ON")
            {
                ddlOfferType.Items.Add(new ListItem("OFS", "3"));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTRSReport.aspx.cs", "BindOffers", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// The IPO codes are reloaded because GetIPOCodes filters by offer type. For OFS ("3") the
    /// print image replaces the mail and PDF controls, and in mode "0" the application number box
    /// shows "All". Any other offer type clears the box and brings the mail and PDF controls back.
    /// </summary>
    protected void ddlOfferType_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            BindIPOCodes();
            if (ddlOfferType.SelectedValue == "3")
            {
                imgPrint.Visible = true;
                btnDownloadPDF.Visible = false;
                btnMail.Visible = false;
                chkAttachedPdf.Visible = false;
                lblPrint.Visible = true;

                if (rblSearchMode.SelectedValue == "0")
                {
                    txtApplicationNo.Text = "All";
                }
            }
            else
            {
                imgPrint.Visible = false;
                txtApplicationNo.Text = string.Empty;
                btnDownloadPDF.Visible = true;
                btnMail.Visible = true;
                chkAttachedPdf.Visible = true;
                lblPrint.Visible = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTRSReport.aspx.cs", "ddlOfferType_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// To add IPO Codes
    /// </summary>
    public void BindIPOCodes()
    {
        try
        {
            GenericResponse response = new GenericResponse();
            DataTable dtIPOCode = null;

            // The offer type goes in as a number. A non-numeric value makes Convert.ToInt32 throw,
            // which is logged. A failed response or one with no dataset also changes nothing, so
            // the codes of the previous offer type stay listed.
            response = IPOCommonMethods.GetIPOCodes(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, Convert.ToInt32(ddlOfferType.SelectedValue));
            if (response.ResponseDataset != null && response.ResponseStatus)
            {
                dtIPOCode = response.ResponseDataset.Tables[0];

                ddlIPOCode.DataSource = dtIPOCode;
                ddlIPOCode.DataTextField = "sIPOCode";
                // sIPOCode is both the text and the value, so ddlIPOCode.SelectedValue is the code
                // itself when passed to the report calls.
                ddlIPOCode.DataValueField = "sIPOCode";
                ddlIPOCode.DataBind();

                // The placeholder is inserted after DataBind because DataBind replaces the item
                // list. Its value "0" is what GetTRSReport receives when the user picks no IPO.
                ListItem lstItem = new ListItem();
                lstItem.Value = "0";
                lstItem.Text = "--Select--";
                ddlIPOCode.Items.Insert(0, lstItem);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTRSReport.aspx", "BindIPOCodes", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Bind no of revisions
    /// </summary>
    public void BindRevisions()
    {
        try
        {
            ListItem lstItem = new ListItem();
            lstItem.Value = "0";
            lstItem.Text = "Initial";
            ddlRevisions.Items.Insert(0, lstItem);

            // The list becomes Initial (value 0) followed by Revision 1..N with matching values.
            // For N = 2 that is Initial/0, Revision 1/1, Revision 2/2. Inserting at i + 1 puts
            // each revision right after the previous one.
            int numOfRevisions = IPOConfigManager.IPO_NO_OF_REVISIONS_ALLOWED;
            for (int i = 0; i < numOfRevisions; i++)
            {
                lstItem = new ListItem();
                lstItem.Value = (i + 1).ToString();
                lstItem.Text = "Revision " + (i + 1);
                ddlRevisions.Items.Insert(i + 1, lstItem);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTRSReport.aspx", "BindRevisions", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Resolves the group, client and walk-in flag of the report shown on the page
    /// </summary>
    private void GetReportOwner(out string groupId, out string clientId, out bool isWalkinClient)
    {
        // For admins the owner comes from the hidden fields of the last successful view, not from
        // the search control. Convert.ToBoolean reads the "True"/"False" text written by
        // bool.ToString. An empty field throws, and the calling handler's catch shows its failure
        // message. Non-admins always get their session group and user, and are never treated as
        // walk-in.
        if (GenericConfigManager.IsAdminUser)
        {
            groupId = hidGroupId.Value;
            clientId = hidClientId.Value;
            isWalkinClient = Convert.ToBoolean(hidWalkinClient.Value);
        }
        else
        {
            groupId = SessionManager.GetLoggedinUser.GroupId;
            clientId = SessionManager.GetLoggedinUser.UserId;
            isWalkinClient = false;
        }
    }

    #endregion private methods

    /// <summary>
    /// To Click on View button
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        try
        {
            // IsValid carries the result of cvIPOTRS_ServerValidate. When validation fails, the
            // else branch at the end hides the details instead of querying.
            if (cvIPOTRSReport.IsValid == true)
            {
                string clientId = string.Empty;
                string groupId = string.Empty;
                bool isWalkinClient = false;
                lblMessage.Text = string.Empty;
                lblMessage.CssClass = "tcR";

                // A checked walk-in box disables mail and the PDF-attach option. This happens even
                // for non-admins, whose checkbox is hidden and whose walk-in flag stays false.
                if (chkWalkinClient.Checked)
                {
                    btnMail.Enabled = false;
                    chkAttachedPdf.Enabled = false;
                }
                else
                {
                    btnMail.Enabled = true;
                    chkAttachedPdf.Enabled = true;
                }

                // The walk-in flag is passed as true only for admins.
                if (GenericConfigManager.IsAdminUser && chkWalkinClient.Checked)
                {
                    isWalkinClient = true;
                }

                Reports objReports = new Reports(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);

                // Admins report on the client picked in the search control; everyone else reports
                // on their own session user and group.
                if (GenericConfigManager.IsAdminUser)
                {
                    clientId = ClientIdSearchUC.ClientId;
                    groupId = ClientIdSearchUC.GroupId;
                }
                else
                {
                    clientId = SessionManager.GetLoggedinUser.UserId;
                    groupId = SessionManager.GetLoggedinUser.GroupId;
                }

                string strAppNo = string.Empty;
                // Mode "0" sends a null application number and mode "1" sends the typed text.
                // Non-admins are forced to mode "0", so they never search by application number,
                // and the radio list also shows "0" after the postback.
                if (GenericConfigManager.IsAdminUser)
                {
                    if (rblSearchMode.SelectedValue == "0")
                    {
                        strAppNo = null;
                    }
                    else
                    {
                        strAppNo = txtApplicationNo.Text;
                    }
                }
                else
                {
                    rblSearchMode.SelectedValue = "0";
                    strAppNo = null;
                }

                GenericResponse response = null;
                // Offer type "3" goes to GetTRSReportForOFS; every other offer type uses
                // GetTRSReport with the same arguments.
                if (ddlOfferType.SelectedValue != "3")
                {
                    response = objReports.GetTRSReport(groupId, clientId, isWalkinClient, ddlIPOCode.SelectedValue, Convert.ToInt32(ddlRevisions.SelectedValue), Convert.ToInt32(rblSearchMode.SelectedValue), strAppNo);
                }
                else
                {
                    response = objReports.GetTRSReportForOFS(groupId, clientId, isWalkinClient, ddlIPOCode.SelectedValue, Convert.ToInt32(ddlRevisions.SelectedValue), Convert.ToInt32(rblSearchMode.SelectedValue), strAppNo);
                }
                string message = string.Empty;
                // On failure, the first row of table 0 carries ErrorMsg and a numeric Error code.
                // Codes 1, 2 and 3 move focus to the client search, IPO code and revision
                // controls. Any other code only shows the message.
                if (response.ResponseStatus == false)
                {
                    fdTRSDetails.Style.Add("display", "none");
                    message = response.ResponseDataset.Tables[0].Rows[0]["ErrorMsg"].ToString();
                    ShowCustomizedErrorMessage(message, Page, GetType());
                    int errorCode = Convert.ToInt32(response.ResponseDataset.Tables[0].Rows[0]["Error"].ToString());
                    if (errorCode == 1)
                    {
                        ClientIdSearchUC.Focus();
                    }
                    else if (errorCode == 2)
                    {
                        ddlIPOCode.Focus();
                    }
                    else if (errorCode == 3)
                    {
                        ddlRevisions.Focus();
                    }

                    return;
                }

                // Table 0 holds the header data, of which only row 0 is read. Table 1 holds the
                // bid rows for the grid.
                DataTable dtPrimary = response.ResponseDataset.Tables[0];
                DataTable dtSecondary = response.ResponseDataset.Tables[1];

                // The owner, revision and IPO code are stored from the returned row rather than
                // from the inputs. Email and download therefore ask for exactly the revision the
                // report came back with.
                hidWalkinClient.Value = isWalkinClient.ToString();
                hidRevision.Value = dtPrimary.Rows[0]["nRevisionNo"].ToString();
                hidGroupId.Value = dtPrimary.Rows[0]["sGroupId"].ToString();
                hidClientId.Value = dtPrimary.Rows[0]["sUserId"].ToString();
                hidIPOCode.Value = dtPrimary.Rows[0]["sIPOCode"].ToString();
                lblAppNoVal.Text = dtPrimary.Rows[0]["nApplicationNo"].ToString();                    
                lblRevisionVal.Text = dtPrimary.Rows[0]["sRevisionNo"].ToString();
                lblPayModeVal.Text = dtPrimary.Rows[0]["sPaymentMode"].ToString();
                lblASBABank.Text = dtPrimary.Rows[0]["sBankName"].ToString();
                lblASBALocation.Text = dtPrimary.Rows[0]["sCityDesc"].ToString();
                lblASBABranch.Text = dtPrimary.Rows[0]["sASBABranchName"].ToString();
                lblASBAAccNumber.Text = dtPrimary.Rows[0]["sASBAAccountNumber"].ToString();
                lblChequeNoVal.Text = dtPrimary.Rows[0]["sChequeNo"].ToString();
                lblPGTranNoVal.Text = dtPrimary.Rows[0]["sPGRefNo"].ToString();
                lblClientIdVal.Text = dtPrimary.Rows[0]["sUserId"].ToString();
                lblClientNameVal.Text = dtPrimary.Rows[0]["sUserName"].ToString();
                lblClientPANNoVal.Text = dtPrimary.Rows[0]["sPAN"].ToString();
                lblAddressVal.Text = dtPrimary.Rows[0]["sAddress"].ToString();                    
                lblDateVal.Text = dtPrimary.Rows[0]["sDate"].ToString();
                lblIPOCodeVal.Text = dtPrimary.Rows[0]["sIPOCode"].ToString();
                lblIPONameVal.Text = dtPrimary.Rows[0]["sIPOName"].ToString();
                lblFaceValueVal.Text = dtPrimary.Rows[0]["nFaceValueRs"].ToString();
                lblExchangeVal.Text = dtPrimary.Rows[0]["sExchangeName"].ToString();
                lblClientDPNoVal.Text = dtPrimary.Rows[0]["sBeneficiaryId"].ToString();
                lblDPNoVal.Text = dtPrimary.Rows[0]["sDPId"].ToString();
                lblAppCategoryVal.Text = dtPrimary.Rows[0]["sAppCategoryDesc"].ToString();
                lblPriceTypeVal.Text = dtPrimary.Rows[0]["sBidType"].ToString();
                lblAmountVal.Text = dtPrimary.Rows[0]["nMarginAmount"].ToString();

                // Every row's visibility is set explicitly in both branches because Visible
                // persists across postbacks. For OFS, most IPO rows are hidden and the UCC row is
                // shown. The amount row is hidden when mode "0" lists all applications.
                if (ddlOfferType.SelectedValue == "3")
                {
                    trApplicationNo.Visible = false;
                    trRevision.Visible = false;
                    trPaymentMode.Visible = false;
                    trChequeNo.Visible = false;
                    trPGTransNo.Visible = false;
                    trAddress.Visible = false;                        
                    trFaceValue.Visible = false;
                    trUCC.Visible = true;
                    trAppCat.Visible = false;
                    trPriceType.Visible = false;
                    trDPId.Visible = false;
                    trBeneficiary.Visible = false;

                    lblUCC.Text = dtPrimary.Rows[0]["sUCCCode"].ToString();
                    if (ddlOfferType.SelectedValue == "3" && rblSearchMode.SelectedValue == "0")
                    {
                        trAmtPaid.Visible = false;
                    }
                    else
                    {
                        trAmtPaid.Visible = true;  
                    }
                }
                else
                {
                    // The application number row stays hidden for non-OFS offers as well.
                    trApplicationNo.Visible = false;
                    trRevision.Visible = true;
                    trPaymentMode.Visible = true;
                    trChequeNo.Visible = true;
                    trPGTransNo.Visible = true;
                    trAddress.Visible = true;                        
                    trFaceValue.Visible = true;
                    trUCC.Visible = false;
                    trAppCat.Visible = true;
                    trPriceType.Visible = true;
                    trDPId.Visible = true;
                    trBeneficiary.Visible = true;
                }

                // The bid rows are copied into a new table that renames the source columns (sBidId
                // to BidID, nQuantity to Qty, and so on) and stores every value as a string. An
                // empty table 1 binds an empty grid.
                DataTable dtBidDetails = new DataTable();
                dtBidDetails.Columns.Add(new DataColumn("nApplicationNo"));
                dtBidDetails.Columns.Add(new DataColumn("BidID"));
                dtBidDetails.Columns.Add(new DataColumn("Qty"));
                dtBidDetails.Columns.Add(new DataColumn("Price"));
                dtBidDetails.Columns.Add(new DataColumn("Value"));
                dtBidDetails.Columns.Add(new DataColumn("ErrorCode"));

                DataRow drBidDetail;
                foreach (DataRow drRow in dtSecondary.Rows)
                {
                    drBidDetail = dtBidDetails.NewRow();
                    drBidDetail["nApplicationNo"] = drRow["nApplicationNo"].ToString();
                    drBidDetail["BidID"] = drRow["sBidId"].ToString();
                    drBidDetail["Qty"] = drRow["nQuantity"].ToString();
                    drBidDetail["Price"] = drRow["nPrice"].ToString();
                    drBidDetail["Value"] = drRow["nValue"].ToString();
                    drBidDetail["ErrorCode"] = drRow["sErrorCode"].ToString();
                    dtBidDetails.Rows.Add(drBidDetail);
                }

                gvBidDetails.DataSource = dtBidDetails;
                gvBidDetails.DataBind();

                // The details are shown only after all labels and the grid are filled.
                fdTRSDetails.Style.Add("display", "block");

                // This block must follow the offer-type block. For ASBA it hides the cheque and
                // payment gateway rows that the non-OFS branch just showed, and shows the four
                // ASBA rows. The branch row is dropped when the setting is "OFF". Other payment
                // modes hide all four ASBA rows.
                if (dtPrimary.Rows[0]["sPaymentMode"].ToString() == "ASBA")
                {
                    trASBAAccNumber.Visible = true;
                    trASBABank.Visible = true;
                    trASBALocation.Visible = true;
                    trASBABranch.Visible = true;
                    trChequeNo.Visible = false;
                    trPGTransNo.Visible = false;

                    if (IPOConfigManager.IPO_ASBA_BRANCH_FIELD_DISPLAY == "OFF")
                    {
                        trASBABranch.Visible = false;
                    }
                }
                else
                {
                    trASBAAccNumber.Visible = false;
                    trASBABank.Visible = false;
                    trASBALocation.Visible = false;
                    trASBABranch.Visible = false;
                }
            }
            else
            {
                lblMessage.Text = string.Empty;
                fdTRSDetails.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            // Any error is logged and reported with one generic message. This includes an empty
            // table 0 or a missing column in the response.
            ErrorLog.WriteLog("frmTRSReport.aspx", "btnView_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ShowCustomizedErrorMessage("Failed to load details", Page, GetType());
        }
    }

    /// <summary>
    /// For email button
    /// </summary>
    protected void btnEmail_Click(object sender, EventArgs e)
    {
        try
        {
            lblMessage.Text = string.Empty;
            lblMessage.CssClass = "tcR";

            Reports objReports = new Reports(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            string ownerGroupId;
            string ownerClientId;
            bool ownerIsWalkin;
            // The owner, IPO code and revision come from the hidden fields of the last view, but
            // the offer type is read live from the dropdown. An empty hidRevision makes
            // Convert.ToInt32 throw before any mail is sent, which lands in the catch.
            GetReportOwner(out ownerGroupId, out ownerClientId, out ownerIsWalkin);
            // The paths are mapped from the page's folder: the HTML mail template, then the PDF
            // template and tag map used to build the PDF, then the export folder. chkAttachedPdf
            // decides whether the PDF is attached.
            GenericResponse response = objReports.EmailTRS(ownerGroupId, ownerClientId, ownerIsWalkin, hidIPOCode.Value, Convert.ToInt32(hidRevision.Value),
                              Server.MapPath(@"..\Files\IPO\Templates\Email\TRSReportHTML.htm"), chkAttachedPdf.Checked, Server.MapPath(@"..\Files\IPO\Templates\PDF\TRS_Template.xml"),
                                                Server.MapPath(@"..\Files\IPO\Templates\PDF\TRS_Tagmap.xml"), Server.MapPath(@"..\Files\IPO\Export\TRS\"), Convert.ToInt32(ddlOfferType.SelectedValue));

            // Success and failure both go through ShowCustomizedErrorMessage. On failure, the
            // first entry of Messages is what the user sees.
            if (response.ResponseStatus == true)
            {
                ShowCustomizedErrorMessage("Email send successfully", Page, GetType());
                lblMessage.CssClass = "tcB";
            }
            else
            {
                ShowCustomizedErrorMessage(response.Messages[0], Page, GetType());
                lblMessage.CssClass = "tcR";
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmTRSReport.aspx", "btnEmail_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ShowCustomizedErrorMessage("Failed to send email", Page, GetType());
        }
    }

    /// <summary>
    /// For Downloading the pdf
    /// </summary>
    protected void btnDownload_Click(object sender, EventArgs e)
    {
        try
        {
            lblMessage.Text = string.Empty;
            lblMessage.CssClass = "tcR";

            Reports objReports = new Reports(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            string ownerGroupId;
            string ownerClientId;
            bool ownerIsWalkin;
            // The owner and revision come from the same hidden fields as in the email handler, so
            // a view must have run first.
            GetReportOwner(out ownerGroupId, out ownerClientId, out ownerIsWalkin);
            GenericResponse response = objReports.DownloadTRSPDF(ownerGroupId, ownerClientId, ownerIsWalkin, hidIPOCode.Value, Convert.ToInt32(hidRevision.Value),
                                                 Server.MapPath(@"..\Files\IPO\Templates\PDF\TRS_Template.xml"), Server.MapPath(@"..\Files\IPO\Templates\PDF\TRS_Tagmap.xml"), Server.MapPath(@"..\Files\IPO\Export\TRS\"), Convert.ToInt32(ddlOfferType.SelectedValue));

            if (response.ResponseStatus == true)
            {
                // On success, Messages[0] holds the generated file's full server path, and that
                // file is streamed back below.
                string fileNameWithLocation = response.Messages[0];

                //File Download Implementation throug streaming.

                int indexFiles = fileNameWithLocation.IndexOf("Files");
                string strRelativeAddress = fileNameWithLocation.Substring(indexFiles);
                strRelativeAddress = System.IO.Path.Combine(BasePage.FILESFolder, strRelativeAddress);

                // Buffered page output is cleared so the response carries only the PDF. The
                // download name sent to the browser is just the file name, not the server folder.
                Response.ClearContent();
                Response.ContentType = "application/pdf";

                //Add Header for Content and file types n all    
                Response.AddHeader("content-disposition", "attachment; filename=" + System.IO.Path.GetFileName(fileNameWithLocation));

                //Write file with full path on server hard drive to response 
                Response.WriteFile(fileNameWithLocation);
                // Flush sends the file, and End stops the rest of the page from rendering after
                // the PDF bytes.
                Response.Flush();
                Response.End();
            }
            else
            {
                ShowCustomizedErrorMessage(response.Messages[0], Page, GetType());
                lblMessage.CssClass = "tcR";
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Response.End ends a successful download this way. The abort is raised again after
            // this block, and nothing is logged or shown.
        }
        catch (Exception ex)
        {
            // Any other error is logged and a generic download failure is shown.
            ErrorLog.WriteLog("frmTRSReport.aspx", "btnDownload_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            ShowCustomizedErrorMessage("Failed to download pdf", Page, GetType());
        }
    }

    /// <summary>
    /// Only header cells are rewritten. Each cell's text is looked up in ResourceManager and
    /// replaced by the culture-specific name; data rows pass through unchanged.
    /// </summary>
    protected void gvBidDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                string strCultureSpecificColumnNames = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                e.Row.Cells[i].Text = strCultureSpecificColumnNames;
            }
        }
    }

    protected void cvIPOTRS_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            string strMessage = string.Empty;

            // The client ID is checked only for an admin in mode "0". Admins in mode "1" and all
            // non-admins skip the check and always pass.
            if (GenericConfigManager.IsAdminUser && rblSearchMode.SelectedValue == "0")
            {
                if (!(ClientIdSearchUC.ValidateClientId(ClientIdSearchUC.ClientId, ClientIdSearchUC.GroupId)))
                {
                    // Each failure is appended with a "<br/><li>" prefix, so several messages
                    // would form a list.
                    strMessage = strMessage + "<br/><li>" + MsgManager.GetMsgCodeValue("WA287");
                }
            }

            if (strMessage.Length > 0)
            {
                // Substring(9) removes the nine characters of the first "<br/><li>" prefix, so a
                // single message such as WA287's text shows without a leading break.
                args.IsValid = false;
                ((CustomValidator)(source)).ErrorMessage = strMessage.Substring(9);
            }
            else
            {
                args.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            // An exception here is only logged; args.IsValid is not set on this path.
            ErrorLog.WriteLog("frmTRSReport.aspx", "cvIPOTRS_ServerValidate", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
}
