/*
 * Lets dialog view models show a view in a modal HostDialogForm and close it again. ShowDialog
 * builds the form, sizes it from explicit values or from the current culture, and returns the
 * form's result. The OK, close and close-without-result commands all do the same thing: they close
 * that form. Because the form is stored only by ShowDialog, any close must come after it.
 */
using CommunityToolkit.Mvvm.Input;
using System.Globalization;
using JALVORO.PL.Views;
using HostDialogForm = RENTERIX.PL.Views.HostDialogForm;

namespace JALVORO.PL.ViewModels;

public class BaseDialogVM : BaseVM
{

    #region Private properties

    HostDialogForm _hostDlgForm;
    bool _dlgResult;

    #endregion

    /// <summary>
    /// Plain stored flag with no change notification. Nothing in this class sets it.
    /// </summary>
    public bool DlgResult
    {
        get => _dlgResult;
        set => _dlgResult = value;
    }

    /// <summary>
    /// Set by a dialog's own commands when the user made a choice, before they close it.
    /// </summary>
    public bool isAccepted { get; set; }

    #region Constructors
    public BaseDialogVM() : base()
    {
        // Runs before a derived constructor, so these commands exist before the derived class
        // creates its own.
        _initCommands();
    }
    #endregion


    #region Commands

    public RelayCommand OkCmd { get; private set; }
    public RelayCommand CloseCmd { get; private set; }
    public RelayCommand CloseWithoutResultCmd { get; private set; }

    private void _initCommands()
    {
        CloseWithoutResultCmd = new RelayCommand(OnCloseWithoutResult, CanCloseWithoutResult);
        OkCmd = new RelayCommand(OnOk, CanOk);
        CloseCmd = new RelayCommand(OnClose, CanClose);
    }
    private void OnCloseWithoutResult()
    {
        _close();
    }
    private bool CanCloseWithoutResult()
    {
        return true;
    }
    private void OnOk()
    {
        _close();
    }
    private bool CanOk()
    {
        return true;
    }
    private void OnClose()
    {
        _close();
    }
    private bool CanClose()
    {
        return true;
    }
    private void _close()
    {
        // Uses the form from the last ShowDialog. Before any ShowDialog the field is null and this
        // call throws a NullReferenceException.
        _hostDlgForm.Close();
    }

    public void Close()
    {
        _close();
    }
    #endregion



    public bool ShowDialog(BaseDialogView view, string title,
        int width = 700, int height = 450,
        bool isAutoSize = true,
        int minWidth = 700, int minHeight = 450,
        bool resizable = true)
    {
        // Each call replaces any earlier form, and auto size overrides the width and height
        // arguments.
        _hostDlgForm = new()
        {
            eHost = { Child = view },
            Text = title,
            Width = isAutoSize ? getAutoWidth() : width,
            Height = isAutoSize ? getAutoHeight() : height,
            MinimumSize = new System.Drawing.Size(minWidth, minHeight),
            FormBorderStyle = resizable ? System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.FixedDialog
        };

        // The view is the form's content; the form shows it over the active window.
        return _hostDlgForm._ShowDialogTrue(view);
    }
    private int getAutoWidth()
    {
        string italian = "it-IT";
        string ukrainian = "uk-UA";
        CultureInfo sysCulture = CultureInfo.CurrentCulture;

        // Only exact culture names match: it-IT gives 870, uk-UA gives 800, and any other, such as
        // it-CH or en-US, gives 700.
        switch (sysCulture.Name)
        {
            case var culture when culture == italian:
                return 870;

            case var culture when culture == ukrainian:
                return 800;

            default:
                return 700;
        }
    }
    private int getAutoHeight()
    {
        string italian = "it-IT";
        string ukrainian = "uk-UA";
        CultureInfo sysCulture = CultureInfo.CurrentCulture;

        // Uses the same exact-name match as the width: it-IT gives 550, uk-UA gives 500, and
        // anything else gives 450.
        switch (sysCulture.Name)
        {
            case var culture when culture == italian:
                return 550;

            case var culture when culture == ukrainian:
                return 500;

            default:
                return 450;
        }
    }
}
