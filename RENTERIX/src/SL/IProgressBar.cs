/*
 * Contract for a progress display that exposes its Dispatcher and a cancel command, with plain and
 * Asinc variants for updating and showing.
 */
using System.Windows.Input;
using System.Windows.Threading;

namespace RENTERIX.SL
{
    public interface IProgressBar
    {
        Dispatcher ProgressDispatcher { get; }

        ICommand CancelProcessCmd { get; set; }

        void UpdateProgress(int max, int val, string msg);
        void UpdateProgressAsinc(int max, int val, string msg);
        
        void StopProgress();

        void Show(bool isVisible);
        void ShowAsinc(bool isVisible);

        void Show2(bool isVisible);

        void IsIndeterminate(bool isIndeterminate);
        void IsIndeterminate2(bool isIndeterminate);
    }
}
