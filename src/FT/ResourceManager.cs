using System.Globalization;

namespace FT
{
    public static class ResourceManager
    {
        /// <summary>
        /// The caption of a column for the current culture, from App_Data/ColumnNames.{culture}.txt, else from
        /// App_Data/ColumnNames.txt; the name itself when neither has it
        /// </summary>
        public static string GetCultureSpecificNames(string name)
        {
            return Utility.LookUp("ColumnNames." + CultureInfo.CurrentUICulture.Name + ".txt", name) ?? Utility.LookUp("ColumnNames.txt", name) ?? name;
        }
    }
}
