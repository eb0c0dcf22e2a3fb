// Stand-in of the host program (Revit) API: ribbon tabs, panels and buttons, recorded in memory.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    internal class RibbonTab
    {
        internal RibbonTab(string name) { Name = name; }
        internal string Name { get; }
        internal List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; }

        public string Name { get; set; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(i => i.Name == itemData.Name))
                throw new Exceptions.ArgumentException("An item with the name " + itemData.Name + " already exists in the panel.");
            // The item is only recorded in the list, unlike Revit, which also shows it in the
            // panel.
            RibbonItem item = itemData.Create();
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }

        public string Name { get; }
        public string Text { get; set; }

        internal abstract RibbonItem Create();
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }

        internal override RibbonItem Create() => new PushButton(this);
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
        }

        public string Name { get; }
        public string ItemText { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            ClassName = data.ClassName;
        }

        public string ClassName { get; }
    }
}
