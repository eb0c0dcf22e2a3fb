namespace ELLERIA.REV.Express.App.Data.Models
{
    /// <summary>
    /// Minimal contract for items shown in a tree. Only the display title is required.
    /// </summary>
    public interface ITreeItemData
    {
        string Title { get; set; }
    }
}
