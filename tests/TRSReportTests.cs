/*
 * Exercises the TRS report page end to end over HTTP through TRSPage: each test opens the page as
 * an admin or a client, posts the form with chosen field values, and checks the rendered options,
 * labels, grid cells, alerts, the PDF answer and the mail written to a pickup folder. One helper
 * raises the offer type postback, the other fills every search field and clicks View. The expected
 * values rest on the offers, clients, applications, revisions and bids in the site's database.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace TRSReport.Tests
{
    /// <summary>
    /// The jobs of the TRS report page, over HTTP against the site that run.sh started
    /// </summary>
    public class TRSReportTests
    {
        /// <summary>
        /// The admin role is what gives the page its group list and a visible walk-in checkbox, as
        /// the first test checks.
        /// </summary>
        private const string Admin = "user=ADMIN&group=G01&role=admin";

        private static TRSPage ChangeOfferType(TRSPage page, string offerType)
        {
            // Naming the list in __EVENTTARGET makes ASP.NET handle the post as that list's
            // change, so the codes are reloaded for the new offer type without any button.
            return page.Post(("__EVENTTARGET", "ddlOfferType"), ("ddlOfferType", offerType));
        }

        private static TRSPage View(TRSPage page, string ipoCode, string revision, string searchMode, string groupId, string clientId, string applicationNo = "")
        {
            // Passing null for the group drops that select from the post, as a client's page
            // renders no groups; naming btnView raises its click.
            return page.Post(("ddlIPOCode", ipoCode), ("ddlRevisions", revision), ("rblSearchMode", searchMode), ("ClientIdSearchUC$ddlGroupId", groupId),
                ("ClientIdSearchUC$txtClientId", clientId), ("txtApplicationNo", applicationNo), ("btnView", "View"));
        }

        [Fact]
        public void OpeningThePageOffersTheOfferTypesCodesRevisionsAndTheAdminsGroups()
        {
            TRSPage admin = new TRSPage(Admin);
            Assert.Equal(new[] { "1", "3" }, admin.Options("ddlOfferType"));
            // The leading "0" is no offer code: viewing with it answers "Please select a valid IPO
            // code", as a later test checks.
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, admin.Options("ddlIPOCode"));
            Assert.Equal(new[] { "0", "1", "2" }, admin.Options("ddlRevisions"));
            Assert.Equal(new[] { "G01", "G02" }, admin.Options("ClientIdSearchUC$ddlGroupId"));
            Assert.Contains("value=\"1\" checked=\"checked\"", admin.Html);
            Assert.Contains("<input id=\"chkWalkinClient\"", admin.Html);
            // The admin's checkbox must not sit inside the hidden span that wraps it on a client's
            // page.
            Assert.DoesNotContain("display:none;\"><input id=\"chkWalkinClient\"", admin.Html);
            Assert.Contains("var isAdmin = true;", admin.Html);

            TRSPage client = new TRSPage("user=C001&group=G01");
            Assert.Equal(new[] { "1", "3" }, client.Options("ddlOfferType"));
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, client.Options("ddlIPOCode"));
            // A client gets no group choices, so later posts as a client leave the group field
            // out.
            Assert.Empty(client.Options("ClientIdSearchUC$ddlGroupId"));
            Assert.Contains("var isAdmin = false;", client.Html);
            Assert.Contains("<span style=\"display:none;\"><input id=\"chkWalkinClient\"", client.Html);
        }

        [Fact]
        public void ChangingTheOfferTypeToOFSAndBack()
        {
            TRSPage page = ChangeOfferType(new TRSPage(Admin), "3");
            Assert.Equal(new[] { "0", "COALOFS", "STEELOFS" }, page.Options("ddlIPOCode"));
            Assert.True(page.Shows("imgPrint"));
            Assert.False(page.Shows("btnDownloadPDF") || page.Shows("btnMail") || page.Shows("chkAttachedPdf"));

            // The same TRSPage is reused, so this post carries the fields and view state of the
            // OFS page.
            ChangeOfferType(page, "1");
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, page.Options("ddlIPOCode"));
            Assert.False(page.Shows("imgPrint"));
            Assert.True(page.Shows("btnDownloadPDF") && page.Shows("btnMail"));
        }

        [Fact]
        public void AdminViewsAnIPOSlipByClient()
        {
            // Search mode "0" finds the slip by group and client; revision "0" is the one the slip
            // shows as Initial.
            TRSPage page = View(new TRSPage(Admin), "SUNPOWER", "0", "0", "G01", "C001");
            Assert.Contains("fdTRSDetails\" style=\"display:block;", page.Html);
            Assert.Equal("Initial", page.Text("lblRevisionVal"));
            Assert.Equal("ASBA", page.Text("lblPayModeVal"));
            Assert.Equal("State Bank of India", page.Text("lblASBABank"));
            Assert.Equal("Asha Mehta", page.Text("lblClientNameVal"));
            Assert.Equal("22300.00", page.Text("lblAmountVal"));
            Assert.False(page.Shows("trChequeNo") || page.Shows("trUCC"));
            Assert.Contains("<th scope=\"col\">Application No</th><th scope=\"col\">Bid Id</th><th scope=\"col\">Quantity</th>", page.Html);
            // The value cell is nQuantity * nPrice from the slip query: 50 × 146.00 = 7300.00.
            Assert.Contains("<td>1001</td><td>B2</td><td>50</td><td>146.00</td><td>7300.00</td>", page.Html);
        }

        [Fact]
        public void ViewFindsTheSlipByApplicationNoOwnClientAndOFS()
        {
            // Search mode "1" finds the slip by application number alone, so the empty client id
            // does not matter and the slip still names its owner.
            TRSPage byApplicationNo = View(new TRSPage(Admin), "SUNPOWER", "1", "1", "G01", "", "1001");
            Assert.Equal("Revision 1", byApplicationNo.Text("lblRevisionVal"));
            Assert.Equal("C001", byApplicationNo.Text("lblClientIdVal"));
            // At revision 1 bid B2 carries its revised quantity and price, since the bid query
            // filters by revision too.
            Assert.Contains("<td>1001</td><td>B2</td><td>60</td><td>153.50</td>", byApplicationNo.Html);

            // The second post ticks the walk-in box and views again, because the lookup by client
            // matches bWalkin against that box.
            TRSPage walkin = View(new TRSPage(Admin), "SUNPOWER", "0", "0", "G01", "W001").Post(("chkWalkinClient", "on"), ("btnView", "View"));
            Assert.Equal("458812", walkin.Text("lblChequeNoVal"));
            Assert.Contains("disabled=\"disabled\" id=\"btnMail\"", walkin.Html);

            // A client sees the own slip whatever the search fields hold
            TRSPage client = View(new TRSPage("user=C002&group=G02"), "GREENRAIL", "0", "1", null, "C001", "1001");
            Assert.Equal("C002", client.Text("lblClientIdVal"));

            // In OFS by client the grid lists lines of every application of the client in the
            // offer, here 2001 and 2002, because GetReport keeps all application numbers only for
            // OFS in search mode 0.
            TRSPage ofs = View(ChangeOfferType(new TRSPage(Admin), "3"), "COALOFS", "0", "0", "G01", "C001");
            Assert.Equal("UCC0001", ofs.Text("lblUCC"));
            Assert.False(ofs.Shows("trAmtPaid") || ofs.Shows("trRevision"));
            Assert.Contains("<td>2001</td><td>B1</td>", ofs.Html);
            // The last cell is the bid's sErrorCode; 10 × 247.50 gives the value 2475.00.
            Assert.Contains("<td>2002</td><td>B2</td><td>10</td><td>247.50</td><td>2475.00</td><td>E211</td>", ofs.Html);
        }

        [Fact]
        public void ViewAnswersEachMistakeWithItsMessage()
        {
            // C001 has no GREENRAIL application under G01, so GetReport fails with error 1.
            Assert.Contains("alert(\"No application found", View(new TRSPage(Admin), "GREENRAIL", "0", "0", "G01", "C001").Html);
            // Code "0" matches no offer, so the check fails before any application lookup.
            Assert.Contains("alert(\"Please select a valid IPO code", View(new TRSPage(Admin), "0", "0", "1", "G01", "", "1001").Html);
            // The client's GREENRAIL application has no revision 2, so the slip query finds no row
            // and GetReport answers error 3.
            Assert.Contains("alert(\"The application has no revision 2", View(new TRSPage("user=C002&group=G02"), "GREENRAIL", "2", "0", null, "").Html);
            // C001 does not belong to G02, so the page answers with its client message and keeps
            // the details hidden.
            TRSPage unknownClient = View(new TRSPage(Admin), "SUNPOWER", "0", "0", "G02", "C001");
            Assert.Contains("Please enter a valid client id", unknownClient.Html);
            Assert.Contains("fdTRSDetails\" style=\"display:none;", unknownClient.Html);
        }

        [Fact]
        public void DownloadPDFAnswersTheViewedSlip()
        {
            // The download follows a View in the same session, so the PDF is of the viewed slip,
            // application 1001 at revision 0.
            TRSPage page = View(new TRSPage(Admin), "SUNPOWER", "0", "0", "G01", "C001").Post(("btnDownloadPDF", "Download PDF"));
            Assert.Equal("application/pdf", page.Response.Content.Headers.ContentType.MediaType);
            // The name follows WritePDF's TRS_{application}_{revision}_{ticks} pattern, so only
            // the prefix is fixed.
            Assert.StartsWith("attachment; filename=TRS_1001_0_", page.Response.Content.Headers.GetValues("content-disposition").Single());
            PdfReader pdf = new PdfReader(page.Response.Content.ReadAsByteArrayAsync().Result);
            // The raw content stream read as ASCII shows text as PDF string literals in
            // parentheses, which is why the expected texts carry them.
            string text = Encoding.ASCII.GetString(pdf.GetPageContent(1));
            Assert.Contains("(Application No: 1001)", text);
            Assert.Contains("(B2)", text);
            Assert.Contains("(7300.00)", text);
        }

        [Fact]
        public void EmailSendsTheViewedSlipWithItsPDFToTheClient()
        {
            // Taken before the post so that only the mail file written by this send is picked out
            // of the shared pickup folder.
            DateTime before = DateTime.UtcNow;
            TRSPage page = View(new TRSPage(Admin), "SUNPOWER", "0", "0", "G01", "C001").Post(("chkAttachedPdf", "on"), ("btnMail", "Email"));
            Assert.Contains("alert(\"Email send successfully\")", page.Html);
            // This folder must be the pickup directory that mailSettings names, since EmailTRS
            // copies the delivery method and folder from that section.
            string mail = File.ReadAllText(new DirectoryInfo("/tmp/trs-mail").GetFiles().Single(file => file.LastWriteTimeUtc >= before).FullName);
            Assert.Contains("To: asha.mehta@example.com", mail);
            Assert.Contains("application/pdf", mail);
            Assert.Contains("Asha Mehta", mail);

            // C002 has no email address, so EmailTRS answers error 1 before any mail is built.
            page = View(new TRSPage(Admin), "GREENRAIL", "0", "0", "G02", "C002").Post(("btnMail", "Email"));
            Assert.Contains("alert(\"No email address is registered for client C002\")", page.Html);
        }
    }
}
