<%@ Page Language="C#" Inherits="IPO_frmTRSReport" %>
<%@ Register Assembly="TRSReport" Namespace="FTWebControl" TagPrefix="ft" %>
<%@ Register Src="~/UserControls/ClientIdUC.ascx" TagName="ClientIdUC" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head>
    <title>TRS Report</title>
    <%= strCSS %>
    <script type="text/javascript">
        var isAdmin = <%= FT.GenericConfigManager.IsAdminUser ? "true" : "false" %>;

        function Show(id, visible) {
            document.getElementById(id).style.display = visible ? "" : "none";
        }

        // Admins search by client (mode "0", with the walk-in checkbox) or by application number (mode "1");
        // other users see only their own slip.
        function ModeSelectionChanged() {
            var byClient = document.getElementById("<%= rblSearchMode.ClientID %>_0").checked;
            Show("trSearchMode", isAdmin);
            Show("trClientSearch", isAdmin && byClient);
            Show("trAppNo", isAdmin && !byClient);
        }

        function Text_NumKeyPress(e) {
            var key = e.which || e.keyCode;
            return key < 32 || (key >= 48 && key <= 57);
        }

        window.onload = ModeSelectionChanged;
    </script>
</head>
<body>
    <form id="frmTRSReport" runat="server">
        <div id="divTRS" runat="server">
            <asp:Label ID="lblMessage" runat="server" CssClass="tcR" />
            <asp:ValidationSummary ID="vsTRS" runat="server" CssClass="tcR" />
            <asp:CustomValidator ID="cvIPOTRSReport" runat="server" Display="None" OnServerValidate="cvIPOTRS_ServerValidate" />
            <table>
                <tr><td><ft:FTWebLiteral ID="lblOfferType" runat="server" Text="Offer Type" /></td>
                    <td><asp:DropDownList ID="ddlOfferType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOfferType_SelectedIndexChanged">
                        <asp:ListItem Value="1">IPO</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral3" runat="server" Text="IPO Code" /></td>
                    <td><asp:DropDownList ID="ddlIPOCode" runat="server" /></td></tr>
                <tr id="trSearchMode"><td><ft:FTWebLiteral ID="FTWebLiteral1" runat="server" Text="Search By" /></td>
                    <td><asp:RadioButtonList ID="rblSearchMode" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="0">Client</asp:ListItem>
                        <asp:ListItem Value="1">Application No</asp:ListItem>
                    </asp:RadioButtonList></td></tr>
                <tr id="trAppNo"><td><ft:FTWebLiteral ID="FTWebLiteral2" runat="server" Text="Application No" /></td>
                    <td><asp:TextBox ID="txtApplicationNo" runat="server" MaxLength="10" /></td></tr>
                <tr id="trClientSearch"><td></td>
                    <td><uc:ClientIdUC ID="ClientIdSearchUC" runat="server" />
                        <asp:CheckBox ID="chkWalkinClient" runat="server" Text="Walk-in Client" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral4" runat="server" Text="Revision" /></td>
                    <td><asp:DropDownList ID="ddlRevisions" runat="server" /> <asp:Label ID="lblFRevision" runat="server" /></td></tr>
                <tr><td></td>
                    <td><ft:FTWebButton ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
                        <ft:FTWebLiteral ID="lblPrint" runat="server" Text="Print" Visible="false" />
                        <asp:ImageButton ID="imgPrint" runat="server" ImageUrl="~/Images/print.gif" AlternateText="Print" Visible="false" OnClientClick="window.print(); return false;" /></td></tr>
            </table>
            <asp:HiddenField ID="hidClientId" runat="server" />
            <asp:HiddenField ID="hidGroupId" runat="server" />
            <asp:HiddenField ID="hidWalkinClient" runat="server" />
            <asp:HiddenField ID="hidIPOCode" runat="server" />
            <asp:HiddenField ID="hidRevision" runat="server" />
            <fieldset id="fdTRSDetails" runat="server">
                <legend><ft:FTWebLiteral ID="FTWebLiteral5" runat="server" Text="Transaction Registration Slip" /></legend>
                <table>
                <tr id="trApplicationNo" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral6" runat="server" Text="Application No" /></td><td><ft:FTWebLabel ID="lblAppNoVal" runat="server" /></td></tr>
                <tr id="trRevision" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral7" runat="server" Text="Revision" /></td><td><ft:FTWebLabel ID="lblRevisionVal" runat="server" /></td></tr>
                <tr id="trPaymentMode" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral8" runat="server" Text="Payment Mode" /></td><td><asp:Label ID="lblPayModeVal" runat="server" /></td></tr>
                <tr id="trASBABank" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral26" runat="server" Text="ASBA Bank" /></td><td><asp:Label ID="lblASBABank" runat="server" /></td></tr>
                <tr id="trASBABranch" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral27" runat="server" Text="ASBA Branch" /></td><td><asp:Label ID="lblASBABranch" runat="server" /></td></tr>
                <tr id="trASBALocation" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral28" runat="server" Text="ASBA Location" /></td><td><asp:Label ID="lblASBALocation" runat="server" /></td></tr>
                <tr id="trASBAAccNumber" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral29" runat="server" Text="ASBA Account No" /></td><td><asp:Label ID="lblASBAAccNumber" runat="server" /></td></tr>
                <tr id="trChequeNo" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral9" runat="server" Text="Cheque No" /></td><td><ft:FTWebLabel ID="lblChequeNoVal" runat="server" /></td></tr>
                <tr id="trPGTransNo" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral10" runat="server" Text="PG Transaction No" /></td><td><asp:Label ID="lblPGTranNoVal" runat="server" /></td></tr>
                <tr id="trAmtPaid" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral11" runat="server" Text="Amount Paid (Rs)" /></td><td><ft:FTWebLabel ID="lblAmountVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral12" runat="server" Text="Client Id" /></td><td><ft:FTWebLabel ID="lblClientIdVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral13" runat="server" Text="Client Name" /></td><td><ft:FTWebLabel ID="lblClientNameVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral14" runat="server" Text="PAN" /></td><td><ft:FTWebLabel ID="lblClientPANNoVal" runat="server" /></td></tr>
                <tr id="trAddress" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral15" runat="server" Text="Address" /></td><td><asp:Label ID="lblAddressVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral16" runat="server" Text="Date" /></td><td><asp:Label ID="lblDateVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral17" runat="server" Text="IPO Code" /></td><td><asp:Label ID="lblIPOCodeVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral18" runat="server" Text="IPO Name" /></td><td><ft:FTWebLabel ID="lblIPONameVal" runat="server" /></td></tr>
                <tr id="trFaceValue" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral19" runat="server" Text="Face Value (Rs)" /></td><td><ft:FTWebLabel ID="lblFaceValueVal" runat="server" /></td></tr>
                <tr><td><ft:FTWebLiteral ID="FTWebLiteral20" runat="server" Text="Exchange" /></td><td><ft:FTWebLabel ID="lblExchangeVal" runat="server" /></td></tr>
                <tr id="trUCC" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral25" runat="server" Text="UCC" /></td><td><ft:FTWebLabel ID="lblUCC" runat="server" /></td></tr>
                <tr id="trAppCat" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral21" runat="server" Text="Application Category" /></td><td><ft:FTWebLabel ID="lblAppCategoryVal" runat="server" /></td></tr>
                <tr id="trPriceType" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral22" runat="server" Text="Price Type" /></td><td><ft:FTWebLabel ID="lblPriceTypeVal" runat="server" /></td></tr>
                <tr id="trDPId" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral23" runat="server" Text="DP Id" /></td><td><ft:FTWebLabel ID="lblDPNoVal" runat="server" /></td></tr>
                <tr id="trBeneficiary" runat="server"><td><ft:FTWebLiteral ID="FTWebLiteral24" runat="server" Text="Beneficiary Id" /></td><td><ft:FTWebLabel ID="lblClientDPNoVal" runat="server" /></td></tr>
                </table>
                <asp:GridView ID="gvBidDetails" runat="server" CssClass="grid" OnRowDataBound="gvBidDetails_RowDataBound" />
                <ft:FTWebButton ID="btnMail" runat="server" Text="Email" CausesValidation="false" OnClick="btnEmail_Click" />
                <asp:CheckBox ID="chkAttachedPdf" runat="server" Text="Attach PDF" />
                <ft:FTWebButton ID="btnDownloadPDF" runat="server" Text="Download PDF" CausesValidation="false" OnClick="btnDownload_Click" />
            </fieldset>
        </div>
    </form>
</body>
</html>
