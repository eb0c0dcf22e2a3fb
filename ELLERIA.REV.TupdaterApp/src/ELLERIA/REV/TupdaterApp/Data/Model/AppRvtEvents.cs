/*
 * Subscribes forwarding delegates to the database-level events on the wrapped
 * UIControlledApplication's ControlledApplication and to the UI-level events on the
 * UIControlledApplication itself. Each delegate passes sender and event args straight to a private
 * handler named after its event. The object is built around one application, then AttachEvents
 * registers every subscription in one call. Disposal follows the standard dispose pattern: a flag
 * stops repeat work, and the managed path disposes the held handle and then calls DetachEvents.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System;
using System.Runtime.InteropServices;

namespace ELLERIA.REV.TupdaterApp.Data.Model
{
    /// <summary>
    /// Implements IDisposable so an owner can end its work with a using block or an explicit
    /// Dispose call.
    /// </summary>
    public class AppRvtEvents : IDisposable
    {
        /// <summary>
        /// Set at the end of Dispose(bool); once true, later Dispose calls return at once, so
        /// repeated disposal does nothing.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Disposed only on the managed path of Dispose(bool); the null-conditional call skips it
        /// when no handle is set.
        /// </summary>
        private System.Runtime.InteropServices.SafeHandle _safeHandle;
        /// <summary>
        /// Set once by the constructor; AttachEvents dereferences it and its ControlledApplication,
        /// so a null application is not caught at construction but throws NullReferenceException
        /// when AttachEvents runs.
        /// </summary>
        private UIControlledApplication _rvtUiCtrlApp;
        public void Dispose()
        {
            // Passing true selects the managed-cleanup branch, which disposes the handle and calls
            // DetachEvents.
            Dispose(true);
            // Cleanup has already run, so the runtime is told not to run a finalizer for this
            // object, whether one is declared here or in a derived class.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected and virtual so a derived class can add its own cleanup and then call this base
        /// version; disposing is true from Dispose() and false when called from a finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return; //called multiple times

            // When disposing is false only the flag is set: managed objects are left alone because
            // during finalization they may already have been finalized.
            if (disposing)
            {
                _safeHandle?.Dispose();
                DetachEvents();
            }
            // The flag is set only after cleanup; if disposing the handle or DetachEvents throws,
            // it stays false and a later Dispose call runs the cleanup again.
            _disposed = true;
        }

        /// <summary>
        /// Only stores the application; no event is subscribed until AttachEvents is called.
        /// </summary>
        public AppRvtEvents(UIControlledApplication application)
        {
            this._rvtUiCtrlApp = application;
        }
        /// <summary>
        /// Each call adds a fresh set of anonymous delegates, since += on a C# event appends;
        /// calling it twice makes every handler run twice per event. Database events are taken from
        /// ControlledApplication, UI events from the UIControlledApplication itself.
        /// </summary>
        public void AttachEvents()
        {
            //ctrl-app
            //Autodesk.Revit.DB.Events
            this._rvtUiCtrlApp.ControlledApplication.ApplicationInitialized += delegate (object sender, ApplicationInitializedEventArgs e)
            {
                // Revit raises ApplicationInitialized once, when application startup completes, so
                // this subscription must be in place before then to see it.
                RvtCtrlApp_ApplicationInitialized(sender, e);
            };

            this._rvtUiCtrlApp.ControlledApplication.DocumentChanged += delegate (object sender, DocumentChangedEventArgs e)
            {
                // DocumentChanged carries the ids of elements added, modified and deleted by a
                // committed transaction, an undo or a redo.
                RvtCtrlApp_DocumentChanged(sender, e);
            };
            // Most subscriptions here come in pairs, an -ing event raised before the operation and
            // an -ed event raised after it; both halves of each pair are subscribed, so an
            // operation reaches two handlers.
            this._rvtUiCtrlApp.ControlledApplication.DocumentClosed += delegate (object sender, DocumentClosedEventArgs e)
            {
                RvtCtrlApp_DocumentClosed(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentClosing += delegate (object sender, DocumentClosingEventArgs e)
            {
                RvtCtrlApp_DocumentClosing(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentCreated += delegate (object sender, DocumentCreatedEventArgs e)
            {
                RvtCtrlApp_DocumentCreated(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentCreating += delegate (object sender, DocumentCreatingEventArgs e)
            {
                RvtCtrlApp_DocumentCreating(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentOpened += delegate (object sender, DocumentOpenedEventArgs e)
            {
                RvtCtrlApp_DocumentOpened(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentOpening += delegate (object sender, DocumentOpeningEventArgs e)
            {
                RvtCtrlApp_DocumentOpening(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentPrinted += delegate (object sender, DocumentPrintedEventArgs e)
            {
                RvtCtrlApp_DocumentPrinted(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentPrinting += delegate (object sender, DocumentPrintingEventArgs e)
            {
                RvtCtrlApp_DocumentPrinting(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentSaved += delegate (object sender, DocumentSavedEventArgs e)
            {
                RvtCtrlApp_DocumentSaved(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentSavedAs += delegate (object sender, DocumentSavedAsEventArgs e)
            {
                RvtCtrlApp_DocumentSavedAs(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentSaving += delegate (object sender, DocumentSavingEventArgs e)
            {
                RvtCtrlApp_DocumentSaving(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentSavingAs += delegate (object sender, DocumentSavingAsEventArgs e)
            {
                RvtCtrlApp_DocumentSavingAs(sender, e);
            };
            // The synchronize-with-central events apply to workshared documents only.
            this._rvtUiCtrlApp.ControlledApplication.DocumentSynchronizedWithCentral += delegate (object sender, DocumentSynchronizedWithCentralEventArgs e)
            {
                RvtCtrlApp_DocumentSynchronizedWithCentral(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.DocumentSynchronizingWithCentral += delegate (object sender, DocumentSynchronizingWithCentralEventArgs e)
            {
                RvtCtrlApp_DocumentSynchronizingWithCentral(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.ElementTypeDuplicated += delegate (object sender, ElementTypeDuplicatedEventArgs e)
            {
                RvtCtrlApp_ElementTypeDuplicated(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.ElementTypeDuplicating += delegate (object sender, ElementTypeDuplicatingEventArgs e)
            {
                RvtCtrlApp_ElementTypeDuplicating(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FailuresProcessing += delegate (object sender, FailuresProcessingEventArgs e)
            {
                // FailuresProcessing is raised while Revit processes the failures posted during a
                // transaction, before they are shown to the user.
                RvtCtrlApp_FailuresProcessing(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FamilyLoadedIntoDocument += delegate (object sender, FamilyLoadedIntoDocumentEventArgs e)
            {
                RvtCtrlApp_FamilyLoadedIntoDocument(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FamilyLoadingIntoDocument += delegate (object sender, FamilyLoadingIntoDocumentEventArgs e)
            {
                RvtCtrlApp_FamilyLoadingIntoDocument(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FileExported += delegate (object sender, FileExportedEventArgs e)
            {
                RvtCtrlApp_FileExported(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FileExporting += delegate (object sender, FileExportingEventArgs e)
            {
                RvtCtrlApp_FileExporting(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FileImported += delegate (object sender, FileImportedEventArgs e)
            {
                RvtCtrlApp_FileImported(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.FileImporting += delegate (object sender, FileImportingEventArgs e)
            {
                RvtCtrlApp_FileImporting(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.ProgressChanged += (sender, e) =>
            {
                // The only subscription written as a lambda with inferred parameter types; it
                // behaves like the explicit delegate forms around it.
                RvtCtrlApp_ProgressChanged(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.ViewPrinted += delegate (object sender, ViewPrintedEventArgs e)
            {
                RvtCtrlApp_ViewPrinted(sender, e);
            };
            this._rvtUiCtrlApp.ControlledApplication.ViewPrinting += delegate (object sender, ViewPrintingEventArgs e)
            {
                RvtCtrlApp_ViewPrinting(sender, e);
            };

            //ui-app
            //Autodesk.Revit.UI.Events
            this._rvtUiCtrlApp.ApplicationClosing += delegate (object sender, ApplicationClosingEventArgs e)
            {
                // From here on, subscriptions go to UI-level events declared on
                // UIControlledApplication, whose args come from Autodesk.Revit.UI.Events.
                RvtApp_ApplicationClosing(sender, e);
            };
            this._rvtUiCtrlApp.DialogBoxShowing += delegate (object sender, DialogBoxShowingEventArgs e)
            {
                // DialogBoxShowing is raised before Revit shows a dialog or message box, with args
                // describing that dialog.
                RvtApp_DialogBoxShowing(sender, e);
            };
            this._rvtUiCtrlApp.DisplayingOptionsDialog += delegate (object sender, DisplayingOptionsDialogEventArgs e)
            {
                RvtApp_DisplayingOptionsDialog(sender, e);
            };
            this._rvtUiCtrlApp.DockableFrameFocusChanged += delegate (object sender, DockableFrameFocusChangedEventArgs e)
            {
                RvtApp_DockableFrameFocusChanged(sender, e);
            };
            this._rvtUiCtrlApp.DockableFrameVisibilityChanged += delegate (object sender, DockableFrameVisibilityChangedEventArgs e)
            {
                RvtApp_DockableFrameVisibilityChanged(sender, e);
            };
            this._rvtUiCtrlApp.Idling += delegate (object sender, IdlingEventArgs e)
            {
                // Idling is raised repeatedly while Revit is idle, so whatever its handler does
                // runs many times per session.
                RvtApp_Idling(sender, e);
            };
            this._rvtUiCtrlApp.ViewActivated += delegate (object sender, ViewActivatedEventArgs e)
            {
                RvtApp_ViewActivated(sender, e);
            };
            this._rvtUiCtrlApp.ViewActivating += delegate (object sender, ViewActivatingEventArgs e)
            {
                RvtApp_ViewActivating(sender, e);
            };
        }
        /// <summary>
        /// Public so an owner can call it on its own; Dispose(true) also calls it after disposing
        /// the handle, so a direct call followed by Dispose runs it twice.
        /// </summary>
        public void DetachEvents()
        {
        }

        /// <summary>
        /// The handler methods are private and reached only through the delegates added in
        /// AttachEvents, each receiving the same sender and args that Revit passed to the event.
        /// </summary>
        void RvtCtrlApp_ViewPrinting(object sender, Autodesk.Revit.DB.Events.ViewPrintingEventArgs e)
        {
        }
        void RvtCtrlApp_ViewPrinted(object sender, Autodesk.Revit.DB.Events.ViewPrintedEventArgs e)
        {
        }
        /// <summary>
        /// Takes ProgressChangedEventArgs from Autodesk.Revit.DB.Events, the type the lambda in
        /// AttachEvents infers from the event.
        /// </summary>
        void RvtCtrlApp_ProgressChanged(object sender, Autodesk.Revit.DB.Events.ProgressChangedEventArgs e)
        {
        }
        void RvtCtrlApp_FileImporting(object sender, Autodesk.Revit.DB.Events.FileImportingEventArgs e)
        {
        }
        void RvtCtrlApp_FileImported(object sender, Autodesk.Revit.DB.Events.FileImportedEventArgs e)
        {
        }
        void RvtCtrlApp_FileExporting(object sender, Autodesk.Revit.DB.Events.FileExportingEventArgs e)
        {
        }
        void RvtCtrlApp_FileExported(object sender, Autodesk.Revit.DB.Events.FileExportedEventArgs e)
        {
        }
        void RvtCtrlApp_FamilyLoadingIntoDocument(object sender, Autodesk.Revit.DB.Events.FamilyLoadingIntoDocumentEventArgs e)
        {
        }
        void RvtCtrlApp_FamilyLoadedIntoDocument(object sender, Autodesk.Revit.DB.Events.FamilyLoadedIntoDocumentEventArgs e)
        {
        }
        void RvtCtrlApp_FailuresProcessing(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {
        }
        void RvtCtrlApp_ElementTypeDuplicating(object sender, Autodesk.Revit.DB.Events.ElementTypeDuplicatingEventArgs e)
        {
        }
        void RvtCtrlApp_ElementTypeDuplicated(object sender, Autodesk.Revit.DB.Events.ElementTypeDuplicatedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSynchronizingWithCentral(object sender, Autodesk.Revit.DB.Events.DocumentSynchronizingWithCentralEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSynchronizedWithCentral(object sender, Autodesk.Revit.DB.Events.DocumentSynchronizedWithCentralEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSavingAs(object sender, Autodesk.Revit.DB.Events.DocumentSavingAsEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSaving(object sender, Autodesk.Revit.DB.Events.DocumentSavingEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSavedAs(object sender, Autodesk.Revit.DB.Events.DocumentSavedAsEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentSaved(object sender, Autodesk.Revit.DB.Events.DocumentSavedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentPrinting(object sender, Autodesk.Revit.DB.Events.DocumentPrintingEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentPrinted(object sender, Autodesk.Revit.DB.Events.DocumentPrintedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentOpening(object sender, Autodesk.Revit.DB.Events.DocumentOpeningEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentOpened(object sender, Autodesk.Revit.DB.Events.DocumentOpenedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentCreating(object sender, Autodesk.Revit.DB.Events.DocumentCreatingEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentCreated(object sender, Autodesk.Revit.DB.Events.DocumentCreatedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentClosed(object sender, Autodesk.Revit.DB.Events.DocumentClosedEventArgs e)
        {
        }
        void RvtCtrlApp_DocumentChanged(object sender, Autodesk.Revit.DB.Events.DocumentChangedEventArgs e)
        {
        }
        void RvtCtrlApp_ApplicationInitialized(object sender, Autodesk.Revit.DB.Events.ApplicationInitializedEventArgs e)
        {
        }
        /// <summary>
        /// RvtApp_ handlers take args from Autodesk.Revit.UI.Events and serve the
        /// UIControlledApplication events; the RvtCtrlApp_ handlers above take args from
        /// Autodesk.Revit.DB.Events.
        /// </summary>
        void RvtApp_ViewActivating(object sender, Autodesk.Revit.UI.Events.ViewActivatingEventArgs e)
        {
        }
        void RvtApp_ViewActivated(object sender, Autodesk.Revit.UI.Events.ViewActivatedEventArgs e)
        {
        }
        void RvtApp_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
        }
        void RvtApp_DockableFrameVisibilityChanged(object sender, Autodesk.Revit.UI.Events.DockableFrameVisibilityChangedEventArgs e)
        {
        }
        void RvtApp_DockableFrameFocusChanged(object sender, Autodesk.Revit.UI.Events.DockableFrameFocusChangedEventArgs e)
        {
        }
        void RvtApp_DisplayingOptionsDialog(object sender, Autodesk.Revit.UI.Events.DisplayingOptionsDialogEventArgs e)
        {
        }
        void RvtApp_ApplicationClosing(object sender, Autodesk.Revit.UI.Events.ApplicationClosingEventArgs e)
        {
        }
        /// <summary>
        /// The parameter is named args rather than e; the forwarding delegate passes arguments by
        /// position, so the name has no effect.
        /// </summary>
        void RvtApp_DialogBoxShowing(object sender, Autodesk.Revit.UI.Events.DialogBoxShowingEventArgs args)
        {
        }
    }
}
