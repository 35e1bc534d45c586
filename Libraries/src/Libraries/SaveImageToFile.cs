/*
 * Saves an image to a path after passing the name through StaticMethods.RemoveIllegalCharacters,
 * silently discarding any exception the save throws.
 */
using System.Drawing;

namespace Libraries
{
    public static class SaveImageToFile
    {
        public static void Save(Image source, string FileName)
        {
            try
            {
                source.Save(StaticMethods.RemoveIllegalCharacters(FileName));
            }
            catch
            {
            }
        }
    }
}
