// Stand-in of the host program (Revit) API: dockable panes. The host keeps each registered pane
// with what its provider set up; showing and hiding only change its state.
using System;

namespace Autodesk.Revit.UI
{
    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }

    public class DockablePaneId
    {
        public DockablePaneId(Guid value)
        {
            Guid = value;
        }

        public Guid Guid { get; }
    }

    public enum DockPosition
    {
        Tabbed = 61,
    }

    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; } = DockPosition.Tabbed;
    }

    public class DockablePaneProviderData
    {
        // The pane's content is a WPF element; it is kept as an object so that the class loads without WPF.
        private object _frameworkElement;

        public System.Windows.FrameworkElement FrameworkElement
        {
            get => (System.Windows.FrameworkElement)_frameworkElement;
            set => _frameworkElement = value;
        }

        public DockablePaneState InitialState { get; set; }

        /// <summary>Stand-in only: the pane's content, read without WPF.</summary>
        public object Content => _frameworkElement;
    }

    public class DockablePane
    {
        private readonly string _title;
        private bool _shown;

        internal DockablePane(DockablePaneId id, string title, DockablePaneProviderData data)
        {
            Id = id;
            _title = title;
            Data = data;
            _shown = true;
        }

        public DockablePaneId Id { get; }

        /// <summary>Stand-in only: what the provider set up when the pane was registered.</summary>
        public DockablePaneProviderData Data { get; }

        public string GetTitle() => _title;

        public bool IsShown() => _shown;

        public void Show() => _shown = true;

        public void Hide() => _shown = false;
    }
}
