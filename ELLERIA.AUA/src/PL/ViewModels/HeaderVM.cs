/*
 * Holds two header text lines for the header view and keeps a reference to the MainWindowVM that
 * creates it.
 */
namespace ELLERIA.AUA.PL.ViewModels
{
    using GalaSoft.MvvmLight;

    public class HeaderVM : ViewModelBase
    {
        #region Fields
        
        private string _header1;
        private string _header2;
        
        private readonly MainWindowVM _parent;

        #endregion

        #region Properties
        
        /// <summary>
        /// Set raises PropertyChanged only when the new text differs, so bound header labels
        /// refresh on real changes alone.
        /// </summary>
        public string Header1 { get => _header1; set => Set(ref _header1, value); }
        public string Header2 { get => _header2; set => Set(ref _header2, value); }

        #endregion
        
        #region Constructors

        public HeaderVM(MainWindowVM parent)
        {
            _parent = parent;
        }

        #endregion
    }
}
