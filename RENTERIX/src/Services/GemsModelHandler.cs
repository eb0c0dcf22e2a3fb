using System.Windows.Threading;

using Autodesk.Revit.UI;

using RENTERIX.RVT;

namespace RENTERIX.Services
{
    /// <summary>
    /// The pane's way into Revit: the request handler, the external event that makes Revit run it,
    /// and the dispatcher of the UI thread. The last one made is the shared instance.
    /// </summary>
    public class GemsModelHandler
    {
        public static GemsModelHandler Instance { get; private set; }

        private readonly RvtRequestHandler _handler;

        private readonly ExternalEvent _exEvent;

        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Path of the external data file the user picked.
        /// </summary>
        public string ExtDataPath { get; set; }

        public GemsModelHandler(RvtRequestHandler handler, ExternalEvent exEvent, Dispatcher dispatcher)
        {
            _handler = handler;
            _exEvent = exEvent;
            _dispatcher = dispatcher;
            Instance = this;
        }
    }
}
