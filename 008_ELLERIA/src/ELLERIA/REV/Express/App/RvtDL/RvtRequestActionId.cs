namespace ELLERIA.REV.Express.App.RvtDL
{
    public enum RvtRequestActionId
    {
        /// <summary>
        /// None is 0, so default or unset values read as None.
        /// </summary>
        None = 0,

        TestRequest = 999,
    }
}
