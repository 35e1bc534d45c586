/*
 * Groups a product name with its feature entries and group image entries. Both lists start empty,
 * and ToString returns the name, like the entry types.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GroupContentClient
{
    public class Product
    {
        public string Name = "";
        public List<FeatureEntry> FeatureEntries = new List<FeatureEntry>();
        public List<GroupImageEntry> GroupImageEntries = new List<GroupImageEntry>();

        public Product(string _Name)
        {
            Name = _Name;
        }

        public Product() { }

        public override string ToString()
        {
            return Name;
        }
    }
}
