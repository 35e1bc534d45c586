// Stands in for the content server: serves the files of the content folder over HTTP (the group
// list and each group's content, icons and images) under /content/.
using System;
using System.IO;

namespace StandIns
{
    public class ContentFiles
    {
        private string folder;

        public ContentFiles(string contentFolder)
        {
            folder = Path.GetFullPath(contentFolder);
        }

        // path is the URL path without its leading slash; null when there is no such file.
        public byte[] Get(string path, out string type)
        {
            type = "application/octet-stream";
            if (!path.StartsWith("content/"))
                return null;
            string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path.Substring(8))));
            if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                return null;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": type = "text/xml"; break;
                case ".png": type = "image/png"; break;
                case ".jpg": type = "image/jpeg"; break;
                case ".ico": type = "image/x-icon"; break;
            }
            return File.ReadAllBytes(file);
        }
    }
}
