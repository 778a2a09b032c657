using System.Web.UI.WebControls;

namespace FTWebControl
{
    /// <summary>
    /// Web controls of the FT framework that the pages' markup uses
    /// </summary>
    public class FTWebLiteral : Literal
    {
    }

    public class FTWebLabel : Label
    {
    }

    public class FTWebButton : Button
    {
    }
}
