/*
 * Converts images to and from base64 text and builds rounded-corner outlines for drawing. The
 * outline methods walk the rectangle clockwise from the top-left. They add a 90-degree arc of the
 * given diameter at each rounded corner and straight edges between them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace FreeQuizMaker.Utilities
{
    public class DrawingHelper
    {
        /// <summary>
        /// Any failure while saving, including a null image, is swallowed and reported as an empty
        /// string, which Base64ToImage maps back to null.
        /// </summary>
        public static string ImageToBase64(Image imgOriginal,ImageFormat format)
        {
            try
            {
                using (MemoryStream m = new MemoryStream())
                {
                    imgOriginal.Save(m, format);
                    return Convert.ToBase64String(m.ToArray());
                }
            }

            catch (Exception)
            {
                return "";
            }
        }

        public static Image Base64ToImage(string base64String)
        {
            // An empty string means no image; text that is not valid base64 still throws from
            // Convert.FromBase64String.
            if (base64String == "") return null;
            byte[] imageBytes = Convert.FromBase64String(base64String);
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
           
            // The stream already holds these bytes, so this write overwrites them in place with
            // the same values.
            ms.Write(imageBytes, 0, imageBytes.Length);
            // Passing true asks GDI+ to apply any color management data embedded in the image.
            return Image.FromStream(ms, true);
        }

        public static GraphicsPath GetRoundedRectangle(Rectangle rect_Border, int int_CornerDiameter)
        {

            int int_BorderX = rect_Border.X;
            int int_BorderY = rect_Border.Y;
            int int_BorderWidth = rect_Border.Width;
            int int_BorderHeight = rect_Border.Height;
            int d = int_CornerDiameter;

            GraphicsPath gpath_Rounded = new GraphicsPath();
            RectangleF rect_Source = new RectangleF(int_BorderX, int_BorderY, int_BorderWidth, int_BorderHeight);
            // Arc squares are d by d; this one starts at the top-left corner and is moved to each
            // other corner in turn. Example: for (0,0,100,50) with d=20, the squares sit at (0,0),
            // (80,0), (80,30) and (0,30).
            RectangleF rect_Arc = new RectangleF(rect_Source.Location, new SizeF(d, d));

            gpath_Rounded.AddArc(rect_Arc, 180, 90);
            // d / 2 is integer division, so an odd diameter such as 15 gives an inset of 7;
            // Convert.ToInt16 throws OverflowException if the half exceeds 32767.
            gpath_Rounded.AddLine(int_BorderX + Convert.ToInt16(d / 2), int_BorderY, int_BorderX + int_BorderWidth - Convert.ToInt16(d / 2), int_BorderY);

            rect_Arc.X = rect_Source.Right - d;
            gpath_Rounded.AddArc(rect_Arc, 270, 90);
            gpath_Rounded.AddLine(int_BorderX + int_BorderWidth, int_BorderY + Convert.ToInt16(d / 2), int_BorderX + int_BorderWidth, int_BorderY + int_BorderHeight - Convert.ToInt16(d / 2));

            rect_Arc.Y = rect_Source.Bottom - d;
            gpath_Rounded.AddArc(rect_Arc, 0, 90);
            gpath_Rounded.AddLine(int_BorderX + Convert.ToInt16(d / 2), int_BorderY + int_BorderHeight, int_BorderX + int_BorderWidth - Convert.ToInt16(d / 2), int_BorderY + int_BorderHeight);

            rect_Arc.X = rect_Source.Left;
            gpath_Rounded.AddArc(rect_Arc, 90, 90);
            gpath_Rounded.AddLine(int_BorderX, int_BorderY + Convert.ToInt16(d / 2), int_BorderX, int_BorderY + int_BorderHeight - Convert.ToInt16(d / 2));

            // Closes the outline so it can be filled as one shape.
            gpath_Rounded.CloseFigure();
            return gpath_Rounded;
        }

        public static GraphicsPath GetTopRoundedRectangle(Rectangle rect_Border, int int_CornerDiameter)
        {

            int int_BorderX = rect_Border.X;
            int int_BorderY = rect_Border.Y;
            int int_BorderWidth = rect_Border.Width;
            int int_BorderHeight = rect_Border.Height;
            int d = int_CornerDiameter;

            GraphicsPath gpath_Rounded = new GraphicsPath();
            RectangleF rect_Source = new RectangleF(int_BorderX, int_BorderY, int_BorderWidth, int_BorderHeight);
            RectangleF rect_Arc = new RectangleF(rect_Source.Location, new SizeF(d, d));

            gpath_Rounded.AddArc(rect_Arc, 180, 90);
            gpath_Rounded.AddLine(int_BorderX + Convert.ToInt16(d / 2), int_BorderY, int_BorderX + int_BorderWidth - Convert.ToInt16(d / 2), int_BorderY);

            rect_Arc.X = rect_Source.Right - d;
            gpath_Rounded.AddArc(rect_Arc, 270, 90);
            gpath_Rounded.AddLine(int_BorderX + int_BorderWidth, int_BorderY + Convert.ToInt16(d / 2), int_BorderX + int_BorderWidth, int_BorderY + int_BorderHeight - Convert.ToInt16(d / 2));


            // Only the top corners are rounded. After the right edge, one straight line runs along
            // the bottom from the bottom-right to the bottom-left corner, and CloseFigure then
            // supplies the left edge back to the start.
            gpath_Rounded.AddLine(rect_Border.X + rect_Border.Width, rect_Border.Y + rect_Border.Height, rect_Border.X, rect_Border.Y + rect_Border.Height);

            gpath_Rounded.CloseFigure();
            return gpath_Rounded;
        }

    }
}
