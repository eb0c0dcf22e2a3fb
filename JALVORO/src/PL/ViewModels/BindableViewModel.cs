/*
 * Abstract view-model base that passes an optional Dispatcher on to BindableBase unchanged.
 */
using System.Windows.Threading;

namespace JALVORO.PL.ViewModels
{
    public abstract class BindableViewModel: BindableBase
    {
        public BindableViewModel() { }
        public BindableViewModel(Dispatcher dispatcher):base(dispatcher) { }
    }
}
