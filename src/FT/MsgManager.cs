namespace FT
{
    public static class MsgManager
    {
        /// <summary>
        /// The text of the message with that code in App_Data/Messages.txt; the code itself when it is not there
        /// </summary>
        public static string GetMsgCodeValue(string code)
        {
            return Utility.LookUp("Messages.txt", code) ?? code;
        }
    }
}
