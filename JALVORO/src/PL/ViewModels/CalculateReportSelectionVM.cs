/*
 * Dialog view model that records which element scope the user picked. Each of the three commands
 * sets isAccepted, stores a scope key in SelectionType and closes the dialog. Setting
 * SelectionType, from a command or from outside, also syncs three radio-button flags.
 */
using CommunityToolkit.Mvvm.Input;

using JALVORO.Common;
using JALVORO.DL;

namespace JALVORO.PL.ViewModels;

public partial class CalculateReportSelectionVM : BaseDialogVM
{
    #region Private Properties

    /// <summary>
    /// Scope key; only "selectedElement", "visibleElements" and "allProgectElements" match a radio
    /// button.
    /// </summary>
    private string _selectionType;
    private bool _isCheckedSelectedElement;
    private bool _isCheckedVisibleElements;
    private bool _isCheckedAllProjectElements;

    #endregion // Private


    #region Public Properties
    public string SelectionType
    {
        get => _selectionType;
        // The flags are updated after the SelectionType notification, so its listeners fire before
        // the radio buttons change.
        set { _selectionType = value; OnPropertyChanged(nameof(SelectionType)); selectRadioButton(_selectionType); }
    }

    void selectRadioButton(string selectedType)
    {
        // Clearing all three first keeps at most one checked; a null or unknown key leaves all
        // three false.
        IsCheckedSelectedElement    = false;
        IsCheckedVisibleElements    = false;
        IsCheckedAllProjectElements = false;

        switch(selectedType)
        {
            case "selectedElement":
            {
                IsCheckedSelectedElement = true;
                break;
            }
            case "visibleElements":
            {
                IsCheckedVisibleElements = true;
                break;
            }
            // Must match, letter for letter, the key OnAllProjectElements stores, since the
            // comparison is exact and case-sensitive.
            case "allProgectElements":
            {
                IsCheckedAllProjectElements = true;
                break;
            }
        }
    }

    public bool IsCheckedSelectedElement
    {
        get => _isCheckedSelectedElement;
        set
        {
            _isCheckedSelectedElement = value; OnPropertyChanged(nameof(IsCheckedSelectedElement));
        }
    }

    public bool IsCheckedVisibleElements
    {
        get => _isCheckedVisibleElements;
        set
        {
            _isCheckedVisibleElements = value; OnPropertyChanged(nameof(IsCheckedVisibleElements));
        }
    }

    public bool IsCheckedAllProjectElements
    {
        get => _isCheckedAllProjectElements;
        set
        {
            _isCheckedAllProjectElements = value; OnPropertyChanged(nameof(IsCheckedAllProjectElements));
        }
    }
    #endregion // Public

    #region Ctor
    public CalculateReportSelectionVM()
    {
        _initCommands();
    }
    #endregion // Ctor


    #region Public Commands

    public RelayCommand SelectedElementsCmd    { get; private set; }
    public RelayCommand VisibleElementsCmd     { get; private set; }
    public RelayCommand AllProjectElementsCmd  { get; private set; }

    #endregion // Public Commands



    #region Public Commands Methods

    void _initCommands()
    {
        SelectedElementsCmd     = new RelayCommand(OnSelectedElement, CanSelectedElement);
        VisibleElementsCmd      = new RelayCommand(OnVisibleElements, CanVisibleElements);
        AllProjectElementsCmd   = new RelayCommand(OnAllProjectElements, CanAllProjectElements);
    }

    void OnSelectedElement()
    {
        // isAccepted and SelectionType are set before Close, so both hold the choice once the
        // dialog has closed.
        isAccepted = true;
        SelectionType = "selectedElement";
        Close();
    }
    bool CanSelectedElement() => true;

    void OnVisibleElements()
    {
        isAccepted = true;
        SelectionType = "visibleElements";
        Close();
    }
    bool CanVisibleElements() => true;

    void OnAllProjectElements()
    {
        isAccepted = true;
        SelectionType = "allProgectElements";
        Close();
    }
    bool CanAllProjectElements() => true;

    #endregion // Methods
}
