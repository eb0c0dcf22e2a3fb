/*
 * Minimal contract requiring implementers to expose a readable and writable Title string.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using TCADCATCOM.Utils;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

using RENTERIX.Utils;

namespace RENTERIX.PL.ViewModels
{
    public interface ITIMData
    {
        public string Title { get; set; }
        
    }
}
