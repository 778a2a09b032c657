using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Mime;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

using FT.GenericBL;

namespace FT.IPOBL
{
    /// <summary>
    /// Transaction registration slips (TRS) of IPO and OFS applications
    /// </summary>
    public class Reports
    {
        private const int OFSOfferType = 3;

        // The slip of one application at one revision: every column of the application, its client, its offer and
        // the revision
        private const string SlipSql = "SELECT *, CASE nRevisionNo WHEN 0 THEN 'Initial' ELSE 'Revision ' || nRevisionNo END AS sRevisionNo, "
            + "to_char(dDate, 'DD-Mon-YYYY') AS sDate FROM applications JOIN clients USING (sGroupId, sUserId) JOIN offers USING (sIPOCode) "
            + "JOIN revisions USING (nApplicationNo) WHERE nApplicationNo = @p0 AND nRevisionNo = @p1; "
            + "SELECT nApplicationNo, sBidId, nQuantity, nPrice, nQuantity * nPrice AS nValue, sErrorCode FROM bids "
            + "WHERE nApplicationNo = ANY(@p2) AND nRevisionNo = @p1 ORDER BY nApplicationNo, sBidId";

        private readonly string connectionString;

        public Reports(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public GenericResponse GetTRSReport(string groupId, string clientId, bool isWalkinClient, string ipoCode, int revision, int searchMode, string applicationNo)
        {
            return GetReport(false, groupId, clientId, isWalkinClient, ipoCode, revision, searchMode, applicationNo);
        }

        public GenericResponse GetTRSReportForOFS(string groupId, string clientId, bool isWalkinClient, string ipoCode, int revision, int searchMode, string applicationNo)
        {
            return GetReport(true, groupId, clientId, isWalkinClient, ipoCode, revision, searchMode, applicationNo);
        }

        /// <summary>
        /// Writes the PDF of the owner's slip into the export folder; its full path is Messages[0]
        /// </summary>
        public GenericResponse DownloadTRSPDF(string groupId, string clientId, bool isWalkinClient, string ipoCode, int revision, string templateFile, string tagmapFile, string exportFolder, int offerType)
        {
            GenericResponse response = GetReport(offerType == OFSOfferType, groupId, clientId, isWalkinClient, ipoCode, revision, 0, null);
            if (response.ResponseStatus)
            {
                response.Messages.Add(WritePDF(response.ResponseDataset, templateFile, tagmapFile, exportFolder));
            }
            return response;
        }

        /// <summary>
        /// Mails the owner's slip, with its PDF attached when asked, to the client's email address
        /// </summary>
        public GenericResponse EmailTRS(string groupId, string clientId, bool isWalkinClient, string ipoCode, int revision, string htmlTemplateFile, bool attachPdf, string pdfTemplateFile, string tagmapFile, string exportFolder, int offerType)
        {
            GenericResponse response = GetReport(offerType == OFSOfferType, groupId, clientId, isWalkinClient, ipoCode, revision, 0, null);
            if (!response.ResponseStatus)
            {
                return response;
            }
            string email = response.ResponseDataset.Tables[0].Rows[0]["sEmail"].ToString();
            if (email.Length == 0)
            {
                return Failure(1, "No email address is registered for client " + clientId);
            }
            using (MailMessage mail = new MailMessage())
            using (SmtpClient smtp = new SmtpClient())
            {
                // Mono's SmtpClient does not take the delivery method and pickup directory from mailSettings itself
                SmtpSection settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                smtp.DeliveryMethod = settings.DeliveryMethod;
                smtp.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                mail.To.Add(email);
                mail.Subject = "Transaction Registration Slip of application " + response.ResponseDataset.Tables[0].Rows[0]["nApplicationNo"];
                mail.IsBodyHtml = true;
                mail.Body = FillTemplate(File.ReadAllText(htmlTemplateFile), response.ResponseDataset);
                if (attachPdf)
                {
                    mail.Attachments.Add(new Attachment(WritePDF(response.ResponseDataset, pdfTemplateFile, tagmapFile, exportFolder), MediaTypeNames.Application.Pdf));
                }
                smtp.Send(mail);
            }
            return response;
        }

        /// <summary>
        /// Table 0 is the slip and table 1 its bid lines; on failure table 0 is one row of ErrorMsg and Error: 1 no
        /// application found, 2 no such IPO code of the offer type, 3 no such revision. By client (search mode 0) an OFS
        /// slip has the bid lines of all the client's applications in the offer.
        /// </summary>
        private GenericResponse GetReport(bool isOFS, string groupId, string clientId, bool isWalkinClient, string ipoCode, int revision, int searchMode, string applicationNo)
        {
            if (DBHelper.Fill(connectionString, "SELECT 1 FROM offers WHERE sIPOCode = @p0 AND (nOfferType = 3) = @p1", ipoCode, isOFS).Tables[0].Rows.Count == 0)
            {
                return Failure(2, "Please select a valid IPO code");
            }
            DataTable applications = searchMode == 0
                ? DBHelper.Fill(connectionString, "SELECT nApplicationNo FROM applications JOIN clients USING (sGroupId, sUserId) "
                    + "WHERE sIPOCode = @p0 AND sGroupId = @p1 AND sUserId = @p2 AND bWalkin = @p3 ORDER BY nApplicationNo", ipoCode, groupId, clientId, isWalkinClient).Tables[0]
                : DBHelper.Fill(connectionString, "SELECT nApplicationNo FROM applications WHERE sIPOCode = @p0 AND nApplicationNo::text = @p1", ipoCode, applicationNo).Tables[0];
            if (applications.Rows.Count == 0)
            {
                return Failure(1, "No application found for the client or application number");
            }
            int[] applicationNos = applications.Rows.Cast<DataRow>().Select(row => (int)row[0]).Take(isOFS && searchMode == 0 ? int.MaxValue : 1).ToArray();
            DataSet slip = DBHelper.Fill(connectionString, SlipSql, applicationNos[0], revision, applicationNos);
            if (slip.Tables[0].Rows.Count == 0)
            {
                return Failure(3, "The application has no revision " + revision);
            }
            GenericResponse response = new GenericResponse();
            response.ResponseDataset = slip;
            response.ResponseStatus = true;
            return response;
        }

        private static GenericResponse Failure(int error, string message)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ErrorMsg");
            table.Columns.Add("Error", typeof(int));
            table.Rows.Add(message, error);
            GenericResponse response = new GenericResponse();
            response.ResponseDataset = new DataSet();
            response.ResponseDataset.Tables.Add(table);
            response.Messages.Add(message);
            return response;
        }

        /// <summary>
        /// Writes the PDF of the slip, from the XML template read through the tag map, and answers its full path
        /// </summary>
        private static string WritePDF(DataSet slip, string templateFile, string tagmapFile, string exportFolder)
        {
            DataRow row = slip.Tables[0].Rows[0];
            string pdfFile = Path.Combine(exportFolder, "TRS_" + row["nApplicationNo"] + "_" + row["nRevisionNo"] + "_" + System.DateTime.Now.Ticks + ".pdf");
            Document document = new Document();
            using (FileStream stream = new FileStream(pdfFile, FileMode.Create))
            using (XmlReader template = XmlReader.Create(new StringReader(FillTemplate(File.ReadAllText(templateFile), slip))))
            {
                PdfWriter.GetInstance(document, stream);
                XmlParser.Parse(document, template, tagmapFile);
            }
            return pdfFile;
        }

        /// <summary>
        /// {column} takes the slip's value of that column, and what stands between &lt;!--BidLines--&gt; and
        /// &lt;!--/BidLines--&gt; is repeated with the values of each bid line
        /// </summary>
        private static string FillTemplate(string template, DataSet slip)
        {
            template = Regex.Replace(template, "<!--BidLines-->(.*?)<!--/BidLines-->",
                match => string.Concat(slip.Tables[1].Rows.Cast<DataRow>().Select(bid => FillValues(match.Groups[1].Value, bid))), RegexOptions.Singleline);
            return FillValues(template, slip.Tables[0].Rows[0]);
        }

        private static string FillValues(string text, DataRow row)
        {
            return Regex.Replace(text, @"\{(\w+)\}", match => row.Table.Columns.Contains(match.Groups[1].Value) ? SecurityElement.Escape(row[match.Groups[1].Value].ToString()) : match.Value);
        }
    }
}
