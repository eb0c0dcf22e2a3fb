using System.Runtime.CompilerServices;

using CommunityToolkit.Mvvm.Input;

namespace RENTERIX.PL.ViewModels
{
/// <summary>
/// Представляет модель представления для проблем с лицензией.
/// </summary>
public class LicenseIssueVM : BaseDialogVM
{
  /// <summary>
  /// Возвращает или задает сообщение.
  /// </summary>
  public string Message { get; set; }


  /// <summary>
  /// Возвращает или задает команду RelayCommand для BeltatraRef.
  /// </summary>
  public RelayCommand BeltatraRefCmd { get; private set; }


  /// <summary>
  /// Возвращает или задает команду RelayCommand для ShowBeltatraLicense.
  /// </summary>
  public RelayCommand ShowBeltatraLicenseCmd { get; private set; }


  /// <summary>
  /// Both commands are always executable, because their Can methods return true.
  /// </summary>
  private void _initCommands()
  {
    this.BeltatraRefCmd = new RelayCommand(() => this.OnBeltatraRef(), () => this.CanBeltatraRef());
    this.ShowBeltatraLicenseCmd = new RelayCommand(() => this.OnShowBeltatraLicense(), () => this.CanShowBeltatraLicense());
  }

  private void OnBeltatraRef() { }

  private bool CanBeltatraRef()
  {
    return true;
  }

  /// <summary>
  /// Opens the licence runtime's registration form.
  /// </summary>
  private void OnShowBeltatraLicense()
  {
    Protect.ShowRegistrationForm();
  }
  /// <summary>
  /// Проверяет, можно ли отобразить лицензию.
  /// </summary>
  /// <returns>Возможно ли отображение лицензии</returns>
  private bool CanShowBeltatraLicense()
  {
    return true;
  }
  /// <summary>
  /// Инициализирует новый экземпляр класса <see cref="LicenseIssueVM"/>.
  /// </summary>
  /// <param name="message">Сообщение.</param>
  public LicenseIssueVM(string message) : base()
  {
    this.Message = message;
    this._initCommands();
  }
}
}
