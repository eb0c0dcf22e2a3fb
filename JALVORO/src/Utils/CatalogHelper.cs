/*
 * Provides helpers for Revit elements: converting elements to 64-bit ids, testing elements against
 * a filtered document query, and finding the active view's window rectangle. ConvertElementsToIds
 * calls ConvertElementToIds for each element and merges the results, dropping elements of
 * unsupported types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TCADCATCOM;
using TCADCATCOM.SL;

namespace JALVORO.Utils
{
	public static class CatalogHelper
	{
		/// <summary>
		/// Converts the assembly's CodeBase URI to a local folder path, undoing escapes such as
		/// %20.
		/// </summary>
		public static string AssemblyDirectory
		{
			get
			{
				string codeBase = Assembly.GetExecutingAssembly().CodeBase;
				UriBuilder uriBuilder = new UriBuilder(codeBase);
				string path = Uri.UnescapeDataString(uriBuilder.Path);
				return Path.GetDirectoryName(path);
			}
		}

		/// <summary>
		/// Collects the elements' ids and reports whether GetRvtElementsEntensions, run on a new
		/// collector over doc with CU.ZR(), yields at least one result; Any stops at the first
		/// result.
		/// </summary>
		public static bool IsRvtElementContainJoin(Document doc, List<Element> elmts)
		{
			List<ElementId> elIds = new List<ElementId>();
			foreach (Element e in elmts)
			{
				elIds.Add(e.Id);
			}
			return RevitCoreService.GetRvtElementsEntensions(new FilteredElementCollector(doc), CU.ZR(), elIds).Any();
		}

		/// <summary>
		/// Only walls, family instances and family symbols yield a one-item list holding
		/// ElementId.Value; any other element gives null.
		/// </summary>
		public static List<long> ConvertElementToIds(Element rvtElmnt)
		{
			if (rvtElmnt is Wall)
			{
				Wall wall = (Wall)rvtElmnt;
				return new List<long>
				{
					wall.Id.Value
				};
			}
			if (rvtElmnt is FamilyInstance)
			{
				FamilyInstance familyInstance = (FamilyInstance)rvtElmnt;
				return new List<long>
				{
					familyInstance.Id.Value
				};
			}
			if (rvtElmnt is FamilySymbol)
			{
				FamilySymbol familySymbol = (FamilySymbol)rvtElmnt;
				return new List<long>
				{
					familySymbol.Id.Value
				};
			}
			return null;
		}

		/// <summary>
		/// Finds the open UI view whose id matches the active view's id; returns null when no open
		/// view matches.
		/// </summary>
		public static Rectangle GetActiveViewRectangle(UIDocument activeUiDoc)
		{
			ElementId activeViewId = activeUiDoc.ActiveView.Id;
			foreach (UIView uiView in activeUiDoc.GetOpenUIViews())
			{
				if (uiView.ViewId == activeViewId)
				{
					return uiView.GetWindowRectangle();
				}
			}
			return null;
		}

		/// <summary>
		/// Never returns null. An empty input gives an empty list, and a wall plus a floor gives
		/// only the wall's id.
		/// </summary>
		public static List<long> ConvertElementsToIds(List<Element> elements)
		{
			List<long> result = new List<long>();
			elements.ForEach(delegate(Element e)
			{
				List<long> ids = ConvertElementToIds(e);
				if (ids != null)
				{
					result.AddRange(ids);
				}
			});
			return result;
		}
	}
}
