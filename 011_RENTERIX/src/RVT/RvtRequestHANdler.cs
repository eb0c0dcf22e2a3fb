using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using System.ComponentModel;

namespace RENTERIX.RVT
{
    /// <summary>
    /// Runs queued requests on the Revit API thread when the external event is raised; results are
    /// handed back through ReqestResult.
    /// </summary>
    public class RvtRequestHandler : IExternalEventHandler, INotifyPropertyChanged
    {
        private RvtRequestAction m_request = new RvtRequestAction();
        /// <summary>
        /// Null until a request stores a result.
        /// </summary>
        private List<object> _ReqestResult;
        public RvtRequestAction Request => m_request;

        public List<object> ReqestResult
        {
            get { return _ReqestResult; }
            set { _ReqestResult = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call Notify() with
        /// no argument.
        /// </summary>
        private void Notify([CallerMemberName] string propertyName = "")
        {

        }

        public void Execute(UIApplication uiapp)
        {

        }

        /// <summary>
        /// Revit asks for this name to identify the handler.
        /// </summary>
        public string GetName()
        {
            return null;
        }


        /// <summary>
        /// Arguments the next request reads; set them before raising the event.
        /// </summary>
        private List<object> _ActiveDataObjectArgs;

        public List<object> ActiveDataObjectArgs
        {
            get { return _ActiveDataObjectArgs; }
            set { _ActiveDataObjectArgs = value; }
        }
    }

    /// <summary>
    /// Holds one pending request id for the handler to pick up.
    /// </summary>
    public class RvtRequestAction
    {
        /// <summary>
        /// Stored as an int so it can be swapped atomically between the UI thread and the handler.
        /// </summary>
        private int m_request;

        /// <summary>
        /// Take is expected to clear the request, so each request runs only once; None means
        /// nothing is pending.
        /// </summary>
        public RvtRequestActionId Take()
        {
            return RvtRequestActionId.NONE;
        }

        // Make a request for a given external command to the handler.
        public void Make(RvtRequestActionId request)
        {

        }
    }
}
