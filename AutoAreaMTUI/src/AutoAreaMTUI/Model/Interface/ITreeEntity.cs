using System.Collections.ObjectModel;

namespace AutoAreaMTUI.Model.Interface
{
    /// <summary>
    /// A node in the project tree. Parent and Children are set independently, so code that moves a
    /// node must update both sides to keep the tree consistent.
    /// </summary>
    public interface ITreeEntity
    {
        /// <summary>
        ///  get and set UID (Unique Identifier) string
        /// </summary>
        string UID { get; set; }
        /// <summary>
        ///  get and set Display name of the node
        /// </summary>
        string DisplayName { get; set; }
        /// <summary>
        ///  get and set Parent node 
        /// </summary>
        ITreeEntity Parent { get; set; }
        /// <summary>
        ///  get and set collection of children's nodes
        /// </summary>
        ObservableCollection<ITreeEntity> Children { get; set; }

    }
}
