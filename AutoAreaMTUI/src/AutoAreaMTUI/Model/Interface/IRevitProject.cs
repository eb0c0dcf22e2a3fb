using System.Collections.Generic;
using System.ComponentModel;

namespace AutoAreaMTUI.Model.Interface
{
    /// <summary>
    /// A project with a description and the area projects it holds; changes are raised through
    /// PropertyChanged.
    /// </summary>
    internal interface IRevitProject : INotifyPropertyChanged
    {
        /// <summary>
        ///  get and set Description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        ///  get and set Collection of IAutoAreaProject objects
        /// </summary>
        ICollection<IAutoAreaProject> AutoAreaProjectsCollection { get; set; }

    }
}
