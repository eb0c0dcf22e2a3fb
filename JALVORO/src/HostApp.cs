using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using log4net;
using log4net.Config;
using Microsoft.Extensions.DependencyInjection;
using JALVORO.MAIN;
using JALVORO.PL.ViewModels;
using JALVORO.PL.Views;
using JALVORO.RVT;
using RENTERIX.SL;
using HostVM = RENTERIX.PL.ViewModels.HostVM;
using HostView = RENTERIX.PL.Views.HostView;
using TCADCATCOM;
using TCADCATCOM.AL.CatalogError;
using TCADCATCOM.AL.CatalogWeb;
using TCADCATCOM.Modules.GenerateRvtFamily;
using TCADCATCOM.SL;

namespace JALVORO
{
	/// <summary>
	/// Revit entry point and service host; the static members hold the one running instance's
	/// services, windows and views for code that has no reference to it.
	/// </summary>
	public class HostApp : IHostApp, IExternalApplication
	{		
		private static IHostApp _iHstApp;
		private static IServiceProvider _services;
		private static RvtWindow _rvtMainWindow;
		private static RvtEvents _rvtAppEvents;
		private static Ribbon _rvtRibbon;
		private static HostVM _hostVM;
		// The pane's view is a WPF page; it is held as an object so that this class loads where WPF is missing.
		private static object _hostView;
		public static nint WinHandle;
		public static NativeWindow RvtNativeWindow;
		private readonly ILogSrv _log=null;
		public readonly string CURR_DIR=null;
		private static string _img_dir;
		public readonly string AppPath;
		public static IHostApp IHstApp
		{
			get
			{
				return _iHstApp;
			}
			set
			{
				_iHstApp = value;
			}
		}

		public static IServiceProvider Services
		{
			get
			{
				return _services;
			}
			private set
			{
				_services = value;
			}
		}

		public static RvtWindow RvtMainWindow
		{
			get
			{
				return _rvtMainWindow;
			}
			private set
			{
				_rvtMainWindow = value;
			}
		}

		public static RvtEvents RvtAppEvents
		{
			get
			{
				return _rvtAppEvents;
			}
			private set
			{
				_rvtAppEvents = value;
			}
		}

		public static Ribbon RvtRibbon
		{
			get
			{
				return _rvtRibbon;
			}
			private set
			{
				_rvtRibbon = value;
			}
		}

		public static HostVM HostVM
		{
			get
			{
				return _hostVM;
			}
			set
			{
				_hostVM = value;
			}
		}

		public static HostView HostView
		{
			get
			{
				return (HostView)_hostView;
			}
			set
			{
				_hostView = value;
			}
		}

		/// <summary>
		/// The order matters: the assembly folder is resolved before it becomes the process current
		/// directory, so relative paths used by logging setup resolve next to the add-in; the log
		/// service is taken once logging is set up, so that it finds the add-in's appender.
		/// </summary>
		public HostApp()
		{
			CURR_DIR = GetCurrentDir();
			AppPath = GetAppPath();
			Directory.SetCurrentDirectory(CURR_DIR);
			LogConfigure.Configure_4_Log();
			_log = LogSrv.Instance;
		}

		public Result OnShutdown(UIControlledApplication application)
		{
			((LogSrv)_log).Info("App Shutdown");
			return Result.Succeeded;
		}

		/// <summary>
		/// Returns Cancelled both when the execute check fails and when any init step throws, so
		/// Revit is told startup did not succeed.
		/// </summary>
		public Result OnStartup(UIControlledApplication application)
		{
			if (!RENTERIX.Protect.IsCanExecute(null))
			{
				MsgErr(ResourceDecryption.PayloadLoader.DecryptResourceString(322));
				return Result.Cancelled;
			}
			try
			{
				// HostInit must run first: it builds the service provider that GetService and
				// everything after it relies on.
				HostInit();
				RibbonInit(application);
				RevitInit(application);
				return Result.Succeeded;
			}
			catch (Exception ex)
			{
				((LogSrv)_log).Error(ResourceDecryption.PayloadLoader.DecryptResourceString(347), ex);
				return Result.Cancelled;
			}
		}

		private void RevitInit(UIControlledApplication application)
		{
			WinHandle = application.MainWindowHandle;
			RvtMainWindow = new RvtWindow(WinHandle);
			RvtAppEvents = new RvtEvents(application);
			RvtAppEvents.RegisterOnApplicationChange();
		}

		private void RibbonInit(UIControlledApplication application)
		{
			RvtRibbon = new Ribbon(application);
			RvtRibbon.Create();
		}

		/// <summary>
		/// Throws if called before HostInit, because Services is still null then.
		/// </summary>
		public T GetService<T>()
		{
			return Services.GetService<T>();
		}

		private void HostInit()
		{
			Services = _initAppServices();
			IHstApp = this;
			HostVM = GetService<HostVM>();
			HostView = GetService<HostView>();
		}

		private IServiceProvider _initAppServices()
		{
			return new ServiceCollection().AddSingleton(typeof(ILogSrv), typeof(LogSrv)).AddSingleton(typeof(HostVM), typeof(HostVM)).AddSingleton(typeof(HostView), typeof(HostView))
				.BuildServiceProvider();
		}

		/// <summary>
		/// The view model is returned even when the named panel window is not found; the dock
		/// pane's DataContext is only set when the handle is nonzero. U is the pane view's type, a WPF
		/// element; it is not constrained to one so that this class loads where WPF is missing.
		/// </summary>
		private T SetMainPanelView<T, U>()
		{
			T viewModel = GetService<T>();
			nint panelHandle = WindowHelper.FindInRevitMainWindow(ResourceDecryption.PayloadLoader.DecryptResourceString(1390));
			if (panelHandle != IntPtr.Zero)
			{
				((System.Windows.FrameworkElement)(object)(U)JALVORO.RVT.Events.DckPane.Control).DataContext = viewModel;
			}
			return viewModel;
		}

		public string GetCurrentDir()
		{
			return AssemblyDirectory;
		}

		public string GetAppPath()
		{
			return Assembly.GetExecutingAssembly().Location;
		}

		/// <summary>
		/// CodeBase is a file URI, so the path is unescaped to turn sequences such as %20 back into
		/// spaces before taking the folder.
		/// </summary>
		public static string AssemblyDirectory
		{
			get
			{
				string codeBase = Assembly.GetExecutingAssembly().CodeBase;
				UriBuilder uriBuilder = new UriBuilder(codeBase);
				string path = Uri.UnescapeDataString(uriBuilder.Path);
				return Path.GetDirectoryName(path);
			}
		}

		public static void MsgErr(string msg)
		{
			TaskDialog taskDialog = new TaskDialog(ResourceDecryption.PayloadLoader.DecryptResourceString(1414));
			taskDialog.MainInstruction = msg;
			taskDialog.MainIcon = TaskDialogIcon.TaskDialogIconNone;
			taskDialog.CommonButtons = TaskDialogCommonButtons.Ok;
			// Cancel is not among the shown buttons; only Ok is offered.
			taskDialog.DefaultButton = TaskDialogResult.Cancel;
			taskDialog.Show();
		}
		static HostApp()
		{
			_img_dir = ResourceDecryption.PayloadLoader.DecryptResourceString(1348);
		}
	}
	internal class Protect
	{
		internal static bool IsCanExecute()
		{
			return true;
		}
	}
}
