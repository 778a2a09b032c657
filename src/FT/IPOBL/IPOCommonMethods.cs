using FT.GenericBL;

namespace FT.IPOBL
{
    public static class IPOCommonMethods
    {
        /// <summary>
        /// The codes (column sIPOCode) of the offers of that offer type: 1 IPO, 3 OFS
        /// </summary>
        public static GenericResponse GetIPOCodes(string connectionString, int offerType)
        {
            GenericResponse response = new GenericResponse();
            response.ResponseDataset = DBHelper.Fill(connectionString, "SELECT sIPOCode FROM offers WHERE nOfferType = @p0 ORDER BY sIPOCode", offerType);
            response.ResponseStatus = true;
            return response;
        }
    }
}
