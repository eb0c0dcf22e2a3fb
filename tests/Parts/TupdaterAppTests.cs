using System.Linq;
using System.Reflection;
using Autodesk.Revit.UI;
using ELLERIA.REV.TupdaterApp.Data.Model;
using Xunit;

namespace Suite.Tests.Parts
{
    public class TupdaterAppTests
    {
        /// <summary>
        /// Counts the events on both objects whose private field of the same name is non-null, that
        /// is, events with at least one handler.
        /// </summary>
        static int Subscribed(UIControlledApplication app) =>
            new object[] { app, app.ControlledApplication }.Sum(source => source.GetType().GetEvents()
                .Count(e => source.GetType().GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(source) != null));

        [Fact]
        public void AttachEvents_SubscribesToTheHostsApplicationAndUiEvents()
        {
            var app = new UIControlledApplication();
            var events = new AppRvtEvents(app);
            Assert.Equal(0, Subscribed(app));
            events.AttachEvents();
            // One per event AttachEvents subscribes, so this count must change whenever that set
            // changes.
            Assert.Equal(36, Subscribed(app));
        }
    }
}
