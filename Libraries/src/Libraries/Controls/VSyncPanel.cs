using System.Windows.Forms;

namespace Libraries.Controls
{
    /// <summary>
    /// A panel with double buffering, like VSyncFlowPanel.
    /// </summary>
    public class VSyncPanel : System.Windows.Forms.Panel
    {
        public VSyncPanel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
