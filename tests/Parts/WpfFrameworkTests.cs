using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ELLERIA.MT.WpfFramework.Logs;
using ELLERIA.MT.WpfFramework.Models;
using ELLERIA.MT.WpfFramework.Serialization;
using ELLERIA.MT.WpfFramework.Services;
using ELLERIA.MT.WpfFramework.SysUtils;
using ELLERIA.MT.WpfFramework.ViewModels;
using ProtoBuf;
using Xunit;

namespace Suite.Tests.Parts
{
    public class WpfFrameworkTests
    {
        [ProtoContract]
        public class Item
        {
            /// <summary>
            /// The member numbers are the wire keys, so they must stay fixed for data written
            /// earlier to read back.
            /// </summary>
            [ProtoMember(1)] public string Name { get; set; }
            [ProtoMember(2)] public int Count { get; set; }
        }

        class Vm : ViewModelBase
        {
            public Vm() : base(null) { }
            /// <summary>
            /// Notify is called with no name, so the property name has to come from the caller.
            /// </summary>
            public string Name { set => Notify(); }
        }

        class Model : BaseModel
        {
            public string Name { set => Notify(); }
        }

        class Service : IMessageService
        {
            public bool? Answer;
            public MessageType Type;
            public bool? Show(string message, MessageType type) { Type = type; return Answer; }
        }

        [Fact]
        public void InitLogger_WritesLogIOMessagesToTheNamedLogFile()
        {
            // The log file is named after the name passed here.
            Logger.InitLogger("SuiteTests");
            string text = Guid.NewGuid().ToString();
            LogIO.Write(text);
            string path = Path.Combine(Path.GetDirectoryName(typeof(Logger).Assembly.Location), "Logs", "SuiteTests.log");
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(" " + text, reader.ReadToEnd());
        }

        [Fact]
        public void Xml_RoundTripsAndGivesNullForADocumentWithADtd()
        {
            string xml = SerializationHelper.SerializeXML(new Item { Name = "a", Count = 2 });
            Item back = SerializationHelper.DeserializeXML<Item>(xml);
            Assert.Equal(("a", 2), (back.Name, back.Count));
            // A document with a DTD gives null instead of expanding the entity.
            Assert.Null(SerializationHelper.DeserializeXML<Item>("<!DOCTYPE Item [<!ENTITY e \"x\">]><Item><Name>&e;</Name></Item>"));
        }

        [Fact]
        public async Task Protobuf_RoundTripsThroughTheCallback()
        {
            var done = new TaskCompletionSource<Item>();
            SerializationHelper.Deserialize<Item>(SerializationHelper.Serialize(new Item { Name = "b", Count = 3 }), i => done.SetResult(i), "Item");
            // The result arrives only through the callback, so a callback that is never called
            // fails after five seconds instead of hanging.
            Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(5000)));
            Item back = await done.Task;
            Assert.Equal(("b", 3), (back.Name, back.Count));
        }

        [Fact]
        public void GetTopDirs_ListsSubfoldersOrOnlyThoseWithContent()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "files"));
            Directory.CreateDirectory(Path.Combine(root, "empty"));
            Directory.CreateDirectory(Path.Combine(root, "nested", "inner"));
            File.WriteAllText(Path.Combine(root, "files", "a.txt"), "");
            try
            {
                // With the third argument true, the empty folder is counted too.
                Assert.Equal(3, DirAndFiles.GetTopDirs(root, "*", true).Count);
                // A folder with only a subfolder still counts as having content, while the empty
                // one is left out.
                Assert.Equal(new[] { "files", "nested" }, DirAndFiles.GetTopDirs(root, "*.txt").Select(d => d.Name).OrderBy(n => n));
                // A folder with no subfolders yields itself.
                Assert.Equal("files", DirAndFiles.GetTopDirs(Path.Combine(root, "files")).Single().Name);
            }
            finally { Directory.Delete(root, true); }
        }

        [Fact]
        public void Notify_RaisesPropertyChangedWithTheCallersName()
        {
            var names = new System.Collections.Generic.List<string>();
            var vm = new Vm();
            vm.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            vm.Name = "x";
            // BaseModel's constructor needs WPF's Application, which Mono lacks: the model is made without it.
            var model = (Model)FormatterServices.GetUninitializedObject(typeof(Model));
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            model.Name = "y";
            // Both base classes must report the same caller name.
            Assert.Equal(new[] { "Name", "Name" }, names);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        [InlineData(null, false)]
        public void ShowYesNoQuestion_CountsOnlyYes(bool? answer, bool expected)
        {
            var service = new Service { Answer = answer };
            // Only a true answer counts as yes, while false and null both give false.
            Assert.Equal(expected, service.ShowYesNoQuestion("?"));
            Assert.Equal(MessageType.Question, service.Type);
        }
    }
}
