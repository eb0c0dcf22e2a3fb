/*
 * Behaves exactly like StackPanel; the subclass adds no members or behavior.
 */
using System.Windows.Controls;

namespace ELLERIA.MT.WpfFramework.Controls
{
	public class LayoutGroup : StackPanel
	{
		public LayoutGroup()
		{
		}
	}
}
