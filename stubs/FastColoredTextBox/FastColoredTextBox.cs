// Stand-in for FastColoredTextBox (FastColoredTextBoxNS): a multi-line code editor on a plain
// TextBox, with the properties that SQLNotify.App's designer sets. No syntax colouring.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// There are only three values here; the library's Language enum also has CSharp, VB, XML and
    /// others.
    /// </summary>
    public enum Language
    {
        Custom,
        SQL,
        HTML
    }

    /// <summary>Colours of the editor's service markers, stored in the form's resources.</summary>
    [Serializable]
    public class ServiceColors
    {
        public Color CollapseMarkerForeColor { get; set; } = Color.Silver;

        public Color CollapseMarkerBackColor { get; set; } = Color.White;

        public Color CollapseMarkerBorderColor { get; set; } = Color.Silver;

        public Color ExpandMarkerForeColor { get; set; } = Color.Red;

        public Color ExpandMarkerBackColor { get; set; } = Color.White;

        public Color ExpandMarkerBorderColor { get; set; } = Color.Silver;
    }

    /// <summary>
    /// This one is built on TextBox; the library's control is a UserControl that draws its own
    /// text.
    /// </summary>
    public class FastColoredTextBox : TextBox, ISupportInitialize
    {
        private int _zoom = 100;
        private Font _baseFont;

        public FastColoredTextBox()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
        }

        /// <summary>
        /// Setting SQL or HTML only stores the value here; the library then colours that language's
        /// syntax.
        /// </summary>
        public Language Language { get; set; }

        public char[] AutoCompleteBracketsList { get; set; }

        public string AutoIndentCharsPatterns { get; set; }

        public Size AutoScrollMinSize { get; set; }

        public Brush BackBrush { get; set; }

        public int CharHeight { get; set; }

        public int CharWidth { get; set; }

        public string CommentPrefix { get; set; }

        public Color DisabledColor { get; set; }

        public bool IsReplaceMode { get; set; }

        public char LeftBracket { get; set; }

        public char LeftBracket2 { get; set; }

        public char RightBracket { get; set; }

        public char RightBracket2 { get; set; }

        public Padding Paddings
        {
            get => Padding;
            set => Padding = value;
        }

        public Color SelectionColor { get; set; }

        public ServiceColors ServiceColors { get; set; }

        /// <summary>Zoom in percent of the font set before it.</summary>
        public int Zoom
        {
            get => _zoom;
            set
            {
                _zoom = value;
                _baseFont = _baseFont ?? Font;
                Font = new Font(_baseFont.FontFamily, _baseFont.Size * value / 100f, _baseFont.Style);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
