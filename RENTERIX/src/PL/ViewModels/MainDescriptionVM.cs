using System.Windows;

using JALVORO.PL.ViewModels;
using RENTERIX.PL.Models;
using RENTERIX.Services;


namespace RENTERIX.PL.ViewModels
{
/// <summary>
/// Представляет модель представления для основного описания элемента.
/// </summary>
public class MainDescriptionVM : BaseVM
{
  private string _errMassege;
  public string ErrMassege
  {
    get => this._errMassege;
    set
    {
      // The comparison is by value, so setting the same text again raises no change notification.
      if (value == this._errMassege)
        return;

      this._errMassege = value;
      this.OnPropertyChanged(nameof(this.ErrMassege));
    }
  }

  /// <summary>
  /// Инициализирует новый экземпляр класса description-окна.
  /// </summary>
  public MainDescriptionVM() : base() { }
}
}
