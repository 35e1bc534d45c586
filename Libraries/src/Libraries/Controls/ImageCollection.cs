using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Libraries.Controls
{
    /// <summary>
    /// The images of an ImageLister, telling it when one is added or removed. With Compress set,
    /// images are stored re-encoded as JPEG to save memory.
    /// </summary>
    public class ImageCollection
    {
        public delegate void ContentChange(int index);
        public event ContentChange ImageAdded;
        public event ContentChange ImageRemoved;

        public bool Compress = false;

        private List<Image> images = new List<Image>();

        public int Count
        {
            get { return images.Count; }
        }

        public Image this[int index]
        {
            get { return images[index]; }
        }

        public int IndexOf(Image img)
        {
            return images.IndexOf(img);
        }

        public void Add(Image img)
        {
            if (Compress)
            {
                MemoryStream ms = new MemoryStream();
                img.Save(ms, ImageFormat.Jpeg);
                ms.Position = 0;
                img = Image.FromStream(ms);
            }
            images.Add(img);
            if (ImageAdded != null)
                ImageAdded(images.Count - 1);
        }

        public void Insert(int index, Image img)
        {
            images.Insert(index, img);
            if (ImageAdded != null)
                ImageAdded(index);
        }

        public void RemoveAt(int index)
        {
            images.RemoveAt(index);
            if (ImageRemoved != null)
                ImageRemoved(index);
        }

        public void Clear()
        {
            for (int i = images.Count - 1; i >= 0; i--)
                RemoveAt(i);
        }
    }
}
