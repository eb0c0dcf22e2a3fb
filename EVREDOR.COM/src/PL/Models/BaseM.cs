/*
 * Base for the bindable models. It keeps PropertyChanged handlers in a private delegate that
 * Notify invokes synchronously on the caller's thread, captures a Dispatcher when constructed, and
 * owns a SafeHandle released through the standard dispose pattern. The dispatcher, handler and
 * disposed fields carry JsonIgnore so Newtonsoft.Json leaves them out.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace EVREDOR.COM.PL.Models
{
    public abstract class BaseM : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The parameterless constructor takes Dispatcher.CurrentDispatcher, which creates a
        /// dispatcher for the calling thread if none exists. A model built on a worker thread is
        /// therefore tied to that thread.
        /// </summary>
        [JsonIgnore]
        protected Dispatcher dispatcher;


        #region PRIVATE FIELDS

        [JsonIgnore]
        private PropertyChangedEventHandler propertyChangedEvent;

        #endregion

        // Notify for each relevant props 
        #region CLASS EVENTS

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.propertyChangedEvent += value;
            }
            remove
            {
                this.propertyChangedEvent -= value;
            }
        }

        #endregion


        #region CONSTRUCTORS

        public BaseM()
        {
            this.dispatcher = Dispatcher.CurrentDispatcher;
        }

        public BaseM(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        #endregion

        #region Utils

        /// <summary>
        /// The handler is copied to a local before the null check, so a handler removed
        /// concurrently cannot cause a NullReferenceException. CallerMemberName fills in the
        /// caller's name when no argument is given.
        /// </summary>
        protected virtual void Notify([CallerMemberName] string propertyName = "")
        {
            var handler = this.propertyChangedEvent;
            if (handler != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// The symbol is case-sensitive, so calls to this method compile only when "Debug" itself
        /// is defined.
        /// </summary>
        [Conditional("Debug")]
        protected void ConfirmOnUIThread()
        {
        }

        [Conditional("Debug")]
        private void ConfirmPropertyName(string propertyName)
        {
        }

        #endregion 

        #region IDisposable

        // Flag: Has Dispose already been called?
        [JsonIgnore]
        bool disposed = false;

        // Instantiate a SafeHandle instance.
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// Dispose(true) releases the owned handle. The disposed flag makes repeated calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, the managed handle is left alone and only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;

        }
        #endregion


        //   Private method for a using synchronization context
        #region PRIVATE METHODS
        private async Task UIThreadAction(Action act)
        {
            // InvokeAsync queues the action on the captured dispatcher's thread, and the await
            // completes once it has run there.
            await dispatcher.InvokeAsync(() => act());
        }
        #endregion
    }
}
