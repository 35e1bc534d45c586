/*
 * Models a named image entry whose ImageURL holds one or more ';'-separated file paths.
 * FetchImageContent loads the images that exist into Images. CacheImageObjects copies those files
 * into a folder, naming them after ObjectID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


namespace GroupContentClient
{
    public class GroupImageEntry
    {
        public string ObjectID = Guid.NewGuid().ToString();
        public string Name = "";
        public string ImageDesc = "";
        public string FieldListString = "";
        public string FieldDataString = "";
        public string ImageURL = ""; // file path

        public List<Image> Images = new List<Image>() ;
        public Image ImageObject = null;

        public GroupImageEntry() { }

        public GroupImageEntry(string _Name, string _ImageDesc, string _ImageURL, string _FieldListString, string _FieldDataString)
        {
            Name = _Name;
            ImageDesc = _ImageDesc;
            FieldListString = _FieldListString;
            FieldDataString = _FieldDataString;
            ImageURL = _ImageURL;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Rebuilds Images from scratch on each call, so calling it twice does not duplicate
        /// entries. It returns true once the loop completes.
        /// </summary>
        public bool FetchImageContent()
        {
            Images.Clear();
            string[] URLS;
            URLS = ImageURL.Split(';');
            foreach (string URL in URLS)
            {
                // Paths that do not exist, including empty pieces from a trailing ';', are skipped
                // silently, so Images can hold fewer entries than ImageURL lists.
                if (System.IO.File.Exists(URL))
                    Images.Add(System.Drawing.Image.FromFile(Path.GetFullPath(URL)));
            }
            return true;
        }

        /// <summary>
        /// Copies each ';'-separated path in ImageURL into LocalContentPath as
        /// "&lt;ObjectID&gt;.&lt;n&gt;".
        /// </summary>
        public void CacheImageObjects(string LocalContentPath)
        {
            // Any exception, such as File.Copy hitting an existing target file, ends the copying
            // quietly; files already copied stay in place.
            try
            {
                if (!Directory.Exists(LocalContentPath))
                    Directory.CreateDirectory(LocalContentPath);

                int i = 1; //starting image filename digit

                //save all the images in the image list, in order, to the local content path
                string[] URLS;
                URLS = ImageURL.Split(';');
                foreach (string URL in URLS)
                {
                    if (File.Exists(URL))
                    {
                        FileInfo FI = new FileInfo(URL);
                        File.Copy(URL, LocalContentPath + @"\" + this.ObjectID + "." + i);

                    }
                    // The counter advances even for missing paths, so suffixes follow position in
                    // ImageURL: "a;missing;c" yields ".1" and ".3".
                    i++;
                }

            }
            catch
            {
                return;
            }

            return;


        }
    }
}
