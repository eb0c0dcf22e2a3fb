// Stand-in of the host program (Revit) API: the application's document events.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs
    {
    }

    public class ApplicationInitializedEventArgs : RevitAPIEventArgs
    {
    }

    /// <summary>
    /// The document is a settable property here and no added, modified or deleted ids are given,
    /// unlike Revit, whose args offer GetDocument() and those id lists.
    /// </summary>
    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentClosedEventArgs : RevitAPIEventArgs
    {
    }

    public class DocumentClosingEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentCreatedEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentCreatingEventArgs : RevitAPIEventArgs
    {
    }

    public class DocumentOpenedEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentOpeningEventArgs : RevitAPIEventArgs
    {
    }

    public class DocumentPrintedEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentPrintingEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSavedEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSavedAsEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSavingEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSavingAsEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSynchronizedWithCentralEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class DocumentSynchronizingWithCentralEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; set; }
    }

    public class ElementTypeDuplicatedEventArgs : RevitAPIEventArgs
    {
    }

    public class ElementTypeDuplicatingEventArgs : RevitAPIEventArgs
    {
    }

    public class FailuresProcessingEventArgs : RevitAPIEventArgs
    {
    }

    public class FamilyLoadedIntoDocumentEventArgs : RevitAPIEventArgs
    {
    }

    public class FamilyLoadingIntoDocumentEventArgs : RevitAPIEventArgs
    {
    }

    public class FileExportedEventArgs : RevitAPIEventArgs
    {
    }

    public class FileExportingEventArgs : RevitAPIEventArgs
    {
    }

    public class FileImportedEventArgs : RevitAPIEventArgs
    {
    }

    public class FileImportingEventArgs : RevitAPIEventArgs
    {
    }

    public class ProgressChangedEventArgs : RevitAPIEventArgs
    {
    }

    public class ViewPrintedEventArgs : RevitAPIEventArgs
    {
    }

    public class ViewPrintingEventArgs : RevitAPIEventArgs
    {
    }
}
