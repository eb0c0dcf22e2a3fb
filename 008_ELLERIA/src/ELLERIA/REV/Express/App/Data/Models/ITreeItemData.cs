namespace ELLERIA.REV.Express.App.Data.Models
{
    public interface ITreeItemData
    {
        /// <summary>
        /// Title is the only member, so a tree item needs just a settable Title.
        /// </summary>
        public string Title { get; set; }
    }
}
