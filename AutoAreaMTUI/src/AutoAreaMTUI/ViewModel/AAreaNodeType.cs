/*
 * Five kinds of node, listed in order from PROJECT to AREA.
 */
namespace AutoAreaMTUI.ViewModel
{
    public enum AAreaNodeType
    {
        #region Enums

        PROJECT,
        VIEW_TYPE,
        VIEW,
        AREA_TYPE,
        AREA

        #endregion
    }
}
