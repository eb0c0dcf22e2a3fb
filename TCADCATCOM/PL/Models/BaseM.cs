using CommunityToolkit.Mvvm.ComponentModel;

namespace TCADCATCOM.PL.Models
{
    /// <summary>Base of the catalog models: properties that tell when they change.</summary>
    public class BaseM : ObservableObject
    {
    }
}
