using System.Windows.Forms;

namespace Talranor.UI
{
    // A double-buffered panel for the image editors' drawing surfaces.
    public class MyPanel : Panel
    {
        public MyPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
