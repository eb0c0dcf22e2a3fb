/*
 * Abstract model-level base over BindableBase that only forwards its optional Dispatcher to the
 * base constructor.
 */
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace JALVORO.PL.ViewModels
{
    /// <summary>
    /// Model base VM
    /// </summary> 
    public abstract class BindableModel : BindableBase
    {
        public BindableModel() { }
        public BindableModel(Dispatcher dispatcher) : base(dispatcher) { }
    }
}
