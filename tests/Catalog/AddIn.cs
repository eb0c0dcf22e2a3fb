using System;
using JALVORO;

namespace Suite.Tests.Catalog
{
    /// <summary>
    /// The add-in as the host starts it: once per process, as Revit does, since each HostApp sets up
    /// log4net's one repository anew and the log service keeps what it found the first time.
    /// </summary>
    internal static class AddIn
    {
        private static readonly Lazy<HostApp> _started = new Lazy<HostApp>(() =>
        {
            string cwd = Environment.CurrentDirectory;
            HostApp app = new HostApp();
            Environment.CurrentDirectory = cwd;
            return app;
        });

        public static HostApp Start() => _started.Value;
    }
}
