/*
 * Lists parameter value kinds with explicit integer codes 0 through 13, so the codes stay fixed.
 */
namespace CommonRevit.RevitAccess
{
    public enum RVT_PARAMETER_TYPE
    {
        /// <summary>
        /// Being zero, INVALID is the value an unassigned field of this type holds.
        /// </summary>
        INVALID = 0,
        TEXT = 1,
        INTEGER = 2,
        NUMBER = 3,
        LENGHT = 4,
        AREA = 5,
        VOLUME = 6,
        ANGLE = 7,
        URL = 8,
        MATERIAL = 9,
        YES_NO = 10,
        IMAGE = 11,
        MULTILINE_TEXT = 12,
        WEIGHT = 13
    }
}
