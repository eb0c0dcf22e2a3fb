using Autodesk.Revit.UI;

namespace JALVORO.RVT
{
    /// <summary>
    /// The add-in's part in Revit's application: at start it registers the main dockable pane.
    /// </summary>
    public class RvtEvents
    {
        private readonly UIControlledApplication _application;

        public RvtEvents(UIControlledApplication application)
        {
            _application = application;
        }

        public void RegisterOnApplicationChange()
        {
            Events.DckPane.Register(_application, HostApp.HostView);
        }
    }
}
