using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ScreensaverControl;
using Xunit;

namespace Tests
{
    public class ScreensaverTests
    {
        [Fact]
        public void RotatesTheFoldersPicturesAndAsksToHideOnMouseMovement()
        {
            string wide = Path.Combine(Application.StartupPath, "Resources", "Sreensaver", "Wide");
            Directory.CreateDirectory(wide);
            Color[] colours = { Color.Red, Color.Lime, Color.Blue };
            for (int i = 0; i < colours.Length; i++)
                using (Bitmap b = new Bitmap(8, 8))
                {
                    using (Graphics g = Graphics.FromImage(b))
                        g.Clear(colours[i]);
                    b.Save(Path.Combine(wide, i + ".png"));
                }
            try
            {
                ucScreensaver saver = new ucScreensaver();
                saver.Size = new Size(1600, 900);
                saver.DisplayTime = 50;
                int hides = 0;
                saver.HideRequested += delegate { hides++; };

                saver.StartRotateThread();
                HashSet<int> seen = new HashSet<int>();
                for (int t = 0; t < 200 && seen.Count < colours.Length; t++)
                {
                    Thread.Sleep(20);
                    Bitmap shown = (Bitmap)saver.Image;
                    seen.Add(shown.GetPixel(0, 0).ToArgb());
                }
                Assert.Equal(colours.Length, seen.Count);

                MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < 15; i++)
                    move.Invoke(saver, new object[] { new MouseEventArgs(MouseButtons.None, 0, i, i, 0) });
                Assert.Equal(0, hides);
                move.Invoke(saver, new object[] { new MouseEventArgs(MouseButtons.None, 0, 16, 16, 0) });
                Assert.Equal(1, hides);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(wide), true);
            }
        }
    }
}
