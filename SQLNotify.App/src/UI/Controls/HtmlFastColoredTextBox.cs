using FastColoredTextBoxNS;

namespace SQLNotify.UI.Controls
{
    /// <summary>
    /// Editor of a report's HTML mail template.
    /// </summary>
    public class HtmlFastColoredTextBox : FastColoredTextBox
    {
        public HtmlFastColoredTextBox()
        {
            Language = Language.HTML;
        }
    }
}
