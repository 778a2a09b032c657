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
        private const string Admin = "user=ADMIN&group=G01&role=admin";

        private static TRSPage ChangeOfferType(TRSPage page, string offerType)
        {
            return page.Post(("__EVENTTARGET", "ddlOfferType"), ("ddlOfferType", offerType));
        }

        private static TRSPage View(TRSPage page, string ipoCode, string revision, string searchMode, string groupId, string clientId, string applicationNo = "")
        {
            return page.Post(("ddlIPOCode", ipoCode), ("ddlRevisions", revision), ("rblSearchMode", searchMode), ("ClientIdSearchUC$ddlGroupId", groupId),
                ("ClientIdSearchUC$txtClientId", clientId), ("txtApplicationNo", applicationNo), ("btnView", "View"));
        }

        [Fact]
        public void OpeningThePageOffersTheOfferTypesCodesRevisionsAndTheAdminsGroups()
        {
            TRSPage admin = new TRSPage(Admin);
            Assert.Equal(new[] { "1", "3" }, admin.Options("ddlOfferType"));
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, admin.Options("ddlIPOCode"));
            Assert.Equal(new[] { "0", "1", "2" }, admin.Options("ddlRevisions"));
            Assert.Equal(new[] { "G01", "G02" }, admin.Options("ClientIdSearchUC$ddlGroupId"));
            Assert.Contains("value=\"1\" checked=\"checked\"", admin.Html);
            Assert.Contains("<span style=\"display:none;\"><input id=\"chkWalkinClient\"", admin.Html);
            Assert.Contains("var isAdmin = true;", admin.Html);

            TRSPage client = new TRSPage("user=C001&group=G01");
            Assert.Equal(new[] { "1", "3" }, client.Options("ddlOfferType"));
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, client.Options("ddlIPOCode"));
            Assert.Empty(client.Options("ClientIdSearchUC$ddlGroupId"));
            Assert.Contains("var isAdmin = false;", client.Html);
        }

        [Fact]
        public void ChangingTheOfferTypeToOFSAndBack()
        {
            TRSPage page = ChangeOfferType(new TRSPage(Admin), "3");
            Assert.Equal(new[] { "0", "COALOFS", "STEELOFS" }, page.Options("ddlIPOCode"));
            Assert.True(page.Shows("imgPrint"));
            Assert.False(page.Shows("btnDownloadPDF") || page.Shows("btnMail") || page.Shows("chkAttachedPdf"));

            ChangeOfferType(page, "1");
            Assert.Equal(new[] { "0", "GREENRAIL", "SUNPOWER" }, page.Options("ddlIPOCode"));
            Assert.False(page.Shows("imgPrint"));
            Assert.True(page.Shows("btnDownloadPDF") && page.Shows("btnMail"));
        }
    }
}
