// Stand-in of the WPF control helper library (CTMHeper) that is not in the repo: it finds a tool
// button of a view by the text the button shows.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace CTMHeper
{
    public static class ControlsUIElementPicker
    {
        /// <summary>
        /// The first button in the logical tree under root whose content or tool tip is the text,
        /// or null. The language names the one the text is written in; the text is compared as given.
        /// </summary>
        public static ButtonBase ToolButton(DependencyObject root, string text, string language)
        {
            if (root is ButtonBase button && (Equals(button.Content, text) || Equals(button.ToolTip, text)))
            {
                return button;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                if (child is DependencyObject element && ToolButton(element, text, language) is ButtonBase found)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
