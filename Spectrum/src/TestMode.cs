/*
 * Lists the test patterns that TestPainter can draw, one of which SetTest selects by name.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Spectrum;
using Spectrum.Controls;
using System.Drawing.Text;

namespace Spectrum
{
  public enum TestMode
  {
    ANEIS,
    RG8,
    FDHORWHITE,
    FDVERTWHITE,
    FDHORBLACK,
    FDVERTBLACK,
    DUOTEST,
  }
}
