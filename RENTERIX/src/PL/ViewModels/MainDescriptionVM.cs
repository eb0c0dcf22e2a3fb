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
  private string _errMessage;
  public string ErrMessage
  {
    get => this._errMessage;
    set
    {
      // The comparison is by value, so setting the same text again raises no change notification.
      if (value == this._errMessage)
        return;

      this._errMessage = value;
      this.OnPropertyChanged(nameof(this.ErrMessage));
    }
  }

  /// <summary>
  /// Инициализирует новый экземпляр класса description-окна.
  /// </summary>
  public MainDescriptionVM() : base() { }
}
}
