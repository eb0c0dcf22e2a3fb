// Stand-in of the host program (Revit) API: a command's availability check, which the host asks
// before it enables the command's ribbon button, with the categories of the current selection.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }
}

namespace Autodesk.Revit.DB
{
    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> _items = new List<Category>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Category category)
        {
            if (_items.Contains(category))
                return false;
            _items.Add(category);
            return true;
        }
        public IEnumerator<Category> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
