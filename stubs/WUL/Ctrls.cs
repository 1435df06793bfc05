// Stand-in for the maker's UI library WUL: plain WinForms controls with the extra properties
// that the designer files set. No skin is drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WUL.Ctrls
{
    public class GHostForm : Form
    {
        public Control.ControlCollection GControls => Controls;

        public bool FullSkin { get; set; }

        public string SkinName { get; set; }

        public bool SmoothScroll { get; set; }

        public Icon GetAppIcon()
        {
            return Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        /// <summary>Runs the delegate on the form's thread, waiting for it when called from another.</summary>
        public void SafeInvoke(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                Invoke(method);
            }
            else
            {
                method();
            }
        }
    }

    public class GImage : PictureBox
    {
        public string SkinName { get; set; }
    }

    public class GLabel : Label
    {
        public bool AutoHeight { get; set; }
    }

    public class GTextBox : RichTextBox
    {
        private const int WM_PAINT = 0x000F;

        public GTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>Drawn in PlaceHolderTextColor while the box is empty.</summary>
        public string PlaceHolderText { get; set; }

        public Color PlaceHolderTextColor { get; set; }

        public bool SmoothScroll { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !string.IsNullOrEmpty(PlaceHolderText))
            {
                using (Graphics graphics = CreateGraphics())
                {
                    TextRenderer.DrawText(graphics, PlaceHolderText, Font, ClientRectangle, PlaceHolderTextColor,
                        TextFormatFlags.WordBreak);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    public class GCheckBox : CheckBox
    {
    }

    public class GButton : Button
    {
    }

    public class GProgressBar : ProgressBar
    {
        public string SkinName { get; set; }

        public bool ShowPercent { get; set; }
    }
}
