// Stand-in of the host program (Revit) API: the user interface's events.
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ApplicationClosingEventArgs : EventArgs
    {
    }

    public class DialogBoxShowingEventArgs : EventArgs
    {
    }

    public class DisplayingOptionsDialogEventArgs : EventArgs
    {
    }

    public class DockableFrameFocusChangedEventArgs : EventArgs
    {
    }

    public class DockableFrameVisibilityChangedEventArgs : EventArgs
    {
    }

    public class IdlingEventArgs : EventArgs
    {
    }

    public class ViewActivatedEventArgs : EventArgs
    {
        public Document Document { get; set; }
    }

    public class ViewActivatingEventArgs : EventArgs
    {
        public Document Document { get; set; }
    }
}
