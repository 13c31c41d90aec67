// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): only the members that
// SQLNotify.App's AddReport uses, on plain Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteDrawBorders
    {
        None,
        All
    }

    public enum PaletteBackStyle
    {
        ControlClient,
        GridBackgroundList
    }

    /// <summary>Border of a control: any drawn border shows as a single line.</summary>
    public class PaletteBorder
    {
        private readonly Control _owner;
        private PaletteDrawBorders _drawBorders;

        public PaletteBorder(Control owner)
        {
            _owner = owner;
        }

        public PaletteDrawBorders DrawBorders
        {
            get => _drawBorders;
            set
            {
                _drawBorders = value;
                var style = value == PaletteDrawBorders.None ? BorderStyle.None : BorderStyle.FixedSingle;
                if (_owner is TextBoxBase textBox)
                    textBox.BorderStyle = style;
                else if (_owner is DataGridView grid)
                    grid.BorderStyle = style;
            }
        }

        /// <summary>
        /// Stored only: this stub never reads it, while Krypton uses rounding to curve the drawn
        /// border's corners.
        /// </summary>
        public int Rounding { get; set; }

        /// <summary>
        /// Stored only: the border stays a single line here, while Krypton draws the border at this
        /// width.
        /// </summary>
        public int Width { get; set; }
    }

    public class PaletteInputControlTripleRedirect
    {
        public PaletteInputControlTripleRedirect(Control owner)
        {
            Border = new PaletteBorder(owner);
        }

        public PaletteBorder Border { get; }
    }

    public class PaletteDataGridViewHeaders
    {
        public PaletteDataGridViewHeaders(DataGridView owner)
        {
            Border = new PaletteBorder(owner);
        }

        public PaletteBorder Border { get; }
    }

    public class PaletteDataGridViewRedirect
    {
        private readonly DataGridView _owner;
        private PaletteBackStyle _backStyle;

        public PaletteDataGridViewRedirect(DataGridView owner)
        {
            _owner = owner;
            HeaderColumn = new PaletteDataGridViewHeaders(owner);
        }

        public PaletteBackStyle BackStyle
        {
            get => _backStyle;
            set
            {
                _backStyle = value;
                // This stub picks one of two system colors, while Krypton takes the background
                // from its palette for the chosen style.
                _owner.BackgroundColor = value == PaletteBackStyle.GridBackgroundList ? SystemColors.Window : SystemColors.Control;
            }
        }

        public PaletteDataGridViewHeaders HeaderColumn { get; }
    }

    /// <summary>Text and image of a button or check box, shown by the control itself.</summary>
    public class ButtonValues
    {
        private readonly ButtonBase _owner;

        public ButtonValues(ButtonBase owner)
        {
            _owner = owner;
        }

        public string Text
        {
            get => _owner.Text;
            set => _owner.Text = value;
        }

        public Image Image
        {
            get => _owner.Image;
            set
            {
                _owner.Image = value;
                _owner.ImageAlign = ContentAlignment.MiddleLeft;
                _owner.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>
    /// This stub is a plain Form, while Krypton's form paints its own palette-styled title bar and
    /// frame.
    /// </summary>
    public class KryptonForm : Form
    {
    }

    public class KryptonTextBox : TextBox
    {
        public KryptonTextBox()
        {
            StateCommon = new PaletteInputControlTripleRedirect(this);
        }

        public PaletteInputControlTripleRedirect StateCommon { get; }
    }

    public class KryptonMaskedTextBox : MaskedTextBox
    {
        public KryptonMaskedTextBox()
        {
            StateCommon = new PaletteInputControlTripleRedirect(this);
        }

        public PaletteInputControlTripleRedirect StateCommon { get; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            Values = new ButtonValues(this);
        }

        public ButtonValues Values { get; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ButtonValues(this);
        }

        public ButtonValues Values { get; }
    }

    public class KryptonDataGridView : DataGridView
    {
        public KryptonDataGridView()
        {
            StateCommon = new PaletteDataGridViewRedirect(this);
        }

        public PaletteDataGridViewRedirect StateCommon { get; }
    }
}
