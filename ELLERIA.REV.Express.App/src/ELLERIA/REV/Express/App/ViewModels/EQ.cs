namespace ELLERIA.REV.Express.App.ViewModels
{
    /// <summary>
    /// Equal
    /// </summary>
    public enum EQ
    {
        /// <summary>
        /// Smaller
        /// </summary>
        SMALLER,
        /// <summary>
        /// Larger
        /// </summary>
        LARGER,
        /// <summary>
        /// Equal
        /// </summary>
        EQUAL,
    }

}
