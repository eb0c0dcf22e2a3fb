/*
 * Base for view models that raise PropertyChanged through a dispatcher. The dispatcher comes from
 * the constructor and can be swapped through CoreDispatcher. Notify and OnPropertyChanged queue
 * the event with BeginInvoke. NotifyAsync raises it inline when already on the dispatcher's thread
 * and awaits InvokeAsync otherwise. With a null dispatcher, both raise the event on the calling
 * thread. Disposal follows the usual Dispose and Dispose(bool) pattern.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SI = System.Runtime.InteropServices;

namespace ELLERIA.MT.WpfFramework.ViewModels
{
    /// <summary>
    /// ViewModelBase绑定处理
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Ctor

        /// <summary>
        /// UI线程Dispatcher
        /// </summary>
        Dispatcher _CoreDispatcher = null;

        /// <summary>
        /// <para>构造函数</para>
        /// </summary>
        public ViewModelBase()
        {
            // Falls back to the constructing thread's dispatcher, which is created if needed, when
            // no WPF Application exists.
            this.CoreDispatcher = (Application.Current != null && Application.Current.Dispatcher != null) ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// <para>构造函数</para>
        /// </summary>
        /// <param name="dispatcher">Dispatcher绑定线程</param>
        public ViewModelBase(Dispatcher dispatcher)
        {
            // Null is accepted. Notifications then run synchronously on whichever thread calls
            // Notify or NotifyAsync.
            this.CoreDispatcher = dispatcher;
        }

        /// <summary>
        /// Notify and UIThreadAction read this on every call, so setting it redirects later
        /// notifications but not ones already queued.
        /// </summary>
        public Dispatcher CoreDispatcher { set => _CoreDispatcher = value; get => _CoreDispatcher; }

        #endregion

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// 属性修改回调
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// <para>当对象中的属性发生改变时，通知</para>
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            Notify(propertyName);
        }

        /// <summary>
        /// <para>通知对应属性已更新</para>
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void Notify([CallerMemberName] string propertyName = "")
        {
            // The event is checked here and read again inside the queued lambda. Subscribers
            // present when the lambda runs are the ones called, and the ?. covers all of them
            // being removed in between.
            if (this.PropertyChanged != null)
            {
                var dispatch = CoreDispatcher;
                if (dispatch != null)
                {
                    dispatch.BeginInvoke((Action)(() =>
                    {
                        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));//DataContext很可能不是这个窗体的，所以不好处理
                    }));
                }
                else
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// <para>通知对应属性已更新</para>
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual async void NotifyAsync([CallerMemberName] string propertyName = "")
        {
            // Async void means callers cannot await this, and handler exceptions are not returned
            // to them. On the dispatcher thread, handlers run before the method returns. From
            // another thread, it returns at the await while the raise is still queued.
            await UIThreadAction(() =>
               {
                   if (this.PropertyChanged != null)
                   {
                       this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));//DataContext很可能不是这个窗体的，所以不好处理
                   }

               });
        }

        /// <summary>
        /// UI线程操作
        /// </summary>
        /// <param name="act"></param>

        async Task UIThreadAction(Action act)
        {
            if (CoreDispatcher != null)
            {
                if (CoreDispatcher.CheckAccess())
                {
                    act?.Invoke(); 
                }
                else
                {
                    var awaiter = CoreDispatcher.InvokeAsync(() => { act?.Invoke(); });
                    await awaiter.Task;
                }
            }
            else
            {
                act?.Invoke();
                // With no dispatcher, act has already run inline, and the empty thread-pool task
                // only makes the method await before completing.
                await Task.Factory.StartNew(() => { });
            }

        }
        #endregion

        #region IDisposable


        private bool disposed = false;
        private SI.SafeHandle handle = null;

        /// <summary>
        /// 销毁操作（只处理依赖项）
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs
            // to be run for this object.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls after the first one that sets disposed do nothing.
            if (disposed)
                return;

            if (handle != null)
                handle.Dispose();

            // Note disposing has been done.
            disposed = true;

        }
        #endregion
    }
}
