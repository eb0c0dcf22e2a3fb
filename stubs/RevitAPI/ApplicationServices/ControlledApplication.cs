// Stand-in of the host program (Revit) API: the application object that add-ins see at start, with its events.
using System;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        /// <summary>
        /// Nothing in this stub raises these events, unlike Revit, which raises each one when the
        /// matching action happens.
        /// </summary>
        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentCreatingEventArgs> DocumentCreating;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentOpeningEventArgs> DocumentOpening;
        public event EventHandler<DocumentPrintedEventArgs> DocumentPrinted;
        public event EventHandler<DocumentPrintingEventArgs> DocumentPrinting;
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved;
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs;
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs;
        public event EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral;
        public event EventHandler<DocumentSynchronizingWithCentralEventArgs> DocumentSynchronizingWithCentral;
        public event EventHandler<ElementTypeDuplicatedEventArgs> ElementTypeDuplicated;
        public event EventHandler<ElementTypeDuplicatingEventArgs> ElementTypeDuplicating;
        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;
        public event EventHandler<FamilyLoadedIntoDocumentEventArgs> FamilyLoadedIntoDocument;
        public event EventHandler<FamilyLoadingIntoDocumentEventArgs> FamilyLoadingIntoDocument;
        public event EventHandler<FileExportedEventArgs> FileExported;
        public event EventHandler<FileExportingEventArgs> FileExporting;
        public event EventHandler<FileImportedEventArgs> FileImported;
        public event EventHandler<FileImportingEventArgs> FileImporting;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<ViewPrintedEventArgs> ViewPrinted;
        public event EventHandler<ViewPrintingEventArgs> ViewPrinting;
    }
}
