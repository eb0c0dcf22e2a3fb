/*
 * Holds a source-to-target scale as two integers and renders the pair as text. Both integers
 * default to 1.
 */
#region Namespaces

using Autodesk.Revit.DB;
using System;

#endregion Namespaces

namespace ELLERIA.REV.AArea.App.Models.av4
{
    public class ExportScale
    {
        #region Properties
        public Int32 ScaleSrc { get; set; } = 1;
        public Int32 ScaleTrg { get; set; } = 1;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Omitted arguments give a 1…1 scale. The values are stored without checks, so zero or
        /// negative values pass through unchanged.
        /// </summary>
        public ExportScale(Int32 scaleSrc = 1, Int32 scaleTrg = 1)
        {
            ScaleSrc = scaleSrc;
            ScaleTrg = scaleTrg;
        }
        #endregion Constructors

        #region Methods  

        public override string ToString()
        {
            // For example, 1 and 100 give "1…100".
            return $"{ScaleSrc}…{ScaleTrg}";
        }
        #endregion Methods

        #region Statics

        #endregion Statics
    }
}
