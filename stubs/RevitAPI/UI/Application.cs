// Stand-in of the host program (Revit) API: the add-in entry points, the application and documents
// as the user interface sees them, and the command data the host hands to a command.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1,
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>Stand-in: what the host hands to an add-in at start. It records the ribbon and the panes the add-in makes.</summary>
    public class UIControlledApplication
    {
        internal readonly List<RibbonTab> Tabs = new List<RibbonTab>();
        internal readonly Dictionary<Guid, DockablePane> Panes = new Dictionary<Guid, DockablePane>();

        public UIControlledApplication(IntPtr mainWindowHandle = default)
        {
            MainWindowHandle = mainWindowHandle;
            Tabs.Add(new RibbonTab(AddInsTabName));
        }

        /// <summary>Stand-in only: the name of the tab that takes panels made without a tab name.</summary>
        public const string AddInsTabName = "Add-Ins";

        public ControlledApplication ControlledApplication { get; } = new ControlledApplication();
        public IntPtr MainWindowHandle { get; }

        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing;
        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;
        public event EventHandler<DisplayingOptionsDialogEventArgs> DisplayingOptionsDialog;
        public event EventHandler<DockableFrameFocusChangedEventArgs> DockableFrameFocusChanged;
        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged;
        public event EventHandler<IdlingEventArgs> Idling;
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;
        public event EventHandler<ViewActivatingEventArgs> ViewActivating;

        public void CreateRibbonTab(string tabName)
        {
            if (Tabs.Any(t => t.Name == tabName))
                throw new Exceptions.ArgumentException("A tab with the name " + tabName + " already exists.");
            Tabs.Add(new RibbonTab(tabName));
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            RibbonTab tab = Tabs.FirstOrDefault(t => t.Name == tabName) ?? throw new Exceptions.ArgumentException("No tab named " + tabName + ".");
            if (tab.Panels.Any(p => p.Name == panelName))
                throw new Exceptions.ArgumentException("A panel with the name " + panelName + " already exists.");
            RibbonPanel panel = new RibbonPanel(panelName);
            tab.Panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            RibbonTab tab = Tabs.FirstOrDefault(t => t.Name == tabName) ?? throw new Exceptions.ArgumentException("No tab named " + tabName + ".");
            return tab.Panels.ToList();
        }

        /// <summary>Stand-in only: the names of the tabs, the add-ins' tab first.</summary>
        public IList<string> GetRibbonTabNames() => Tabs.Select(t => t.Name).ToList();

        /// <summary>Registers the pane; as the host does, asks the provider at once how to set it up.</summary>
        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (Panes.ContainsKey(id.Guid))
                throw new Exceptions.InvalidOperationException("A pane with this id is already registered.");
            DockablePaneProviderData data = new DockablePaneProviderData();
            provider.SetupDockablePane(data);
            Panes[id.Guid] = new DockablePane(id, title, data);
        }

        public DockablePane GetDockablePane(DockablePaneId id)
        {
            return Panes.TryGetValue(id.Guid, out DockablePane pane) ? pane : throw new Exceptions.InvalidOperationException("The pane is not registered.");
        }

        /// <summary>Stand-in only: the panes registered so far.</summary>
        public IList<DockablePane> GetRegisteredPanes() => Panes.Values.ToList();
    }

    /// <summary>Stand-in: the running application with its active document. It shares the panes of the start application.</summary>
    public class UIApplication
    {
        private readonly UIControlledApplication _controlled;

        public UIApplication(UIControlledApplication controlled, UIDocument activeUIDocument = null)
        {
            _controlled = controlled ?? new UIControlledApplication();
            ActiveUIDocument = activeUIDocument;
        }

        public UIDocument ActiveUIDocument { get; set; }
        public IntPtr MainWindowHandle => _controlled.MainWindowHandle;
        public ControlledApplication Application => _controlled.ControlledApplication;

        public DockablePane GetDockablePane(DockablePaneId id) => _controlled.GetDockablePane(id);
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView
        {
            get => Document.ActiveView;
            set => Document.ActiveView = value;
        }

        public IList<UIView> GetOpenUIViews()
        {
            return Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView.Id) };
        }
    }

    public class UIView
    {
        public UIView(ElementId viewId)
        {
            ViewId = viewId;
        }

        public ElementId ViewId { get; }

        public Rectangle GetWindowRectangle() => new Rectangle();
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private readonly Document _document;
        private List<ElementId> _ids = new List<ElementId>();

        public Selection(Document document = null)
        {
            _document = document;
        }

        /// <summary>
        /// The user picks one element that the filter allows. Stand-in: the pick is the first
        /// element of the current selection that the filter allows; with none the user is taken to
        /// have cancelled (Esc), as the host reports it.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            Element picked = _ids.Select(_document.GetElement).FirstOrDefault(e => e != null && selectionFilter.AllowElement(e));
            return picked != null ? new Reference(picked) : throw new Exceptions.OperationCanceledException("The pick was cancelled.");
        }

        public ICollection<ElementId> GetElementIds() => _ids.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            _ids = elementIds.ToList();
        }
    }
}

namespace Autodesk.Revit.DB
{
    public class ElementSet
    {
    }

    public class Rectangle
    {
    }
}
