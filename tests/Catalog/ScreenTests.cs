using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALVORO.UIClasses;
using JALVORO.UIClasses.PropItems;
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
    }
}
