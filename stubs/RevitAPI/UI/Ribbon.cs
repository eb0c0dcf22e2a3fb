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
        public string Title { get => Name; set => Name = value; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(i => i.Name == itemData.Name))
                throw new Exceptions.ArgumentException("An item with the name " + itemData.Name + " already exists in the panel.");
            RibbonItem item = itemData.Create();
            _items.Add(item);
            return item;
        }

        public void AddSeparator()
        {
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }

        internal abstract RibbonItem Create();
    }

    public class ButtonData : RibbonItemData
    {
        // Images are WPF types; they are kept as objects so that the class loads without WPF.
        internal object _image;
        internal object _largeImage;

        protected ButtonData(string name, string text) : base(name) { Text = text; }

        public System.Windows.Media.ImageSource Image { get => (System.Windows.Media.ImageSource)_image; set => _image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)_largeImage; set => _largeImage = value; }

        internal override RibbonItem Create() => new RibbonButton(this);
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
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
            ToolTip = data.ToolTip;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class RibbonButton : RibbonItem
    {
        private object _image;
        private object _largeImage;

        internal RibbonButton(ButtonData data) : base(data)
        {
            _image = data._image;
            _largeImage = data._largeImage;
        }

        public System.Windows.Media.ImageSource Image { get => (System.Windows.Media.ImageSource)_image; set => _image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)_largeImage; set => _largeImage = value; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
    }
}
