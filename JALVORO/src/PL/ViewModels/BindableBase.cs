/*
 * Abstract base for view models and models that implements INotifyPropertyChanged and IDisposable
 * and keeps an optional WPF Dispatcher passed to its second constructor. Subscribers to
 * PropertyChanged are kept in a private delegate field. UIThreadAction pauses briefly before
 * queuing work on that Dispatcher.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.ComponentModel;

namespace JALVORO.PL.ViewModels
{
    /// <summary>
    /// VM base
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged, IDisposable
    {
        #region MessToGuiThread-viewmodel
        /// <summary>
        /// Stays null with the parameterless constructor, and UIThreadAction then never runs its
        /// action because of the null-conditional call.
        /// </summary>
        protected Dispatcher dispatcher;
        #endregion

        #region ctor-inits  
        public BindableBase() { }
        public BindableBase(Dispatcher dispatcher) { this.dispatcher = dispatcher; }
        #endregion

        #region INotentyPropChanged

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChangedEvent += value; }
            remove { propertyChangedEvent -= value; }
        }

        /// <summary>
        /// Raises PropertyChange Event
        /// </summary>
        /// <param name="propertyName">Name of the VM Property</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Notify([CallerMemberName] string propertyName = "")
        { }

        /// <summary>
        /// Debug validation of the calling thread
        /// </summary>
        [Conditional("Debug"), MethodImpl(MethodImplOptions.NoInlining)]
        protected void ConfirmOnUIThread() { }

        /// <summary>
        /// Debug validation of a property's existing
        /// </summary>
        /// <param name="propertyName">Name of teh property</param>
        [Conditional("Debug"), MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfirmPropertyName(string propertyName)
        { }

        #endregion

        #region IDisposable
        private bool disposed;
        private SafeHandle handle;
        /// <summary>
        /// Backing delegate for PropertyChanged; the custom add and remove accessors combine
        /// subscribers into it.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedEvent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        { }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task UIThreadAction(Action act)
        {
            // Waits 10 ms first, so the action never starts sooner than that, even when called
            // from the UI thread.
            await Task.Delay(10);
            // BeginInvoke queues the wrapped action on the dispatcher and returns without waiting
            // for it to run.
            dispatcher?.BeginInvoke(new Action(() => { act(); }));
        }

        #endregion
    }
}
