/*
 * A WPF user control with no logic of its own; its XAML markup defines its content.
 */
using System.Windows.Controls;

namespace ELLERIA.MT.WpfFramework.Controls
{
	public partial class DialogOkCancel : UserControl
	{
		public DialogOkCancel()
		{
			// Builds the content from the XAML, so it must run before any named element is used.
			InitializeComponent();
		}
	}
}
