using FastColoredTextBoxNS;

namespace SQLNotify.UI.Controls
{
    /// <summary>
    /// Editor of a report's SQL query.
    /// </summary>
    public class SQLFastColoredTextBox : FastColoredTextBox
    {
        public SQLFastColoredTextBox()
        {
            Language = Language.SQL;
        }
    }
}
