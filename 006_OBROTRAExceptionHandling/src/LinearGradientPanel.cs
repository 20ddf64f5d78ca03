using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OBROTRA.ExceptionHandling
{
    /// <summary>
    /// Panel whose background is a linear gradient from GradientStart to GradientEnd.
    /// </summary>
    public class LinearGradientPanel : Panel
    {
        private Color gradientStart = SystemColors.Window;
        private Color gradientEnd = SystemColors.Control;
        private LinearGradientMode gradientDirection = LinearGradientMode.Vertical;

        public LinearGradientPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Category("Appearance")]
        public Color GradientStart
        {
            get { return gradientStart; }
            set { gradientStart = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color GradientEnd
        {
            get { return gradientEnd; }
            set { gradientEnd = value; Invalidate(); }
        }

        [Category("Appearance")]
        public LinearGradientMode GradientDirection
        {
            get { return gradientDirection; }
            set { gradientDirection = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, gradientStart, gradientEnd, gradientDirection))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
