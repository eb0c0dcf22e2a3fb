using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ELLERIA.REV.Express.App.Services
{
    public interface IRvtSPSrv
    {
        /// <summary>
        /// The task creates a new or gets an existing specified parameter for the element.
        /// </summary>
        /// <param name="e">Element to bind parameter</param>
        /// <param name="parameterName">Shared parameter name</param>
        /// <param name="parameterType">Parameter data type (See <see cref="T:Autodesk.Revit.DB.ParameterType"/>)</param>
        /// <param name="isVisible">Is parameter visible in Revit interface</param>
        /// <param name="isInstanceBinding">In or type parameter</param>
        /// <returns>Parameter object</returns>
        Parameter GetOrCreateSharedParameter(Element e, string parameterName, RVT_PARAMETER_TYPE parameterType, bool isVisible = true, bool isInstanceBinding = true);

        /// <summary>
        /// Clears the parameter data por all elements of current family.
        /// </summary>
        /// <param name="uidoc">Active UI document.</param>
        /// <param name="param">Parameter object.</param>
        void ClearParameterData(UIDocument uidoc, Parameter param);
    }

    /// <summary>
    /// INVALID is first, so an uninitialised value is 0 and maps to an invalid type, never to a
    /// real data type. Do not reorder the members, because stored or cast integer values depend on
    /// this order. LENGHT is the length type, spelled as it stands in code.
    /// Numbers follow declaration order; inserting a member renumbers every later one.
    /// </summary>
    public enum RVT_PARAMETER_TYPE
    {
        /// <summary>
        /// invalid: used in ParameterType.Invalid
        /// INVALID is 0, so default values read as invalid.
        /// </summary>
        INVALID,
        /// <summary>
        /// text
        /// </summary>
        TEXT,
        /// <summary>
        /// integer
        /// </summary>
        INTEGER,
        /// <summary>
        /// number
        /// </summary>
        NUMBER,
        /// <summary>
        /// length Lenght
        /// </summary>
        LENGHT,
        /// <summary>
        /// area
        /// </summary>
        AREA,
        /// <summary>
        /// volume
        /// </summary>
        VOLUME,
        /// <summary>
        /// angle
        /// </summary>
        ANGLE,
        /// <summary>
        /// url
        /// </summary>
        URL,
        /// <summary>
        /// material
        /// </summary>
        MATERIAL,
        /// <summary>
        /// yes-no 
        /// </summary>
        YES_NO,
        /// <summary>
        /// image
        /// </summary>
        IMAGE ,
        /// <summary>
        /// multiline text
        /// </summary>
        MULTILINE_TEXT, 
        /// <summary>
        /// weight
        /// </summary>
        WEIGHT,
    }
}
