using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using ELLERIA.REV.Express.App.Data.Models;
using ELLERIA.REV.Express.App.Helpers;
using Xunit;

namespace Suite.Tests.Parts
{
    public class ExpressAppTests
    {
        /// <summary>
        /// One member has a Description and one has none, so both converter paths are covered.
        /// </summary>
        public enum Shade
        {
            [Description("Light grey")] Light,
            Dark,
        }

        // RenameModel's base constructor needs WPF's Application, which Mono lacks: the model is made without it.
        static RenameModel Model(string type, string typeNew, bool typeCanBeRenamed)
        {
            var m = (RenameModel)FormatterServices.GetUninitializedObject(typeof(RenameModel));
            m.Category = "Walls";
            m.Type = type;
            m.TypeNew = typeNew;
            m.IsTypeCanBeRenamed = typeCanBeRenamed;
            return m;
        }

        [Fact]
        public void AddAsDataRowToDataTable_AddsRowsNumberingTypesThatCannotBeRenamed()
        {
            var dt = new DataTable();
            // Column names must match the names AddAsDataRowToDataTable writes; the two flags are
            // typed bool so they read back as false, not "False".
            foreach (string c in new[] { "Category", "Family", "Type", "FamilyNew", "TypeNew" })
                dt.Columns.Add(c);
            dt.Columns.Add("IsTypeCanBeRenamed", typeof(bool));
            dt.Columns.Add("IsFamilyCanBeRenamed", typeof(bool));
            Model("O'Brien", "A", false).AddAsDataRowToDataTable(dt);
            Model("O'Brien", "B", false).AddAsDataRowToDataTable(dt);
            Model("O'Brien", "C", true).AddAsDataRowToDataTable(dt);
            // Rows whose type cannot be renamed get a " №n" suffix, here 0 then 1; the renameable
            // third row keeps its name.
            Assert.Equal(new object[] { "A №0", "B №1", "C" }, new[] { dt.Rows[0]["TypeNew"], dt.Rows[1]["TypeNew"], dt.Rows[2]["TypeNew"] });
            Assert.Equal(new object[] { "Walls", "O'Brien", false }, new[] { dt.Rows[1]["Category"], dt.Rows[1]["Type"], dt.Rows[1]["IsTypeCanBeRenamed"] });
        }

        [Theory]
        [InlineData(Shade.Light, "Light grey")]
        [InlineData(Shade.Dark, "Dark")]
        public void EnumDescriptionTypeConverter_ShowsTheDescriptionOrNameAndReadsItBack(Shade value, string text)
        {
            var converter = new EnumDescriptionTypeConverter(typeof(Shade));
            Assert.Equal(text, converter.ConvertTo(value, typeof(string)));
            Assert.Equal(value, converter.ConvertFrom(text));
        }

        [Fact]
        public void EnumDescriptionTypeConverter_ReturnsUnknownTextUnchanged()
        {
            // Text that matches no description or name is returned as it is, not thrown on.
            Assert.Equal("Pink", new EnumDescriptionTypeConverter(typeof(Shade)).ConvertFrom("Pink"));
        }
    }
}
