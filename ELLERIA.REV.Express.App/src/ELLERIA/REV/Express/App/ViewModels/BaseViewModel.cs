/*
 * Base for view models that raise property-change notifications, either directly on the calling
 * thread or queued onto a stored WPF Dispatcher. The dispatcher is fixed at construction and is
 * used only by NotifyAsync, through UIThreadAction. Dispose follows the usual dispose pattern,
 * with a flag that makes repeated calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace ELLERIA.REV.Express.App.ViewModels
{
    public abstract class BaseViewModel : INotifyPropertyChanged, IDisposable
    {
        private Dispatcher _CoreDispatcher;
        private PropertyChangedEventHandler _propertyChanged;
        private bool disposed;
        private SafeHandle handle;
        public Dispatcher CoreDispatcher
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _CoreDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _CoreDispatcher = value;
            }
        }
[MethodImpl(MethodImplOptions.NoInlining)]
public BaseViewModel()
        {
            // Dispatcher.CurrentDispatcher belongs to the constructing thread, so construct on the
            // UI thread if NotifyAsync should raise events there.
            CoreDispatcher = Dispatcher.CurrentDispatcher;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public BaseViewModel(Dispatcher dispatcher)
        {
            CoreDispatcher = dispatcher;
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when no handler is subscribed.
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
protected virtual void Notify([CallerMemberName] string propertyName = "")
        {
            OnPropertyChanged(propertyName);
        }
[MethodImpl(MethodImplOptions.NoInlining)]
protected virtual async void NotifyAsync([CallerMemberName] string propertyName = "")
        {
            await UIThreadAction(delegate
            {
                OnPropertyChanged(propertyName);
            });
        }
[MethodImpl(MethodImplOptions.NoInlining)]
private async Task UIThreadAction(System.Action act)
        {
            // InvokeAsync queues the action on the dispatcher's thread, and the await finishes
            // once it has run there.
            await CoreDispatcher.InvokeAsync(() => act());
        }
[MethodImpl(MethodImplOptions.NoInlining)]
public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
[MethodImpl(MethodImplOptions.NoInlining)]
protected virtual void Dispose(bool disposing)
        {
            // The flag turns every call after the first into a no-op.
            if (!disposed)
            {
                // When disposing is false, nothing is released and only the flag is set.
                if (disposing)
                {
                    handle?.Dispose();
                }
                disposed = true;
            }
        }
    }
}
