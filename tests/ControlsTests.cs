using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class ControlsTests
    {
        // Runs the protected event method a user's action runs (a click, a drop).
        private static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        [Fact]
        public void ClickOnVistaMenuItemRaisesVistaMenuItemClickWithThatItem()
        {
            Spectrum.Controls.VistaMenuControl menu = new Spectrum.Controls.VistaMenuControl();
            menu.MenuOrientation = Spectrum.Controls.VistaMenuControl.VistaMenuOrientation.Horizontal;
            menu.Items.Add("Save", "Save All Changes and Exit");
            Spectrum.Controls.VistaMenuItem close = menu.Items.Add("Close", "Discard Unsaved Changes and Exit");
            Spectrum.Controls.VistaMenuItem clicked = null;
            menu.VistaMenuItemClick += delegate(Spectrum.Controls.VistaMenuControl.VistaMenuItemClickArgs e) { clicked = e.Item; };

            Raise(close, "OnClick", EventArgs.Empty);

            Assert.Same(close, clicked);
        }

        private static string DragRow(int from, int onto, out int dropsDone)
        {
            using (Form f = new Form())
            {
                Spectrum.ListViewEx lv = new Spectrum.ListViewEx();
                lv.AllowDrop = true;
                lv.AllowRowReorder = true;
                lv.View = View.Details;
                lv.FullRowSelect = true;
                lv.MultiSelect = false;
                lv.Columns.Add("Test", 200);
                lv.Size = new Size(300, 200);
                foreach (string s in new string[] { "A", "B", "C", "D" })
                    lv.Items.Add(s);
                f.Controls.Add(lv);
                f.Show();
                Application.DoEvents();
                int done = 0;
                lv.DragDropDone += delegate { done++; };

                lv.Items[from].Selected = true;
                Rectangle r = lv.Items[onto].Bounds;
                Point p = lv.PointToScreen(new Point(r.X + 5, r.Y + r.Height / 2));
                Raise(lv, "OnDragDrop", new DragEventArgs(new DataObject(lv), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));

                dropsDone = done;
                return string.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void RowDraggedDownInListViewExMovesAfterTheTargetAndRaisesDragDropDone()
        {
            int done;
            Assert.Equal("BCAD", DragRow(0, 2, out done));
            Assert.Equal(1, done);
        }

        [Fact]
        public void ColourEditorReportsTheChangedColour()
        {
            ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl editor = new ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl();
            editor.LightGreen = Color.FromArgb(0, 200, 0);
            editor.DarkRed = Color.FromArgb(120, 0, 0);
            int changes = 0;
            editor.OnColorChanged += delegate { changes++; };

            Raise(editor.Controls.Find("pnlDarkRed", false)[0], "OnClick", EventArgs.Empty);
            ((NumericUpDown)editor.Controls.Find("numGreen", false)[0]).Value = 30;

            Assert.Equal(1, changes);
            Assert.Equal(Color.FromArgb(120, 30, 0).ToArgb(), editor.DarkRed.ToArgb());
            Assert.Equal(Color.FromArgb(0, 200, 0).ToArgb(), editor.LightGreen.ToArgb());
        }
    }
}
