/*
 * Panel with double buffering, full user painting, resize redraws and transparent back colours
 * turned on, so custom drawing on it does not flicker.
 */
using System.Windows.Forms;

namespace FreeQuizMaker.CustomControls
{
    public class CustomPanel : Panel
    {    
        public CustomPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
