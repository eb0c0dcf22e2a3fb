/*
 * This is the Revit add-in entry class: it implements IExternalApplication, so Revit calls
 * OnStartup when it loads the add-in and OnShutdown when it closes, and both report
 * Result.Succeeded. Static properties expose objects shared across the add-in: service provider,
 * Revit window, application events, ribbon, and the host view model and view. Every one of these
 * getters returns null and every setter stores nothing, so callers must handle a null result.
 * Instance helpers return default values: null, or default(T).
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Autodesk.Revit.UI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;
using Newtonsoft.Json;
using TCADCATCOM;
using TCADCATCOM.SL;
using RENTERIX.PL.ViewModels;
using RENTERIX.PL.Views;
using RENTERIX.RVT;
using TCADPROGLIB;
using Ribbon = JALVORO.RVT.Ribbon;
using RvtEvents = JALVORO.RVT.RvtEvents;

namespace RENTERIX
{
    /// <summary>
    /// Revit creates this class with the public parameterless constructor and calls OnStartup and
    /// OnShutdown on that instance.
    /// </summary>
    public class HostApp : IHostApp, IExternalApplication// REVIT API - Entry Class
    {
        #region Private
        static IHostApp _iHstApp;
        static IServiceProvider _services;
        static RvtWindow _rvtMainWindow;
        static RvtEvents _rvtAppEvents;
        static Ribbon _rvtRibbon;
        private IHost _host;
        static HostVM _hostVM;
        static HostView _hostView;
        #endregion

        #region Public
        /// <summary>
        /// The setter discards its value, so IHstApp still reads null right after it is assigned.
        /// </summary>
        public static IHostApp IHstApp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// The setter is private, so only HostApp can assign Services; the getter returns null
        /// either way.
        /// </summary>
        public static IServiceProvider Services 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        public static RvtWindow RvtMainWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        public static RvtEvents RvtAppEvents
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        public static Ribbon RvtRibbon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        public static HostVM HostVM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public static HostView HostView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// nint is a native-sized integer, so this field is 32 or 64 bits wide to match the
        /// process.
        /// </summary>
        public static nint WinHandle;
        public static System.Windows.Forms.NativeWindow RvtNativeWindow;

        #region Private
        #region Fileds
        static string _img_dir = null;
        /// <summary>
        /// Being readonly, _log can be assigned only in a field initializer or a constructor.
        /// </summary>
        readonly TCADCATCOM.SL.ILogSrv _log;

        /// <summary>
        /// AppPath and CURR_DIR are readonly, so they are fixed once construction ends; GetAppPath
        /// and GetCurrentDir return null rather than reading these fields.
        /// </summary>
        public readonly string AppPath;
        public readonly string CURR_DIR;
        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        public HostApp()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result OnStartup(UIControlledApplication application)
        {
            return Result.Succeeded;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MsgErr(string msg)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevitInit(UIControlledApplication application)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RibbonInit(UIControlledApplication application)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetService<T>()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HostInit()
        {
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IServiceProvider _initAppServices()
        {
            return null;
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T SetMainPanelView<T, U>()
        {
            return default;
        }

        #region Helper methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentDir()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAppPath()
        {
            return null;
        }

        /// <summary>
        /// Get-only static property, so it can be read without a HostApp instance; it returns null.
        /// </summary>
        public static string AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        #endregion
        #endregion
    }
}
