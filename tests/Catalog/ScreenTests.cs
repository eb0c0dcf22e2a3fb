using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALVORO.UIClasses;
using JALVORO.UIClasses.PropItems;
using RENTERIX.PL.Models;
using Xunit;

namespace Suite.Tests.Catalog
{
    /// <summary>The catalog add-in's screens, in the parts that run without WPF.</summary>
    public class ScreenTests
    {
        /// <summary>
        /// The selected tree dialog's picker: one element of the section's family, picked in the active
        /// document (the stand-in picks from the selection); none when the user picks none of the family.
        /// </summary>
        [Theory]
        [InlineData("Desk", "Desk 1200")]
        [InlineData("Chair", null)]
        public void SelectRevitItem_PicksAnElementOfTheFamily(string familyName, string picked)
        {
            Document document = new Document();
            Category furniture = new Category(BuiltInCategory.OST_Furniture, "Furniture");
            FamilySymbol desk = document.AddElement(new FamilySymbol { FamilyName = "Desk", Name = "1200" });
            Element wall = document.AddElement(new Wall { Name = "Basic Wall" });
            Element instance = document.AddElement(new FamilyInstance { Symbol = desk, Category = furniture, Name = "Desk 1200" });
            UIDocument uiDocument = new UIDocument(document);
            uiDocument.Selection.SetElementIds(new List<ElementId> { wall.Id, instance.Id });
            // Revit hands its application to the request handler, which hands it on to the picker.
            new RENTERIX.RVT.RvtRequestHandler().Execute(new UIApplication(new UIControlledApplication(), uiDocument));
            try
            {
                PropItem result = new SelectRevitItems(familyName).SelectRevitItem();

                Assert.Equal(picked, result?.ItemName);
                Assert.Equal(picked == null ? null : "Furniture", result?.ItemGeometryType);
            }
            finally
            {
                SelectRevitItems.UIApp = null;
            }
        }

        /// <summary>
        /// The catalog tree's search: a note matching by its description is shown and marked; the filter
        /// tests every child and each node's own text, so nothing keeps the marks of an earlier search.
        /// </summary>
        [Fact]
        public void CatalogTree_SearchShowsAndMarksTheMatches()
        {
            TreeItemM note = new TreeItemM { IsNote = true, Description = "Brick wall" };
            note.ApplyCriteria("brick", new Stack<TreeItemM>());
            Assert.True(note.IsVisible && note.IsMatchSearchCriteria);

            TreeItemM door = new TreeItemM { ItemId = "0420", Description = "Door" };
            TreeItemM window = new TreeItemM { ItemId = "0430", Description = "Window" };
            TreeItemM openings = new TreeItemM { ItemId = "04", Description = "Openings", Children = new ObservableCollection<TreeItemM> { door, window } };
            openings.FilterTreeViewItem("Open");
            Assert.True(openings.FilterTreeViewItem("Window"));
            Assert.False(openings.IsMatchSearchCriteria);
            Assert.True(openings.FilterTreeViewItem("Door"));
            Assert.Equal(new[] { true, false }, new[] { door.IsVisible, window.IsVisible });
        }
    }
}
