using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALVORO.RVT;
using JALVORO.RVT.Events;
using RENTERIX;
using RENTERIX.RVT;
using RENTERIX.Utils;
using TCADCATCOM.DL.Models;
using TCADCATCOM.DL.Models.CalcSettings;
using TCADCATCOM.Utils;
using Xunit;
using AppDefinitions = JALVORO.AppDefinitions;
using HostApp = JALVORO.HostApp;

namespace Suite.Tests.Catalog
{
    /// <summary>The ribbon's commands and the request handler, on the stand-in document.</summary>
    public class CommandsTests
    {
        /// <summary>
        /// Categories are shared by every test; Add sets them on each element, and ids in the rules
        /// are matched by category.
        /// </summary>
        private static readonly Category Doors = new Category(BuiltInCategory.OST_Doors, "Doors");
        private static readonly Category Walls = new Category(BuiltInCategory.OST_Walls, "Walls");

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own ribbon and panes.
        /// </summary>
        private readonly UIControlledApplication _ctrl = new UIControlledApplication();

        private static readonly string RulesFile = Path.Combine(HostApp.AssemblyDirectory, AppDefinitions.APP_DATA_DIR_NAME, "MappingRules.xml");

        public CommandsTests()
        {
            // The ribbon is made first so that Click can find the buttons by their text.
            new Ribbon(_ctrl).Create();
            // Each test starts with no mapping rules, so that a test can assert that none were
            // written.
            if (File.Exists(RulesFile))
                File.Delete(RulesFile);
        }

        /// <summary>
        /// With no elements given, the selection is empty.
        /// </summary>
        private UIApplication Open(Document doc, params Element[] selected)
        {
            UIApplication app = new UIApplication(_ctrl, new UIDocument(doc));
            app.ActiveUIDocument.Selection.SetElementIds(selected.Select(e => e.Id).ToList());
            return app;
        }

        /// <summary>Runs the command of the ribbon's button, as a click does.</summary>
        private Result Click(UIApplication app, string text)
        {
            // Single throws if no button, or more than one, carries this text.
            PushButton button = _ctrl.GetRibbonPanels(AppDefinitions.APP_RIBBON_NAME).SelectMany(p => p.GetItems()).OfType<PushButton>().Single(b => b.ItemText == text);
            string message = "";
            // The command type is found by the button's ClassName in the add-in's assembly, the
            // same way the host finds it.
            return ((IExternalCommand)Activator.CreateInstance(typeof(HostApp).Assembly.GetType(button.ClassName))).Execute(new ExternalCommandData(app), ref message, new ElementSet());
        }

        /// <summary>Queues a request and raises the handler's event; the host runs it when idle.</summary>
        private static List<object> Request(UIApplication app, RvtRequestActionId id, params object[] args)
        {
            // The arguments are set before the event is raised, because the handler reads them
            // only when it runs.
            RvtRequestHandler handler = new RvtRequestHandler { ActiveDataObjectArgs = args.ToList() };
            ExternalEvent requestEvent = ExternalEvent.Create(handler);
            // The request id must be made before Raise, because ExecutePending runs the handler at
            // once and the handler reads the id.
            handler.Request.Make(id);
            requestEvent.Raise();
            // The pending handler runs before this returns, so RequestResult is ready to read.
            ExternalEvent.ExecutePending(app);
            return handler.RequestResult;
        }

        /// <summary>
        /// With no type given, TypeId is InvalidElementId; with no category given, it stays null,
        /// as for a group.
        /// </summary>
        private static T Add<T>(Document doc, T element, string name, Category category = null, Element type = null) where T : Element
        {
            element.Name = name;
            element.Category = category;
            element.TypeId = type?.Id ?? ElementId.InvalidElementId;
            return doc.AddElement(element);
        }

        /// <summary>The catalog items the element holds, "-" for none.</summary>
        private static string Data(Element e)
        {
            List<string> ids = new RvtExtDataStore().GetData(e.Document, e, true).DeserializeRvtAttachedData().Ids;
            return ids.Count == 0 ? "-" : string.Join(",", ids);
        }

        /// <summary>
        /// Only the dialogs shown after the first before are looked at, and only the last of them;
        /// null when none was shown.
        /// </summary>
        private static string Shown(int before) => TaskDialog.Shown.Skip(before).LastOrDefault()?.MainInstruction;

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void ExportThenImport_GivesElementsOfTheSameTypesTheSameData(bool byRequest, bool selectedOnly)
        {
            Document source = new Document();
            FamilySymbol door = Add(source, new FamilySymbol { FamilyName = "Door" }, "900x2100");
            WallType wall = Add(source, new WallType { FamilyName = "Basic Wall" }, "200");
            FamilyInstance d1 = Add(source, new FamilyInstance(), "d1", Doors, door);
            Wall w1 = Add(source, new Wall(), "w1", Walls, wall);
            RvtExtDataStore store = new RvtExtDataStore();
            // d1 holds A then B, and w1 holds C, so the order of the ids is checked as well.
            store.SaveData(source, d1, "A".CreateSingleObjRvtAttachedData().UpdateRvtAttachedData("B"));
            store.SaveData(source, w1, "C".CreateSingleObjRvtAttachedData());
            // With selectedOnly, only d1 is exported, so no rule exists for the wall type and w2
            // gets nothing.
            UIApplication app = selectedOnly ? Open(source, d1) : Open(source);
            if (byRequest)
                Request(app, selectedOnly ? RvtRequestActionId.EXPORT_SELECTED_ELEMENTS : RvtRequestActionId.EXPORT_RVT_DOC_ELEMENTS, "cat");
            else
                Click(app, selectedOnly ? "Export Selected" : "Export All");

            // Same door type by its unique id though renamed; same wall type by its names; a type no rule names.
            Document target = new Document();
            FamilySymbol door2 = Add(target, new FamilySymbol { FamilyName = "Door", UniqueId = door.UniqueId }, "910x2100");
            WallType wall2 = Add(target, new WallType { FamilyName = "Basic Wall" }, "200");
            FamilySymbol window = Add(target, new FamilySymbol { FamilyName = "Window" }, "600");
            Element[] imported =
            {
                Add(target, new FamilyInstance(), "d2", Doors, door2), Add(target, new Wall(), "w2", Walls, wall2),
                Add(target, new FamilyInstance(), "o2", Doors, window), Add(target, new Group(), "g2", null, door2),
            };
            // The count is taken after export, so Shown looks only at the import's dialogs.
            int shown = TaskDialog.Shown.Count;
            if (byRequest)
                Request(Open(target), RvtRequestActionId.IMPORT_CAT_DATA, "cat");
            else
                Click(Open(target), "Import");

            // d2 matches by unique id and w2 by names; o2's window type has no rule; the group g2
            // is refused even though its type matches.
            Assert.Equal(new[] { "A,B", selectedOnly ? "-" : "C", "-", "-" }, imported.Select(Data));
            // The group warning lists the refused ids joined by ", " and names the group.
            Assert.Equal(string.Format(MSG.MSG_WRN_RVT_ELMNT_IS_GROUP, "A, B", "g2"), Shown(shown));
        }

        [Fact]
        public void EmptySelection_IsWarnedAboutAndChangesNothing()
        {
            Document doc = new Document();
            Element e = Add(doc, new FamilyInstance(), "e", Doors, Add(doc, new FamilySymbol(), "t"));
            UIApplication app = Open(doc);

            int shown = TaskDialog.Shown.Count;
            Click(app, "Export Selected");
            Assert.Equal(MSG.MSG_WRN_NO_SELECTED_RVT_ELMNT, Shown(shown));
            // Without a selection, the export writes no rules file.
            Assert.False(File.Exists(RulesFile));

            shown = TaskDialog.Shown.Count;
            Request(app, RvtRequestActionId.ADD_CATALOG_DATA, "A", RvtCmdType.Instance, "cat");
            Assert.Equal(MSG.MSG_WRN_NO_SELECTED_RVT_ELMNT, Shown(shown));
            // The add request on an empty selection leaves the element's data as it was.
            Assert.Equal("-", Data(e));
        }

        [Theory]
        [InlineData(RvtRequestActionId.NONE, "-|A,B|-|-", null)]
        [InlineData((RvtRequestActionId)99, "-|A,B|-|-", null)]
        [InlineData(RvtRequestActionId.TEST, "-|A,B|-|-", "hello")]
        [InlineData(RvtRequestActionId.GET_ACTIVE_RVT_DOC_SELECTION, "-|A,B|-|-", "e1,e2,g")]
        [InlineData(RvtRequestActionId.ADD_CATALOG_DATA, "-|A,B,C|C|-", "Can not add catalog id C to group g")]
        [InlineData(RvtRequestActionId.ADD_CATALOG_DATA_BY_ID, "C|A,B|-|-", null)]
        [InlineData(RvtRequestActionId.DELETE_CATALOG_DATA, "-|B|-|-", null)]
        [InlineData(RvtRequestActionId.UNLINK_CAT_DATA, "-|B|-|-", null)]
        [InlineData(RvtRequestActionId.GET_RVT_SELECTED_ITEMS_PROPS, "-|A,B|-|-", "A@e1,B@e1")]
        [InlineData(RvtRequestActionId.UPDATE_CAT_DATA, "-|A,B|C|-", null)]
        [InlineData(RvtRequestActionId.REMOVE_CAT_DATA, "-|-|-|-", null)]
        [InlineData(RvtRequestActionId.COPY_ELEMENTS, "-|A,B|-|-|A,B", null)]
        public void Request_DoesItsWork(RvtRequestActionId id, string dataAfter, string output)
        {
            Document doc = new Document();
            View view = doc.ActiveView = Add(doc, new View(), "plan");
            FamilySymbol type = Add(doc, new FamilySymbol { FamilyName = "Door" }, "t");
            Element e1 = Add(doc, new FamilyInstance(), "e1", Doors, type);
            Element e2 = Add(doc, new FamilyInstance(), "e2", Doors, type);
            Element g = Add(doc, new Group(), "g");
            new RvtExtDataStore().SaveData(doc, e1, "A".CreateSingleObjRvtAttachedData().UpdateRvtAttachedData("B"));
            // Ids with no entry here get only the catalog argument "cat".
            object[] args = new Dictionary<RvtRequestActionId, object[]>
            {
                [RvtRequestActionId.TEST] = new object[] { "hello" },
                [RvtRequestActionId.ADD_CATALOG_DATA] = new object[] { "C", RvtCmdType.Instance, "cat" },
                [RvtRequestActionId.ADD_CATALOG_DATA_BY_ID] = new object[] { "C", new List<int> { (int)e2.Id.Value }, RvtCmdType.Type, "cat" },
                [RvtRequestActionId.DELETE_CATALOG_DATA] = new object[] { e1.Id.Value, "A", "cat" },
                [RvtRequestActionId.UNLINK_CAT_DATA] = new object[] { e1.Id.Value, "A", "cat" },
                [RvtRequestActionId.UPDATE_CAT_DATA] = new object[] { RvtCmdType.Instance, new CatalogElement { Id = "C" }, e2.Id.ToString(), "cat" },
                [RvtRequestActionId.COPY_ELEMENTS] = new object[] { view, new List<ElementId> { e1.Id }, "cat" },
            }.TryGetValue(id, out object[] a) ? a : new object[] { "cat" };
            int shown = TaskDialog.Shown.Count;

            List<object> result = Request(Open(doc, e1, e2, g), id, args);

            // Entries are type t, e1, e2, g in id order, with the view left out.
            // ADD_CATALOG_DATA_BY_ID with Type puts C on t, not on e2. COPY_ELEMENTS adds a fifth
            // entry, the copy of e1, with e1's data.
            Assert.Equal(dataAfter, string.Join("|", new FilteredElementCollector(doc).Where(e => !(e is View)).OrderBy(e => e.Id).Select(Data)));
            // A dialog shown by the request wins over the result. A result of dictionaries gives
            // their names. A tree-items result gives id@element-name pairs, e.g. "A@e1".
            Assert.Equal(output, Shown(shown) ?? (result?.FirstOrDefault() is Dictionary<string, string>
                ? string.Join(",", result.Cast<Dictionary<string, string>>().Select(p => p["Name"]))
                : result?.Single() is SelectedCatalogTreeViewItem items
                ? string.Join(",", items.SelectedTreeViewItems.Select(i => i.Id + "@" + doc.GetElement(new ElementId(long.Parse(i.Value))).Name))
                : null));
        }

        /// <summary>
        /// A provider that sets nothing up; here it only makes the pane registrable.
        /// </summary>
        private class PaneView : IDockablePaneProvider
        {
            public void SetupDockablePane(DockablePaneProviderData data)
            {
            }
        }

        [Fact]
        public void ShowHide_TogglesTheMainPane()
        {
            DckPane.Register(_ctrl, new PaneView());
            UIApplication app = Open(new Document());
            DockablePane pane = app.GetDockablePane(DckPane.Id);

            // Each run toggles the pane: the click hides it, and running the command directly
            // shows it again.
            Click(app, "Main Panel");
            Assert.False(pane.IsShown());
            string message = "";
            new JALVORO.RVT.Commands.ShowHideMainAppPanelCmd().Execute(new ExternalCommandData(app), ref message, new ElementSet());
            Assert.True(pane.IsShown());
        }
    }
}
