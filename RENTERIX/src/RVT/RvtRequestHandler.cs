/*
 * Lets a modeless UI run document work on Revit's API thread. A caller stores positional arguments
 * in ActiveDataObjectArgs, and when Revit calls Execute, the handler takes an action id from
 * Request and passes itself to the matching RvtReqestCmds method. Those methods read the same
 * arguments, and the two selection queries set RequestResult, whose change is announced through
 * PropertyChanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using System.ComponentModel;

namespace RENTERIX.RVT
{
    /// <summary>
    /// Runs queued requests on the Revit API thread when the external event is raised; results are
    /// handed back through RequestResult.
    /// </summary>
    public class RvtRequestHandler : IExternalEventHandler, INotifyPropertyChanged
    {
        private JALVORO.RVT.RvtRequestAction m_request = new JALVORO.RVT.RvtRequestAction();
        private List<object> _RequestResult;
        public JALVORO.RVT.RvtRequestAction Request => m_request;

        public List<object> RequestResult
        {
            get { return _RequestResult; }
            // Every assignment notifies, even when the same list is assigned again, with the
            // property name RequestResult supplied by CallerMemberName.
            set { _RequestResult = value; Notify(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Notify([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs the RvtReqestCmds method of the queued request; an id without one does nothing.
        /// </summary>
        public void Execute(UIApplication uiapp)
        {
            // The pane's element picker works in the application Revit hands the handler.
            JALVORO.UIClasses.SelectRevitItems.UIApp = uiapp;
            RvtReqestCmds cmds = RvtReqestCmds.Instance;
            switch (Request.Take())
            {
                case RvtRequestActionId.TEST:
                    cmds.TestCmd(uiapp, this);
                    break;
                case RvtRequestActionId.EXPORT_RVT_DOC_ELEMENTS:
                    cmds.ExportProjElementsCmd(uiapp, this);
                    break;
                case RvtRequestActionId.EXPORT_SELECTED_ELEMENTS:
                    cmds.ExportSelectedElements(uiapp, this);
                    break;
                case RvtRequestActionId.GET_ACTIVE_RVT_DOC_SELECTION:
                    cmds.GetActiveRvtDocSelection(uiapp, this);
                    break;
                case RvtRequestActionId.ADD_CATALOG_DATA:
                    cmds.UpdateCatalogData(uiapp, this);
                    break;
                case RvtRequestActionId.ADD_CATALOG_DATA_BY_ID:
                    cmds.UpdateCatalogDataById(uiapp, this);
                    break;
                // Both ids run UnlinkCatData, which removes one item id from one element's data.
                case RvtRequestActionId.DELETE_CATALOG_DATA:
                case RvtRequestActionId.UNLINK_CAT_DATA:
                    cmds.UnlinkCatData(uiapp, this);
                    break;
                case RvtRequestActionId.GET_RVT_SELECTED_ITEMS_PROPS:
                    cmds.GetRvtSelectedItemsProps(uiapp, this);
                    break;
                case RvtRequestActionId.UPDATE_CAT_DATA:
                    cmds.UpdateRvtMapDataStore(uiapp, this);
                    break;
                case RvtRequestActionId.IMPORT_CAT_DATA:
                    cmds.ImportCatData(uiapp, this);
                    break;
                case RvtRequestActionId.REMOVE_CAT_DATA:
                    cmds.RemoveCatData(uiapp, this);
                    break;
                case RvtRequestActionId.COPY_ELEMENTS:
                    cmds.CopyElements(uiapp, this);
                    break;
            }
        }

        /// <summary>
        /// Returns the class name as the handler's name, as IExternalEventHandler requires.
        /// </summary>
        public string GetName()
        {
            return nameof(RvtRequestHandler);
        }


        private List<object> _ActiveDataObjectArgs;

        /// <summary>
        /// Not cleared after Execute, so a later request sees these arguments unless the caller
        /// replaces them. The positions differ per action, as the RvtReqestCmds summaries list.
        /// </summary>
        public List<object> ActiveDataObjectArgs
        {
            get { return _ActiveDataObjectArgs; }
            set { _ActiveDataObjectArgs = value; }
        }
    }

    /// <summary>
    /// Here Take answers NONE and Make keeps nothing. The handler's Request is typed as
    /// JALVORO.RVT.RvtRequestAction, so Execute reads that type, not this one.
    /// </summary>
    public class RvtRequestAction
    {
        private int m_request;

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
