/*
 * Turns the list of catalog item ids that a Revit element carries from its stored XML string into
 * an RvtAttachedData object and back, and edits that list. UpdateRvtAttachedData and
 * RemoveRvtAttachedData both follow the same path: DeserializeRvtAttachedData reads the string,
 * Ids is changed, and toXml writes out a whole new string. The caller stores the returned string
 * in place of the old one. A null or empty string reads as an empty list, so the first item an
 * element gets needs no earlier setup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TCADCATCOM.CO;
using TCADCATCOM.DL.Models;
using TCADCATCOM.PL;
using TCADCATCOM.PL.Models;
namespace RENTERIX.Utils
{
    public static class CatalogHelper
    {
        /// <summary>
        /// בדיקה האם לאלמנט רוויט יש צימוד לאלמנטים אחרים
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsRvtElementContainJoin(Autodesk.Revit.DB.Document doc, List<Element> elmts)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Autodesk.Revit.DB.Rectangle GetActiveViewRectangle(UIDocument activeUiDoc)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Int64> ConvertElementToIds(Element rvtElmnt)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Int64> ConvertElementsToIds(List<Element> elements)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ElementId> ConvertElementsToElementIds(List<Element> elements)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FocusActiveView_GarbageCode(UIDocument UIdoc)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<UnitsRvtM> GetUnitsRvtM()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetEnumDescription(this Enum enumValue)
        {
            return null;
        }

        /// <summary>
        /// Numbering starts at 1, so the members run 1 to 4 in the order shown: VisibleRvtElements
        /// is 2, AllRvtElements 3 and SelectedRvtElementsWithoutFilter 4. No member has the default
        /// value 0.
        /// </summary>
        public enum GetRvtElements
        {
            SelectedRvtElements = 1,
            VisibleRvtElements,
            AllRvtElements,
            SelectedRvtElementsWithoutFilter
        }

        /// <summary>
        /// The element's stored string with the item added, unless it holds it already.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String UpdateRvtAttachedData(this String inData, String newItemId)
        {
            // An element with no data yet gives an empty list here, so adding id "A" returns XML
            // whose only id is "A". Adding "A" again leaves the list as it is, but it is still
            // written out afresh.
            RvtAttachedData rvtAttachedData = inData.DeserializeRvtAttachedData();
            if (!rvtAttachedData.IsContainId(newItemId))
            {
                rvtAttachedData.Ids.Add(newItemId);
            }
            return toXml(rvtAttachedData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String CreateSingleObjRvtAttachedData(this String newItemId)
        {
            // The initializer adds to the list that RvtAttachedData already creates for Ids. The
            // result is the same XML that UpdateRvtAttachedData returns for an empty string and
            // the same id.
            return toXml(new RvtAttachedData { Ids = { newItemId } });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String RemoveRvtAttachedData(this String inData, String itemId)
        {
            RvtAttachedData rvtAttachedData = inData.DeserializeRvtAttachedData();
            // List.Remove drops only the first match and does nothing when the id is absent;
            // either way the list is written out again. UpdateRvtAttachedData adds no duplicates,
            // so one removal takes out an id that it added.
            rvtAttachedData.Ids.Remove(itemId);
            return toXml(rvtAttachedData);
        }

        /// <summary>
        /// Reads the items from an element's stored string; an empty string holds none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RvtAttachedData DeserializeRvtAttachedData(this String strRvtAttachedData)
        {
            // Returning early here keeps an element with no stored data from reaching
            // XmlSerializer, which throws on input that has no root element.
            if (String.IsNullOrEmpty(strRvtAttachedData))
            {
                return new RvtAttachedData();
            }
            using (StringReader reader = new StringReader(strRvtAttachedData))
            {
                // A non-empty string that is not XML of RvtAttachedData makes Deserialize throw.
                // The caller gets that exception, not an empty list.
                return (RvtAttachedData)new XmlSerializer(typeof(RvtAttachedData)).Deserialize(reader);
            }
        }

        private static String toXml(RvtAttachedData rvtAttachedData)
        {
            using (StringWriter writer = new StringWriter())
            {
                // StringWriter reports UTF-16, so the XML declaration in the returned string names
                // that encoding.
                new XmlSerializer(typeof(RvtAttachedData)).Serialize(writer, rvtAttachedData);
                return writer.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsContainId(this RvtAttachedData rvtAttachedData, String newId)
        {
            // List.Contains compares strings by ordinal equality, so "a" and "A" count as two
            // different ids.
            return rvtAttachedData.Ids.Contains(newId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<UnitsCatalogM> Clone1(this ObservableCollection<UnitsCatalogM> inData)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private String createNewBackupFileName(string fileFullPath)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetCenter(this BoundingBoxXYZ boundingBox)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IOrderedEnumerable<Level> FindAndSortLevels(this Autodesk.Revit.DB.Document doc)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Level FindHostLevel(this IOrderedEnumerable<Level> levels, Double locationZ)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double Middle(double n1, double n2)
        {
            return 0;
        }


        public static String AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
    }
}
