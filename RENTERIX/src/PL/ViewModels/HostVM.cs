using System.Windows.Threading;

using JALVORO.PL.ViewModels;
using JALVORO.PL.Views;
using RENTERIX.PL.Views;
using RENTERIX.RVT;
using RENTERIX.Services;

using static RENTERIX.AppEnvironment;

namespace RENTERIX.PL.ViewModels
{
/// <summary>
/// Представляет модель представления для хоста.
/// </summary>
public class HostVM : BaseVM
{
  /// <summary>
  /// Возвращает или задает обработчик запросов Revit.
  /// </summary>
  public RvtRequestHandler RvtHandler { get; set; }

  /// <summary>
  /// Возвращает или задает провайдер данных Revit.
  /// </summary>
  public RvtDataProvider RvtDataProvider { get; set; }

  /// <summary>
  /// Возвращает или задает хост-диспетчер.
  /// </summary>
  public Dispatcher HostDispatcher { get; set; }

  /// <summary>
  /// Возвращает или задает основное представление панели.
  /// </summary>
  public BaseView MainPanelView { get => (BaseView)_mainPanelView; set => _mainPanelView = value; }

  // The view is a WPF control; it is held as an object so that this class loads where WPF is missing.
  private object _mainPanelView;

  /// <summary>
  /// Инициализирует новый экземпляр класса <see cref="HostVM"/>.
  /// </summary>
  public HostVM()
  {
  }

  /// <summary>
  /// Инициализирует новый экземпляр класса <see cref="HostVM"/> указанным событием, обработчиком и диспетчером.
  /// </summary>
  /// <param name="exEvent">Внешнее событие Revit.</param>
  /// <param name="handler">Обработчик запросов Revit.</param>
  /// <param name="dispatcher">Диспетчер хоста.</param>
  public HostVM(Autodesk.Revit.UI.ExternalEvent exEvent, RvtRequestHandler handler, Dispatcher dispatcher)
  {
    // The Revit external event, the request handler and the dispatcher are combined into one model
    // handler, so requests from the panel can reach Revit through that handler. Only this
    // constructor sets GemsModelHandler; the parameterless one leaves it unset.
    this.GemsModelHandler =
      new GemsModelHandler(handler, exEvent, dispatcher);
  }
  /// <summary>
  /// Метод _initCommands вызывается из конструкторов ViewModels как правило.
  /// </summary>
  private void _initCommands() { }
}
}
