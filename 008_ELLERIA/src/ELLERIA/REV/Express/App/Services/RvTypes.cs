namespace ELLERIA.REV.Express.App.Services
{
    /// <summary>
    /// Numbers follow declaration order; inserting a member renumbers every later one.
    /// </summary>
    public enum RVT_PARAMETER_TYPE
    {
        /// <summary>
        /// INVALID is 0, so default values read as invalid.
        /// </summary>
        INVALID,
        TEXT,
        INTEGER,
        NUMBER,
        LENGHT,
        AREA,
        VOLUME,
        ANGLE,
        URL,
        MATERIAL,
        YES_NO,
        IMAGE,
        MULTILINE_TEXT,
        WEIGHT
    }
}

namespace ELLERIA.REV.Express.App.ViewModels
{
    public enum EQ
    {
        SMALLER,
        LARGER,
        EQUAL
    }

    enum GridDirection
    {
        X,
        Y
    }
}
