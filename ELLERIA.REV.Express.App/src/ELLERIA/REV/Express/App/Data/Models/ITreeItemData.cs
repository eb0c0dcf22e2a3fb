/*
 * Contract requiring implementers to expose a readable and writable Title string.
 */
namespace ELLERIA.REV.Express.App.Data.Models
{
    public interface ITreeItemData
    {
        public string Title { get; set; }
    }
}
