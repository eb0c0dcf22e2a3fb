using System.ComponentModel;

namespace AutoAreaMTUI.Model.Interface
{
    /// <summary>
    /// An area project; raises PropertyChanged when its description changes.
    /// </summary>
    internal interface IAutoAreaProject : INotifyPropertyChanged
    {
        /// <summary>
        ///  get and set description
        /// </summary>
        string Description { get; set; }
    }
}
