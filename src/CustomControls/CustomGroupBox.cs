/*
 * Paints a titled panel: a rounded, light steel-blue body with a 20-pixel gradient header bar and
 * the Title text in white. Setting Title repaints the control. OnPaint creates and disposes its
 * path, font and header brush on every paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FreeQuizMaker.Utilities;

namespace FreeQuizMaker.CustomControls
{
    public class CustomGroupBox : Panel
    {
        string str_Text = "CustomGroupBox1";

        public string Title
        {
            get
            {
                    return str_Text;
            }
            set
            {
                    str_Text = value;
                    Invalidate();
            }
        }

        public CustomGroupBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Rectangle rct_Fill = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            GraphicsPath path = DrawingHelper.GetRoundedRectangle(rct_Fill, 20);
            Rectangle rct_header = new Rectangle (0, 0, Width - 1, 20);
            Font txt_font = new Font ("Microsoft Sans Serif", 12,
                FontStyle.Bold, GraphicsUnit.Pixel);
            // An angle of 90 runs the gradient top to bottom, from steel blue to black.
            LinearGradientBrush brs_Header = new LinearGradientBrush(rct_header,
                Color.SteelBlue, Color.Black, 90);
            // Clipping to the rounded path keeps the square header and the fills inside the
            // rounded corners. The clip is reset before the outline so the border stroke is not
            // cut along its outer half.
            e.Graphics.SetClip(path);
            e.Graphics.FillPath(Brushes.LightSteelBlue, path);
            // White at alpha 100 over the LightSteelBlue fill lightens the body.
            using (SolidBrush brsWash = new SolidBrush(Color.FromArgb (100, 255, 255, 255)))
                e.Graphics.FillPath(brsWash, path);
            e.Graphics.FillRectangle (brs_Header, rct_header);
            e.Graphics.DrawString (str_Text, txt_font, Brushes.White, new Point (4, 2));
            e.Graphics.ResetClip();
            e.Graphics.DrawPath(Pens.SteelBlue, path);
            path.Dispose();
            txt_font.Dispose();
            brs_Header.Dispose();
        }
    }
}
