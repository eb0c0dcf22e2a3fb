using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.ComponentModel;

using TCADCATCOM.Utils;
using TCADCATCOM.BL;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

using RENTERIX.PL.Models;
using RENTERIX.PL.ViewModels;

namespace RENTERIX.Utils
{
    /// <summary>
    /// Negative values mark rows with no computed quantity, so values of zero or more are real
    /// measures.
    /// </summary>
    public enum CalcType1
    {
        Note = -2,     // Megjegyzés, nincs kiszámolva (Note, Comment)
        Empty = -1,    // Üres (Null, nincs kiszámolva)
        /// <summary>
        /// The Description gives Area's unit name; the other units appear only in the comments.
        /// </summary>
        [Description("SQUARE_METERS")]
        Area = 0,      // Terület (SQUARE_METERS)
        Weight = 1,    // Súly (KILOGRAM_FORCE)
        Quantity = 2,  // Darabszám (Quantity)
        /// <summary>
        /// None is 3, a real format, and is not the same as Empty (-1).
        /// </summary>
        None = 3,      // Esetleges további formátum (None)
        Length = 4,    // Hossz (METERS)
        Width = 5,     // Szélesség (METERS)
    }


    public enum Gender
    {
        Default = 0,
        Female = 1,
        Male = 2,
    }
}
