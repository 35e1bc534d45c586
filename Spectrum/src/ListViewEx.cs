using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Spectrum
{
    /// <summary>
    /// A ListView whose rows the user reorders by dragging them when AllowRowReorder is set.
    /// DragDropDone is raised once the dragged rows stand in their new place.
    /// </summary>
    public class ListViewEx : ListView
    {
        public delegate void DropComplete();
        public event DropComplete DragDropDone;

        public bool AllowRowReorder = false;

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (AllowRowReorder)
                DoDragDrop(this, DragDropEffects.Move);
        }

        private bool IsRowDrag(DragEventArgs e)
        {
            return AllowRowReorder && e.Data.GetData(typeof(ListViewEx)) == this;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (IsRowDrag(e))
                e.Effect = DragDropEffects.Move;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (IsRowDrag(e))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The selected rows go before the row they are dropped on when dragged upwards, after it
        /// when dragged downwards; a drop beside every row leaves the order as it was.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (!IsRowDrag(e) || SelectedItems.Count == 0)
                return;
            Point cp = PointToClient(new Point(e.X, e.Y));
            ListViewItem target = GetItemAt(cp.X, cp.Y);
            if (target == null || target.Selected)
                return;
            List<ListViewItem> moved = new List<ListViewItem>();
            foreach (ListViewItem item in SelectedItems)
                moved.Add(item);
            bool down = target.Index > moved[0].Index;
            foreach (ListViewItem item in moved)
                Items.Remove(item);
            int index = target.Index + (down ? 1 : 0);
            foreach (ListViewItem item in moved)
                Items.Insert(index++, item);
            if (DragDropDone != null)
                DragDropDone();
        }
    }
}
