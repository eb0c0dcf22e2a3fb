// Stand-in of the host program (Revit) API: external events. Raising one queues its handler; the
// host runs the queue when it is idle, here when ExecutePending is called.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public enum ExternalEventRequest
    {
        Accepted = 0,
        Pending = 1,
        Denied = 2,
        TimedOut = 3,
    }

    public class ExternalEvent : System.IDisposable
    {
        private static readonly List<ExternalEvent> _pending = new List<ExternalEvent>();
        private readonly IExternalEventHandler _handler;
        private bool _disposed;

        private ExternalEvent(IExternalEventHandler handler)
        {
            _handler = handler;
        }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public bool IsPending => _pending.Contains(this);

        public ExternalEventRequest Raise()
        {
            if (_disposed)
                return ExternalEventRequest.Denied;
            if (IsPending)
                return ExternalEventRequest.Pending;
            _pending.Add(this);
            return ExternalEventRequest.Accepted;
        }

        /// <summary>Stand-in only: runs the handlers of the raised events, as the host does when idle.</summary>
        public static int ExecutePending(UIApplication app)
        {
            List<ExternalEvent> raised = _pending.ToList();
            _pending.Clear();
            foreach (ExternalEvent e in raised)
                e._handler.Execute(app);
            return raised.Count;
        }

        public void Dispose()
        {
            _disposed = true;
            _pending.Remove(this);
        }
    }
}
