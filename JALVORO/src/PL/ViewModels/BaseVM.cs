using System;

namespace JALVORO.PL.ViewModels;

/// <summary>
/// Shared base for view models: change notification plus an overridable disposal hook.
/// </summary>
public class BaseVM : CommunityToolkit.Mvvm.ComponentModel.ObservableObject,
                         IDisposable
{
    #region Private properties
    MainVM _parent;
    #endregion


    public MainVM Parent
    {
        get => _parent;
        set => _parent = value;
    }

    /// <summary>
    /// The way to Revit for the view model's requests; the host view model sets it.
    /// </summary>
    public RENTERIX.Services.GemsModelHandler GemsModelHandler { get; set; }

    #region IDisposable
    public void Dispose()
    {
        // Derived classes release resources by overriding Dispose(bool); the base releases
        // nothing.
        Dispose(disposing: true);
    }
    protected virtual void Dispose(bool disposing)
    { }
    #endregion
}
