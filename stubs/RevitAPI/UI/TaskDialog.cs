// Stand-in of the host program (Revit) API: the task dialog. It writes itself to the console and
// answers with Answer, which a test sets; no user is asked.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogIcon
    {
        TaskDialogIconNone = 0,
        TaskDialogIconWarning = 1,
        TaskDialogIconInformation = 3,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Close = 32,
    }

    public enum TaskDialogResult
    {
        None = 0,
        Cancel = 2,
        Yes = 6,
        No = 7,
        Close = 8,
    }

    public class TaskDialog
    {
        /// <summary>Stand-in only: the answer every dialog gives; the user closing it, unless a test sets another.</summary>
        public static TaskDialogResult Answer { get; set; } = TaskDialogResult.Close;

        /// <summary>Stand-in only: the dialogs shown so far, for tests to read.</summary>
        public static List<TaskDialog> Shown { get; } = new List<TaskDialog>();

        public TaskDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string FooterText { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Close;
        public TaskDialogResult DefaultButton { get; set; }

        public TaskDialogResult Show()
        {
            Shown.Add(this);
            Console.WriteLine("[TaskDialog] " + Title + ": " + MainInstruction);
            return Answer;
        }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = TaskDialogCommonButtons.Close }.Show();
        }
    }
}
