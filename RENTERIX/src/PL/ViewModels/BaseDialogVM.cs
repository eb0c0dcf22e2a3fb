/*
 * Runs a WPF view as a modal dialog inside a Windows Forms host form, and bound commands close
 * that form. ShowDialog builds the host form, stores it in _hostDlgForm, sizes it by culture or by
 * its arguments, and then blocks in _ShowDialogTrue until the form closes. OkCmd, CloseCmd and
 * CloseWithoutResultCmd each hand a result to that form and then close it through its Dispatcher.
 * They therefore act only after ShowDialog has stored a form.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using JALVORO.PL.ViewModels;
using TCADCATCOM.DL.Models;
using Window = System.Windows.Window;

namespace RENTERIX.PL.ViewModels
{
    public class BaseDialogVM : BaseVM
    {
        #region Fields
        /// <summary>
        /// Assigned by ShowDialog; while it is null every command only returns and closes nothing.
        /// </summary>
        private Views.HostDialogForm _hostDlgForm;

        private bool _dlgResult;
        #endregion

        #region Properties

        #region UI Properties

        /// <summary>
        /// Only OnOk reads this value. True sends DialogResult.OK with a null second element to the
        /// host form, and false sends two nulls.
        /// </summary>
        public bool DlgResult
        {
            get { return _dlgResult; }
            set { _dlgResult = value; }
        }

        #endregion

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseDialogVM()
        {
            // The commands are created here so that they already exist when a view binds to OkCmd,
            // CloseCmd or CloseWithoutResultCmd.
            _initCommands();
        }

        #region Commands
        public RelayCommand OkCmd { get; private set; }

        public RelayCommand CloseCmd { get; private set; }

        public RelayCommand CloseWithoutResultCmd { get; private set; }
        #endregion

        #region Command Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _initCommands()
        {
            // Every CanExecute predicate returns true, so the three commands are always enabled,
            // and nothing here raises CanExecuteChanged.
            OkCmd = new RelayCommand(OnOk, CanOk);
            CloseCmd = new RelayCommand(OnClose, CanClose);
            CloseWithoutResultCmd = new RelayCommand(OnCloseWithoutResult, CanCloseWithoutResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCloseWithoutResult()
        {
            // This does the same as OnClose: it clears the host form's results with null and then
            // closes the form.
            _hostDlgForm?.SetDialogResults(null);
            _close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanCloseWithoutResult()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOk()
        {
            _hostDlgForm?.ProcessAndPassResults(DlgResult ? new object[] { System.Windows.Forms.DialogResult.OK, null } : new object[] { null, null });
            _close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanOk()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClose()
        {
            _hostDlgForm?.SetDialogResults(null);
            _close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanClose()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _close()
        {
            // The whole call is skipped when no host form exists. Otherwise CloseDialog is handed
            // to the form's Dispatcher.Invoke.
            _hostDlgForm?.Dispatcher.Invoke(new Action(_hostDlgForm.CloseDialog));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the view in a new host form and waits until it closes; true when it ended with OK.
        /// With isAutoSize the width and height follow the culture instead of the arguments.
        /// </summary>
        public bool ShowDialog(JALVORO.PL.Views.BaseDialogView view, string title, int width = 700, int height = 450, bool isAutoSize = true, int minWidth = 700, int minHeight = 450, bool resizable = true)
        {
            // Each call replaces _hostDlgForm, so the commands act on the form from the latest
            // call. Example: isAutoSize under culture it-IT gives 870 x 550, while MinimumSize
            // still comes from minWidth and minHeight, which default to 700 x 450.
            _hostDlgForm = new Views.HostDialogForm
            {
                eHost = { Child = view },
                Text = title,
                Width = isAutoSize ? getAutoWidth() : width,
                Height = isAutoSize ? getAutoHeight() : height,
                MinimumSize = new System.Drawing.Size(minWidth, minHeight),
                FormBorderStyle = resizable ? System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.FixedDialog,
            };
            return _hostDlgForm._ShowDialogTrue(view);
        }

        /// <summary>
        /// Italian and Ukrainian get wider and taller dialogs than the default 700 x 450.
        /// </summary>
        private int getAutoWidth()
        {
            return CultureInfo.CurrentCulture.Name switch { "it-IT" => 870, "uk-UA" => 800, _ => 700 };
        }

        private int getAutoHeight()
        {
            return CultureInfo.CurrentCulture.Name switch { "it-IT" => 550, "uk-UA" => 500, _ => 450 };
        }
        #endregion
    }
}
