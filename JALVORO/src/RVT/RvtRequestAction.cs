using System.Runtime.CompilerServices;
using RENTERIX.RVT;

namespace JALVORO.RVT
{
    /// <summary>
    /// Represents a request to be performed within Revit's main thread context.
    /// </summary>
    public class RvtRequestAction
    {
        /// <summary>
        /// Stored as an int and cast back on read, so any RvtRequestActionId value round-trips
        /// unchanged; zero is the starting value before any Make call.
        /// </summary>
        private int m_request = 0;

        /// <summary>
        /// Retrieves the current pending action from the shared state.
        /// This method checks the stored request ID and returns it,
        /// ensuring the returned value is consistent with the current state.
        /// </summary>
        /// <returns>The current request ID stored in this instance.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RvtRequestActionId Take()
        {
            // Reading does not clear the field, so repeated calls return the same id until Make
            // replaces it.
            return (RvtRequestActionId)this.m_request;
        }

        /// <summary>
        /// Sets the current pending action to the specified request ID.
        /// This allows the application to update the requested operation,
        /// which can then be retrieved and processed by external event handlers.
        /// </summary>
        /// <param name="request">The new request ID to set as the current pending action.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Make(RvtRequestActionId request)
        {
            // Overwrites any id not yet taken; only the latest request survives.
            this.m_request = (int)request;
        }
    }
}
