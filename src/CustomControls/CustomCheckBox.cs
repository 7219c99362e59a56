/*
 * Draws an answer marker with a hand cursor: a gradient-filled circle on the left, a letter
 * derived from Order on the right, and, if CircleAnswer is set, a green ring around the whole
 * control. The Selected, ShowLetter, Order and CircleAnswer setters each call Invalidate, so
 * OnPaint redraws from the fields on every change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FreeQuizMaker.CustomControls
{
    public class CustomCheckBox : Panel
    {
        bool blnSelected = false;
        bool blnShowLetter = true;
        int intOrder = 0;
        bool blnCircle = false;
        string strCheckType = "Radio";

        public bool Selected
        {
            get
            {
                    return blnSelected;
            }
            set
            {
                    blnSelected = value;
                    Invalidate();
            }
        }

        public bool ShowLetter
        {
            get
            {
                return blnShowLetter;
            }
            set
            {
                blnShowLetter = value;
                    Invalidate();
            }
        }

        public int Order
        {
            get { return intOrder; }
            set
            {
                intOrder = value;
                    Invalidate();
            }
        }

        public bool CircleAnswer
        {
            get
            {
                return blnCircle;
            }
            set
            {
                blnCircle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this does not call Invalidate, and OnPaint does not read it, so changing it
        /// never repaints the control.
        /// </summary>
        public string CheckType
        {
            get { return strCheckType; }
            set { strCheckType = value; }
        }

        /// <summary>
        /// UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and double buffering
        /// avoids flicker. ResizeRedraw repaints on every resize because the layout is proportional
        /// to the size. SupportsTransparentBackColor permits a BackColor with alpha.
        /// </summary>
        public CustomCheckBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Maps a zero-based index to spreadsheet-style letters. 0 gives "A" and 25 gives "Z". 26
        /// gives 26/26-1=0, then 26%26=0, which is "AA". 52 gives "BA". At most one prefix letter
        /// is added.
        /// </summary>
        private string GetLetter(int index)
        {
            String text = "";
            char[] array = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

            if (index >= array.Length)
                text += array[index / array.Length - 1];

            text += array[index % array.Length];
            return text;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Rectangle fullRectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            // Splits the control horizontally: the left two-fifths, minus a 5-pixel left inset,
            // holds the circle, and the remaining three-fifths, minus 5 pixels, holds the letter.
            Rectangle circleArea = new Rectangle(5, 0, this.Width * 2 / 5 - 5, this.Height);
            Rectangle letterArea = new Rectangle(this.Width * 2 / 5, 0, this.Width * 3 / 5 - 5, this.Height);
            Rectangle rectangle;

            // Fits the largest square into circleArea, centred along its longer side. For example,
            // a 100x40 control gives circleArea (5,0,35,40), which is taller than wide, so the
            // square is 34 pixels at (5,3).
            if (circleArea.Height > circleArea.Width)
            {
                rectangle = new Rectangle(circleArea.X,
                    circleArea.Height / 2 - circleArea.Width / 2,
                    circleArea.Width - 1,
                    circleArea.Width - 1);
            }
            else
            {
                rectangle = new Rectangle(circleArea.Width / 2 - circleArea.Height / 2,
                    circleArea.Top,
                    circleArea.Height - 1,
                    circleArea.Height - 1);
            }
            LinearGradientBrush drBrush;

            // A selected marker fades from white to green and an unselected one from light gray to
            // white, both along a 45-degree diagonal.
            if (blnSelected)
                drBrush = new LinearGradientBrush(rectangle,
                    Color.White, Color.Green, 45);
            else
                drBrush = new LinearGradientBrush(rectangle,
                    Color.LightGray, Color.White, 45);
            e.Graphics.FillEllipse(drBrush, rectangle);
            e.Graphics.DrawEllipse(Pens.Black, rectangle);
            drBrush.Dispose();

            // Centres a square on the letter area's width, and letterArea then takes that square's
            // top and height, so the font's pixel height equals the square's side. With Width 100
            // the side is 54 and its top is 20-27=-7, so it extends past a 40-pixel-high control.
            rectangle = new Rectangle(letterArea.X, letterArea.Height / 2 - letterArea.Width / 2,
                letterArea.Width - 1, letterArea.Width - 1);
            letterArea = new Rectangle(letterArea.X, rectangle.Top , letterArea.Width, rectangle.Height);
            string character = GetLetter(intOrder);
            StringFormat stf = new StringFormat();
            stf.Alignment = StringAlignment.Center;
            Font font = new Font("Arial", letterArea.Height, FontStyle.Bold, GraphicsUnit.Pixel);
            e.Graphics.DrawString(character, font, Brushes.Black, letterArea, stf);
            stf.Dispose();
            font.Dispose();
            // The ring is a circle of diameter Width-1 when the control is taller than wide;
            // otherwise it is an ellipse that fills the whole control.
            if (blnCircle)
            {
                rectangle = new Rectangle(0, this.Height / 2 - this.Width / 2, this.Width - 1, this.Width - 1);
                if (this.Height > this.Width)
                    e.Graphics.DrawEllipse(Pens.Green, rectangle);
                else
                    e.Graphics.DrawEllipse(Pens.Green, fullRectangle);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }
}
