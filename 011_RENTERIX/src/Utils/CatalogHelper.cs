using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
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
using Newtonsoft.Json;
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
            return JALVORO.Utils.CatalogHelper.IsRvtElementContainJoin(doc, elmts);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Autodesk.Revit.DB.Rectangle GetActiveViewRectangle(UIDocument activeUiDoc)
        {
            return JALVORO.Utils.CatalogHelper.GetActiveViewRectangle(activeUiDoc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Int64> ConvertElementToIds(Element rvtElmnt)
        {
            return JALVORO.Utils.CatalogHelper.ConvertElementToIds(rvtElmnt);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Int64> ConvertElementsToIds(List<Element> elements)
        {
            return JALVORO.Utils.CatalogHelper.ConvertElementsToIds(elements);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ElementId> ConvertElementsToElementIds(List<Element> elements)
        {
            return elements.Select(e => e.Id).ToList();
        }

        /// <summary>
        /// Activates the active view again, which gives it the focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FocusActiveView_GarbageCode(UIDocument UIdoc)
        {
            UIdoc.ActiveView = UIdoc.ActiveView;
        }

        /// <summary>
        /// The units Revit knows, by their type ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<UnitsRvtM> GetUnitsRvtM()
        {
            return new ObservableCollection<UnitsRvtM>(UnitUtils.GetAllUnits().Select(u => new UnitsRvtM { RvtUnit = u.TypeId }));
        }

        /// <summary>
        /// The value's Description attribute, else its name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetEnumDescription(this Enum enumValue)
        {
            DescriptionAttribute description = enumValue.GetType().GetField(enumValue.ToString())?
                .GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? enumValue.ToString();
        }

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
            RvtAttachedData rvtAttachedData = inData.SerializeRvtAttachedData();
            if (!rvtAttachedData.IsContainId(newItemId))
            {
                rvtAttachedData.Ids.Add(newItemId);
            }
            return toXml(rvtAttachedData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String CreateSingleObjRvtAttachedData(this String newItemId)
        {
            return toXml(new RvtAttachedData { Ids = { newItemId } });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String RemoveRvtAttachedData(this String inData, String newItemId)
        {
            RvtAttachedData rvtAttachedData = inData.SerializeRvtAttachedData();
            rvtAttachedData.Ids.Remove(newItemId);
            return toXml(rvtAttachedData);
        }

        /// <summary>
        /// Reads the items from an element's stored string; an empty string holds none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RvtAttachedData SerializeRvtAttachedData(this String strRvtAttachedData)
        {
            if (String.IsNullOrEmpty(strRvtAttachedData))
            {
                return new RvtAttachedData();
            }
            using (StringReader reader = new StringReader(strRvtAttachedData))
            {
                return (RvtAttachedData)new XmlSerializer(typeof(RvtAttachedData)).Deserialize(reader);
            }
        }

        private static String toXml(RvtAttachedData rvtAttachedData)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(RvtAttachedData)).Serialize(writer, rvtAttachedData);
                return writer.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsContainId(this RvtAttachedData rvtAttachedData, String newId)
        {
            return rvtAttachedData.Ids.Contains(newId);
        }

        /// <summary>
        /// A deep copy, through JSON.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<UnitsCatalogM> Clone1(this ObservableCollection<UnitsCatalogM> inData)
        {
            return JsonConvert.DeserializeObject<ObservableCollection<UnitsCatalogM>>(JsonConvert.SerializeObject(inData));
        }

        /// <summary>
        /// The file's name with the time added, in the same folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private String createNewBackupFileName(string fileFullPath)
        {
            return Path.Combine(Path.GetDirectoryName(fileFullPath),
                Path.GetFileNameWithoutExtension(fileFullPath) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(fileFullPath));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetCenter(this BoundingBoxXYZ boundingBox)
        {
            return new XYZ(Middle(boundingBox.Min.X, boundingBox.Max.X),
                Middle(boundingBox.Min.Y, boundingBox.Max.Y),
                Middle(boundingBox.Min.Z, boundingBox.Max.Z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IOrderedEnumerable<Level> FindAndSortLevels(this Autodesk.Revit.DB.Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation);
        }

        /// <summary>
        /// The highest level at or below the height; the lowest level when none is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Level FindHostLevel(this IOrderedEnumerable<Level> levels, Double locationZ)
        {
            return levels.LastOrDefault(l => l.Elevation <= locationZ) ?? levels.FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double Middle(double n1, double n2)
        {
            return (n1 + n2) / 2;
        }


        public static String AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return JALVORO.Utils.CatalogHelper.AssemblyDirectory;
            }
        }
    }
}
