// Namespaces that only `using` lines of the add-in name: no type of the build stands in them.
namespace JALVORO.PL.ModelViews { }
namespace JALVORO.PL.UICustomControls { }
namespace TCADCATCOM.AL.CatalogError { }
namespace TCADCATCOM.AL.CatalogWeb { }
namespace TCADCATCOM.Modules.GenerateRvtFamily { }
namespace TCADPROGLIB { }
namespace TCADCATCOM.Utils { }
namespace TCADCATCOM.DL { }
namespace TCADCATCOM.DL.Models { }
namespace TCADCATCOM.DL.Models.CalcSettings { }
namespace TCADCATCOM.BL { }
namespace TCADCATCOM.WinUI.Services { }
namespace CalcSysServices.Enums { }
namespace RENTERIX.Common { }
namespace RENTERIX.DL { }
namespace JALVORO.UL { }
namespace RENTERIX.Utils { }
