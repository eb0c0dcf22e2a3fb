/*
 * Base for bindable model objects. At construction it captures a dispatcher, the application's or
 * else the constructing thread's. Notify validates the property name when the Debug symbol is
 * compiled in, then posts PropertyChanged to that dispatcher instead of raising it inline.
 * Subscribers go into a private delegate field through explicit event accessors, and Notify
 * snapshots that field. A disposal section follows the usual Dispose and Dispose(bool) pattern.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SI = System.Runtime.InteropServices;

namespace ELLERIA.MT.WpfFramework.Models
{
    [Serializable]
    public abstract class BaseModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseModel()
        {
            // Without a WPF Application, for example in a console host or a test, this falls back
            // to the constructing thread's dispatcher. Dispatcher.CurrentDispatcher creates one
            // for that thread if none exists.
            dispatcher = (Application.Current != null && Application.Current.Dispatcher != null) ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }

        protected Dispatcher dispatcher;

        private PropertyChangedEventHandler propertyChangedEvent;

        /// <summary>
        /// 属性绑定修改回调
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChangedEvent += value; }
            remove { propertyChangedEvent -= value; }
        }

        /// <summary>
        /// UI线程操作
        /// </summary>
        /// <param name="act"></param>
        async Task UIThreadAction(Action act)
        {
            // Runs act inline when already on the dispatcher's thread. Otherwise it queues act
            // with InvokeAsync and awaits it, so the task finishes only after act has run there.
            if (dispatcher != null)
            {
                if (dispatcher.CheckAccess())
                {
                    act?.Invoke(); 
                }
                else
                {
                    var awaiter = dispatcher.InvokeAsync(() => { act?.Invoke(); });
                    await awaiter.Task;
                }
            }
            else
            {
                act?.Invoke();
                // With no dispatcher, act runs inline, and the method then awaits an empty
                // thread-pool task before completing.
                await Task.Factory.StartNew(() => { });
            }

        }
        /// <summary>
        /// 通知属性更新
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void Notify([CallerMemberName] string propertyName = "")
        {
            ConfirmPropertyName(propertyName);

            // The handler is read once here. Subscribers added or removed after Notify returns do
            // not change who receives this queued notification.
            var handler = this.propertyChangedEvent;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                var dispatch = dispatcher;
                if (dispatch != null)
                {
                    // BeginInvoke queues the call even when already on the dispatcher thread.
                    // Listeners therefore see the change only after the current dispatcher work
                    // finishes, not before Notify returns.
                    dispatch.BeginInvoke((Action)(() =>
                    {
                        handler(this, e);
                    }));
                }
                else
                    handler(this, e);
            }
        }

        /// <summary>
        /// 线程校验
        /// </summary>
        [Conditional("Debug")]
        protected void ConfirmOnUIThread()
        {
            // Returns at once on the application's dispatcher thread. Otherwise it queues an empty
            // operation on dispatcher, and when that completes it posts a Background-priority
            // callback that clears frame.Continue. PushFrame runs a nested message loop on the
            // calling thread until that frame ends.
            if (Application.Current != null && Application.Current.Dispatcher != null)
            {
                if (Application.Current.Dispatcher.CheckAccess())
                    return;
                if (dispatcher != null)
                {
                    var nocareThread = dispatcher.InvokeAsync(() => { });
                    var frame = new DispatcherFrame();
                    DispatcherOperationCallback exitFrameCallback = delegate (object arg)
                    {
                        frame.Continue = false;
                        return null;
                    };
                    nocareThread.Completed += ((sender, e) => { dispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, null); });

                    Dispatcher.PushFrame(frame);

                }

            }
        }

        /// <summary>
        /// Calls to this method are compiled in only when a compilation symbol named Debug is
        /// defined. GetProperty looks up a public property by name. For example, Notify("Titel") on
        /// a class with a Title property triggers Debug.Fail.
        /// </summary>
        [Conditional("Debug")]
        private void ConfirmPropertyName(string propertyName)
        {
            if (GetType().GetProperty(propertyName) == null)
            {
                var msg = String.Format("Invalid property name: {0}", propertyName);
                Debug.Fail(msg);
            }
        }

        #region IDisposable



        private bool disposed = false;
        private SI.SafeHandle handle = null;

        /// <summary>
        /// <para>销毁操作（只处理依赖项）</para>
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
            // Once disposed is set, later calls return without doing anything.
            if (disposed)
                return;

            if (disposing)
            {
                return;
            }
            if (handle != null)
                handle.Dispose();

            // Note disposing has been done.
            disposed = true;
        }

        #endregion
    }
}
