/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Xml.Serialization;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;

namespace ELLERIA.REV.AArea.App.RevitDL.Helpers
{
    public class RvtSharedParamV2019
    {
        public RvtSharedParamV2019()
        {
        }
    }
}
