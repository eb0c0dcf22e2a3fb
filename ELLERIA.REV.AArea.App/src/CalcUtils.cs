/*
 * Extension helpers on double that give the distance between two coordinates by their signs and
 * convert feet to centimetres.
 */
#region Namespaces

using System;

#endregion Namespaces

namespace ELLERIA.REV.AArea.App
{
    public static class CalcUtils
    {
        public static double Distance(this double a, double b)
        {
            double r = 0;
            // When both values share a sign, the smaller magnitude is subtracted (3 and 5 give 2).
            // Mixed signs or a zero go to the sum (-3 and 5 give 8), so the result always equals
            // |a - b|.
            if (a > 0 && b > 0 || a < 0 && b < 0)
            {
                r = Math.Max(Math.Abs(a), Math.Abs(b)) - Math.Min(Math.Abs(a), Math.Abs(b));
            }
            else
            {
                r = Math.Abs(a) + Math.Abs(b);
            }
            return r;
        }
        /// <summary>
        /// Viewport dimensions are taken as Revit internal units, which are feet.
        /// </summary>
        public static double RvtViewportDim2Cm(this double n)
        {
            return n.Feets2Cm();
        }
        public static double Feets2Cm(this double val)
        {
            // One foot is 30.48 cm, so 2 feet give 60.96.
            return val * 30.48;
        }
    }
}
