/*
 * Managed helpers for native interop types, kept as static members of Module1. One group empties
 * single-pointer slots, copies eight-byte slots or moves eight-byte elements. Another wraps
 * GCHandles so native structures can reach ribbon items, timers, dictionaries, strings and
 * watchers, normally in the order Alloc, then Set, then Get, then Free. A third drives the
 * web-service wrapper held in the static field afa: its info-center and balloon handlers read the
 * shared flag aez. The rest records module startup and shutdown in static fields such as agk, agb,
 * agj, agi, agl and ago, which the exit and unload routines read and clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Autodesk;
using Autodesk.Internal.InfoCenter;
using Autodesk.Windows;

internal partial class Module1
{
  /// <summary>
  /// The byte length given to memmove is count * 8, so count 3 moves 24 bytes; count 0 moves
  /// nothing.
  /// </summary>
  internal static unsafe void CopyMemoryBlock(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
  {
    Module1.memmove(toObj, fromObj, count * 8UL);
  }

  internal static unsafe void @delete(void* pointer, void* size)
  {
  }

  internal static unsafe void* DisposeFilterOperatorSlot(bs* self, uint flags)
  {
    FilterOperatorAndTextString* filterOperator = *(FilterOperatorAndTextString**) self;
    if (filterOperator != null)
    {
      Module1.bah(filterOperator);
      Module1.@delete(filterOperator, (void*) 32UL);
    }
    *(long*) self = 0L;
    // Bit 0 of flags decides whether the slot's own eight-byte storage is released as well: flags
    // 0 only empties it, flags 1 also hands self to @delete.
    if ((flags & 1U) != 0U)
      Module1.@delete(self, (void*) 8UL);
    return self;
  }

  /// <summary>
  /// Same arithmetic as CopyMemoryBlock: count 2 moves 16 bytes.
  /// </summary>
  internal static unsafe void CopyMemoryRegion(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
  {
    Module1.memmove(toObj, fromObj, count * 8UL);
  }

  internal static unsafe void ReleaseCrsValueSlot(crs.cv* self)
  {
  }

  /// <summary>
  /// An empty slot returns at once and is left unchanged. Otherwise the pointee is passed to ajf,
  /// the stored address is passed to bce, and the slot is zeroed so a repeated call becomes a
  /// no-op.
  /// </summary>
  internal static unsafe void ReleaseCrsObjectSlot(crs.co* self)
  {
    ulong proxyLinkPointerOrNull = (ulong) *(long*) self;
    if (proxyLinkPointerOrNull == 0UL)
      return;
    Block16Bytes08* proxyLink = (Block16Bytes08*) proxyLinkPointerOrNull;
    Module1.ajf((std.cg*) proxyLink);
    Module1.bce((void*) *(long*) self);
    *(long*) self = 0L;
  }

  /// <summary>
  /// Copies only the first eight bytes of source into target and returns target so calls can be
  /// chained.
  /// </summary>
  internal static unsafe std.cd* CopyStdCgToCd(std.cg* source, std.cd* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  internal static unsafe void ReleaseCrsCySlot(crs.cy* self)
  {
  }

  internal static unsafe void ReleaseStdDcSlot(std.dc* self)
  {
  }

  internal static unsafe void ReleaseRawBuffer(ulong count, void* buffer)
  {
  }

  internal static unsafe void ReleaseStdDzSlot(Block24Bytes01* self)
  {
  }

  internal static unsafe void ReleaseCrsEaSlot(crs.ea* self)
  {
  }

  internal static unsafe void ReleaseCrsEdSlot(crs.ed* self)
  {
  }

  /// <summary>
  /// Same eight-byte copy as CopyStdCgToCd, applied to the df and ce types.
  /// </summary>
  internal static unsafe std.ce* CopyStdDfToCe(std.df* source, std.ce* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  /// <summary>
  /// Same slot pattern as DisposeFilterOperatorSlot: the owned object goes to bdk and is released
  /// with size 32. The slot is zeroed, and bit 0 of flags also releases self.
  /// </summary>
  internal static unsafe void* DisposeScheduleFieldGroup(eb* self, uint flags)
  {
    ScheduleFieldGroup* fieldGroup = *(ScheduleFieldGroup**) self;
    if (fieldGroup != null)
    {
      Module1.bdk(fieldGroup);
      Module1.@delete(fieldGroup, (void*) 32UL);
    }
    *(long*) self = 0L;
    if ((flags & 1U) != 0U)
      Module1.@delete(self, (void*) 8UL);
    return self;
  }

  internal static unsafe void ReleaseCrsCuSlot(crs.cu* self)
  {
  }

  /// <summary>
  /// Same eight-byte copy as CopyStdDfToCe.
  /// </summary>
  internal static unsafe std.ce* CopyStdDfToCeAlt(std.df* source, std.ce* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  /// <summary>
  /// Same as ReleaseCrsObjectSlot, except that the pointee goes to akr; a zero slot returns before
  /// any call.
  /// </summary>
  internal static unsafe void ReleaseCrsCrSlot(crs.cr* self)
  {
    ulong proxyLinkPointerOrNull = (ulong) *(long*) self;
    if (proxyLinkPointerOrNull == 0UL)
      return;
    Block16Bytes09* proxyLink = (Block16Bytes09*) proxyLinkPointerOrNull;
    Module1.akr((std.df*) proxyLink);
    Module1.bce((void*) *(long*) self);
    *(long*) self = 0L;
  }

  internal static unsafe void ReleaseCrsCzSlot(crs.cz* self)
  {
  }

  internal static unsafe void ReleaseStdDhSlot(std.dh* self)
  {
  }

  internal static unsafe void ReleaseStdDiSlot(std.di* self)
  {
  }

  /// <summary>
  /// Returns the callee's result unchanged, so true or false comes entirely from
  /// getBuiltInParamIdNameFromValue.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetBuiltInParamIdName(int id, AString* name)
  {
    return Module1.getBuiltInParamIdNameFromValue(id, name);
  }

  /// <summary>
  /// Unlike the slot disposers, bcd runs on self itself rather than on a stored pointer. Bit 0 of
  /// flags then decides whether self's eight bytes are released.
  /// </summary>
  internal static unsafe void* DisposeProxyLink(ei* self, uint flags)
  {
    Module1.bcd((ProxyLink*) self);
    if ((flags & 1U) != 0U)
      Module1.@delete(self, (void*) 8UL);
    return self;
  }

  internal static unsafe void DisposeParamChangedObserver(ParametersProviderParameterChangedNativeObserver* self)
  {
    Module1.alq((ej*) self);
  }

  /// <summary>
  /// Forwards the native event pointer to the static managed notifier; the observer instance self
  /// is not read here.
  /// </summary>
  internal static unsafe void RaiseParamChangedEvent(ParametersProviderParameterChangedNativeObserver* self, ParametersProviderParameterChangedEvent* @event)
  {
    UIFrameworkServices.ParametersProviderParameterChangedNETEvent.notifyParameterEvent(@event);
  }

  internal static unsafe void DisposeParamRegistrationObserver(ParametersProviderRegistrationNativeObserver* self)
  {
    Module1.alz((el*) self);
  }

  /// <summary>
  /// Same forwarding as RaiseParamChangedEvent, sent to the registration notifier.
  /// </summary>
  internal static unsafe void RaiseParamRegistrationEvent(ParametersProviderRegistrationNativeObserver* self, ParametersProviderRegistrationEvent* @event)
  {
    UIFrameworkServices.ParametersProviderRegistrationNETEvent.notifyRegistrationChanged(@event);
  }

  /// <summary>
  /// Releases the owned object with size 64 after bfj and zeroes the slot. This method takes no
  /// flags, so the slot's own storage is never released here.
  /// </summary>
  internal static unsafe void DisposeParamDefComboParams(eq* self)
  {
    ParamDefComboNestedParams* defComboNestedParams = *(ParamDefComboNestedParams**) self;
    if (defComboNestedParams != null)
    {
      Module1.bfj(defComboNestedParams);
      Module1.@delete(defComboNestedParams, (void*) 64UL);
    }
    *(long*) self = 0L;
  }

  internal static unsafe void CopyMemoryBlockForward(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
  {
    Module1.memmove(toObj, fromObj, count * 8UL);
  }

  internal static unsafe void ReleaseRawBufferAlt(ulong count, void* buffer)
  {
  }

  /// <summary>
  /// Same pattern as DisposeParamDefComboParams, with bgu and a 16-byte size.
  /// </summary>
  internal static unsafe void DisposeRecentFilePresenter(ew* self)
  {
    RecentFilePresenter* recentFilePresenter = *(RecentFilePresenter**) self;
    if (recentFilePresenter != null)
    {
      Module1.bgu(recentFilePresenter);
      Module1.@delete(recentFilePresenter, (void*) 16UL);
    }
    *(long*) self = 0L;
  }

  internal static unsafe void SetCmdUIChecked(c.CTestCmdUIChecked* self, int value)
  {
  }

  internal static unsafe void SetCmdUICheckedState(c.CTestCmdUIChecked* self, int value)
  {
  }

  internal static unsafe void SetCmdUIText(c.CTestCmdUIChecked* self, char* text)
  {
  }

  internal static unsafe void ReleaseExBuffer(ex* self)
  {
    Module1.@delete((void*) *(long*) self, (void*) 8UL);
    *(long*) self = 0L;
  }

  internal static unsafe void ReleaseCrsEeSlot(crs.ee* self)
  {
  }

  internal static unsafe void ReleaseCrsCnSlot(crs.cn* self)
  {
  }

  /// <summary>
  /// Same eight-byte copy as CopyStdCgToCd.
  /// </summary>
  internal static unsafe std.cd* CopyStdCgToCdAlt(std.cg* source, std.cd* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  /// <summary>
  /// Fetches the app info for type through bij and keeps it only when bbh accepts it against bif();
  /// any other object is treated as null. When pAppInfo is non-null it receives the same value that
  /// is returned, including null.
  /// </summary>
  internal static unsafe DesignOptionMgr* FindDesignOptionMgr(ADocument* pDoc, AppInfoType type, DesignOptionMgr** pAppInfo)
  {
    AObject* appInfo = (AObject*) Module1.bij(pDoc, type);
    DesignOptionMgr* designOptionMgr;
    if (appInfo != null && Module1.bbh(appInfo, Module1.bif()))
      designOptionMgr = (DesignOptionMgr*) appInfo;
    else
      designOptionMgr = null;
    if (pAppInfo != null)
      *pAppInfo = designOptionMgr;
    return designOptionMgr;
  }

  /// <summary>
  /// Identical to FindDesignOptionMgr except that the lookup goes through bii instead of bij.
  /// </summary>
  internal static unsafe DesignOptionMgr* FindDesignOptionMgrAlt(ADocument* pDoc, AppInfoType type, DesignOptionMgr** pAppInfo)
  {
    AObject* appInfo = (AObject*) Module1.bii(pDoc, type);
    DesignOptionMgr* designOptionMgr;
    if (appInfo != null && Module1.bbh(appInfo, Module1.bif()))
      designOptionMgr = (DesignOptionMgr*) appInfo;
    else
      designOptionMgr = null;
    if (pAppInfo != null)
      *pAppInfo = designOptionMgr;
    return designOptionMgr;
  }

  internal static unsafe void ReleaseBufferBlock(ulong count, void* buffer)
  {
  }

  internal static unsafe void RegisterExitCallback()
  {
    // Registers aqd with _atexit_m so it runs during exit processing.
    Module1._atexit_m((delegate*<void>) &aqd);
  }

  internal static unsafe void ReleaseStdDeSlot(std.de* self)
  {
  }

  internal static unsafe void ReleaseStdDtBxty(std.dt._Bxty* self)
  {
  }

  /// <summary>
  /// Fills self from pString through amy and returns self, including when self is null.
  /// </summary>
  internal static unsafe AString* InitAStringFromString(AString* self, string pString)
  {
    ATL.aw* objPtr = (ATL.aw*) self;
    bool initialized = false;
    try
    {
      // A null self is marked as handled, so the finally block frees nothing. Only an exception
      // from amy leaves initialized false and triggers the @delete.
      if (self == null)
      {
        initialized = true;
      }
      else
      {
        Module1.amy((ATL.aw*) self, pString);
        initialized = true;
      }
    }
    finally
    {
      if (!initialized)
        Module1.@delete(objPtr, self);
    }
    return self;
  }

  /// <summary>
  /// Same slot pattern, with bnl and a 4-byte size.
  /// </summary>
  internal static unsafe void DisposeJournalMute(hb* self)
  {
    JournalMgrBase.Mute* mutePtr = *(JournalMgrBase.Mute**) self;
    if (mutePtr != null)
    {
      Module1.bnl(mutePtr);
      Module1.@delete(mutePtr, (void*) 4UL);
    }
    *(long*) self = 0L;
  }

  internal static unsafe void ReleaseCrsHfSlot(crs.hf* self)
  {
  }

  /// <summary>
  /// Same as ReleaseCrsObjectSlot, with ark run on the pointee before bce.
  /// </summary>
  internal static unsafe void ReleaseCrsHdSlot(crs.hd* self)
  {
    ulong proxyLinkPointerOrNull = (ulong) *(long*) self;
    if (proxyLinkPointerOrNull == 0UL)
      return;
    Block16Bytes01* proxyLink = (Block16Bytes01*) proxyLinkPointerOrNull;
    Module1.ark((std.ho*) proxyLink);
    Module1.bce((void*) *(long*) self);
    *(long*) self = 0L;
  }

  internal static unsafe void ReleaseCrsHiSlot(crs.hi* self)
  {
  }

  /// <summary>
  /// Same eight-byte copy, applied to the ho and hg types.
  /// </summary>
  internal static unsafe std.hg* CopyStdHoToHg(std.ho* source, std.hg* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  /// <summary>
  /// Equality comes only from bnk on the two strings; self is not read.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAStringEquality(std.hn* self, AString* _Left, AString* _Right)
  {
    return Module1.bnk(_Left, _Right);
  }

  /// <summary>
  /// Stores the address of value, not its contents, so the slot is only valid while that AString
  /// stays alive.
  /// </summary>
  internal static unsafe Block8Bytes07* AssignAStringPointer(Block8Bytes07* self, AString* value)
  {
    *(long*) self = (long) value;
    return self;
  }

  internal static unsafe void ReleaseStdHpSlot(std.hp* self)
  {
  }

  internal static unsafe void ReleaseStdHrSlot(std.hr* self)
  {
  }

  internal static unsafe void ReleaseRawBufferThird(ulong count, void* buffer)
  {
  }

  internal static unsafe void DisposeParamStorage(du* self)
  {
    ParamStorage* paramStorage = *(ParamStorage**) self;
    if (paramStorage != null)
    {
      Module1.bot(paramStorage);
      Module1.bos((void*) paramStorage);
    }
    *(long*) self = 0L;
  }

  /// <summary>
  /// Same address store as AssignAStringPointer.
  /// </summary>
  internal static unsafe Block8Bytes06* AssignAStringPointerAlt(Block8Bytes06* self, AString* value)
  {
    *(long*) self = (long) value;
    return self;
  }

  /// <summary>
  /// Same eight-byte copy, applied to the ij type and the eight-byte block.
  /// </summary>
  internal static unsafe Block8Bytes01* CopyStdIjToIa(std.ij* source, Block8Bytes01* target)
  {
    *(long*) target = *(long*) source;
    return target;
  }

  internal static unsafe void ReleaseStdIkSlot(std.ik* self)
  {
  }

  internal static unsafe void ReleaseStdIlSlot(std.il* self)
  {
  }

  /// <summary>
  /// True only for a negative bby result. If bby returns -1 the answer is true; if it returns 0 for
  /// equal strings the answer is false, so the test gives a strict ordering.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFirstStringLess(AStringLessWithCase* self, AString* first, AString* second)
  {
    return Module1.bby(first, Module1.azw(second)) < 0;
  }

  /// <summary>
  /// When a wrapper exists and aez is not yet set, auh runs first. If aez is still false after
  /// that, FullUrl is left as the caller set it. Otherwise FullUrl is built by avh from the
  /// requested product line and release.
  /// </summary>
  internal static unsafe void OnRequestExchangeButtonUrl(object sender, RequestExchangeButtonUrlEventArgs args)
  {
    if (Module1.afa != null && !Module1.aez)
      Module1.auh(Module1.afa);
    if (!Module1.aez)
      return;
    args.FullUrl = Module1.avh(Module1.afa, args.ProductLine, args.Release);
  }

  /// <summary>
  /// With no wrapper nothing happens. While aez is false, auh and then avc run before ave; once aez
  /// is set, only ave runs.
  /// </summary>
  internal static unsafe void OnInfoCenterRefresh(object sender, EventArgs args)
  {
    if (Module1.afa == null)
      return;
    if (!Module1.aez)
    {
      Module1.auh(Module1.afa);
      Module1.avc(Module1.afa);
    }
    Module1.ave(Module1.afa);
  }

  /// <summary>
  /// Depth-first search in which each item is checked before its children, and the first match
  /// wins. For items [A(children B, C), D] and id "C", A fails, the recursion checks B and then C,
  /// and C is returned without visiting D. Returns null when nothing matches or the collection is
  /// empty.
  /// </summary>
  internal static unsafe Autodesk.Windows.RibbonItem FindRibbonItemById(UIFrameworkServices.WebServiceWrapperImp* self, string id, RibbonItemCollection items)
  {
    for (int index = 0; index < items.Count; ++index)
    {
      RibbonMenuItem ribbonMenuItem = (RibbonMenuItem) items[index];
      if (ribbonMenuItem.Id == id)
        return ribbonMenuItem;
      RibbonItem ribbonItem = Module1.FindRibbonItemById(self, id, ribbonMenuItem.Items);
      if (ribbonItem != null)
        return ribbonItem;
    }
    return null;
  }

  /// <summary>
  /// Shows the Info balloon between the aul and aup calls, with a zero handle argument.
  /// </summary>
  internal static unsafe void ShowNoBalloonMessage(UIFrameworkServices.WebServiceWrapperImp* self)
  {
    Module1.aul(self);
    Module1.avk(self, UIFrameworkServices.WebServiceWrapperImp.BalloonType.Info, IntPtr.Zero);
    Module1.aup(self);
  }

  /// <summary>
  /// Same bracket as ShowNoBalloonMessage, but ave runs before the SignIn balloon is shown.
  /// </summary>
  internal static unsafe void ShowBalloonMessage(UIFrameworkServices.WebServiceWrapperImp* self)
  {
    Module1.aul(self);
    Module1.ave(self);
    Module1.avk(self, UIFrameworkServices.WebServiceWrapperImp.BalloonType.SignIn, IntPtr.Zero);
    Module1.aup(self);
  }

  /// <summary>
  /// Calls aum and then auq on the wrapper.
  /// </summary>
  internal static unsafe void ResetWebServiceState(UIFrameworkServices.WebServiceWrapperImp* self)
  {
    Module1.aum(self);
    Module1.auq(self);
  }

  internal static unsafe void StopWebServiceWrapper(UIFrameworkServices.WebServiceWrapperImp* self)
  {
    Module1.aur(self);
  }

  internal static unsafe void UpdateBalloonState(UIFrameworkServices.WebServiceWrapperImp* self)
  {
    // When aut reports true, the SessionExpire balloon is shown and auq follows; otherwise only
    // aur runs.
    if (Module1.aut(self))
    {
      Module1.avk(self, UIFrameworkServices.WebServiceWrapperImp.BalloonType.SessionExpire, IntPtr.Zero);
      Module1.auq(self);
    }
    else
      Module1.aur(self);
  }

  internal static unsafe void OnBalloonStateChanged(object sender, EventArgs e)
  {
    // Ignores sender and always acts on the static wrapper afa.
    Module1.UpdateBalloonState(Module1.afa);
  }

  /// <summary>
  /// Runs aug on the wrapper. Bit 0 of flags then decides whether its 224 bytes are released.
  /// </summary>
  internal static unsafe void* DisposeWebServiceWrapper(UIFrameworkServices.WebServiceWrapperImp* self, uint flags)
  {
    Module1.aug(self);
    if ((flags & 1U) != 0U)
      Module1.@delete(self, (void*) 224UL);
    return self;
  }

  /// <summary>
  /// The slot holds a GCHandle as a raw 64-bit value; converting it back and reading Target gives
  /// the object. A null target returns null, and an object of another type throws
  /// InvalidCastException.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Autodesk.Windows.RibbonItem GetRibbonItemFromHandle(iv* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (Autodesk.Windows.RibbonItem) gcHandle.Target;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeRibbonItemHandle(iv* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  /// <summary>
  /// Same lookup as GetRibbonItemFromHandle, cast to RibbonCommandItem.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RibbonCommandItem GetRibbonCommandItemFromHandle(iw* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonCommandItem) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetRibbonCommandItemFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RibbonCommandItem GetRibbonCommandItemFromHandleAlt(iw* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonCommandItem) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeRibbonCommandItemHandle(iw* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  internal static unsafe RibbonMenuItem GetRibbonMenuItemFromHandle(ix* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonMenuItem) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetRibbonMenuItemFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RibbonMenuItem GetRibbonMenuItemFromHandleAlt(ix* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonMenuItem) gcHandle.Target;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeRibbonMenuItemHandle(ix* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  internal static unsafe InfoToolbar GetInfoToolbarFromHandle(iy* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (InfoToolbar) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetInfoToolbarFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe InfoToolbar GetInfoToolbarFromHandleAlt(iy* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (InfoToolbar) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeInfoToolbarHandle(iy* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  internal static unsafe Dictionary<string, RibbonItem> GetRibbonItemDictionaryFromHandle(iz* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (Dictionary<string, RibbonItem>) gcHandle.Target;
  }

  /// <summary>
  /// Replaces the target of a handle that already exists, so AllocRibbonItemDictionaryHandle must
  /// have run first; the handle value in the slot is not changed.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe iz* SetRibbonItemDictionaryHandle(iz* handle, Dictionary<string, RibbonItem> value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeRibbonItemDictionaryHandle(iz* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  /// <summary>
  /// Allocates a normal, unpinned handle with a null target and writes it into the slot. Whatever
  /// the slot held before is overwritten without being freed.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe iz* AllocRibbonItemDictionaryHandle(iz* handle)
  {
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  [SecuritySafeCritical]
  internal static unsafe DispatcherTimer GetDispatcherTimerFromHandle(ja* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (DispatcherTimer) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetDispatcherTimerFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe DispatcherTimer GetDispatcherTimerFromHandleAlt(ja* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (DispatcherTimer) gcHandle.Target;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe ja* SetDispatcherTimerHandle(ja* handle, DispatcherTimer value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeDispatcherTimerHandle(ja* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe ja* AllocDispatcherTimerHandle(ja* handle)
  {
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  [SecuritySafeCritical]
  internal static unsafe ValueType GetValueTypeFromHandle(jb* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (ValueType) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetValueTypeFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe ValueType GetValueTypeFromHandleAlt(jb* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (ValueType) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe jb* SetValueTypeHandle(jb* handle, ValueType value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeValueTypeHandle(jb* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  internal static unsafe UIFrameworkServices.Watcher GetWatcherFromHandle(jc* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (UIFrameworkServices.Watcher) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetWatcherFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe UIFrameworkServices.Watcher GetWatcherFromHandleAlt(jc* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (UIFrameworkServices.Watcher) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe jc* SetWatcherHandle(jc* handle, UIFrameworkServices.Watcher value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeWatcherHandle(jc* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe jc* AllocWatcherHandle(jc* handle)
  {
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  [SecuritySafeCritical]
  internal static unsafe WebServicesLoginButton GetWebServicesLoginButtonFromHandle(jd* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (WebServicesLoginButton) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetWebServicesLoginButtonFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe WebServicesLoginButton GetWebServicesLoginButtonFromHandleAlt(jd* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (WebServicesLoginButton) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe jd* SetWebServicesLoginButtonHandle(jd* handle, WebServicesLoginButton value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeWebServicesLoginButtonHandle(jd* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe jd* AllocWebServicesLoginButtonHandle(jd* handle)
  {
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  [SecuritySafeCritical]
  internal static unsafe string GetStringFromHandle(je* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (string) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe je* SetStringHandle(je* handle, string value)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Target = value;
    return handle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeStringHandle(je* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe je* AllocStringHandle(je* handle)
  {
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(null);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  /// <summary>
  /// Same lookup as the other Get methods, cast to RibbonItemCollection.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RibbonItemCollection GetRibbonItemCollectionFromHandle(iu* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonItemCollection) gcHandle.Target;
  }

  /// <summary>
  /// Identical to GetRibbonItemCollectionFromHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe RibbonItemCollection GetRibbonItemCollectionFromHandleAlt(iu* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    return (RibbonItemCollection) gcHandle.Target;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeRibbonItemCollectionHandle(iu* handle)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) handle);
    gcHandle.Free();
    *(long*) handle = 0L;
  }

  /// <summary>
  /// Allocates a second, independent handle to the same collection rather than copying the handle
  /// value. Each slot can then be freed on its own without invalidating the other.
  /// </summary>
  [SpecialName]
  internal static unsafe iu* AssignRibbonItemCollectionHandle(iu* handle, iu* source)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr((void*) *(long*) source);
    IntPtr intPtr = (IntPtr) GCHandle.Alloc(gcHandle.Target);
    *(long*) handle = (long) intPtr.ToPointer();
    return handle;
  }

  /// <summary>
  /// The self-assignment guard matters because aqr runs on self before axp copies from _Right; when
  /// both are the same, that first step would change the source before the copy.
  /// </summary>
  internal static unsafe Block32Bytes03* AssignStdDd(Block32Bytes03* self, Block32Bytes03* _Right)
  {
    if (self != _Right)
    {
      Module1.aqr(self, true, 0UL);
      Module1.axp(self, _Right);
    }
    return self;
  }

  internal static void ThrowModuleLoadHandlerException(Exception innerException, Exception nestedException)
  {
    // Carries both the primary exception and the one raised while handling it.
    throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }

  internal static void ThrowModuleLoadError(string errorMessage)
  {
    throw new b.ModuleLoadException(errorMessage);
  }

  internal static void ThrowModuleLoadError(string errorMessage, Exception innerException)
  {
    throw new b.ModuleLoadException(errorMessage, innerException);
  }

  internal static void RegisterModuleUninitializer(EventHandler handler)
  {
    b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool __scrt_is_safe_for_managed_code()
  {
    // True only for reason values above 1; a reason of 0 or 1 returns false.
    return Module1.__scrt_native_dllmain_reason > 1U;
  }

  [SecuritySafeCritical]
  internal static unsafe int KeepAliveCookie(void* cookie)
  {
    GC.KeepAlive(int.MaxValue);
    return 0;
  }

  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShouldRunNativeShutdown()
  {
    // True in one of two cases. The first is axx true with agi false. The second is axy true with
    // ago false while the native startup state is still uninitialized. For example, axx true and
    // agi true fall through to the second case.
    return Module1.axx() && !Module1.agi || Module1.axy() && !Module1.ago && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNativeStartupComplete()
  {
    return Module1.agg;
  }

  /// <summary>
  /// Each Reset method sets one static field to 0, false or NotStarted.
  /// </summary>
  internal static void ResetAgk()
  {
    Module1.agk = 0;
  }

  internal static void ResetAgb()
  {
    Module1.agb = 0;
  }

  internal static void ResetAgm()
  {
    Module1.agm = false;
  }

  internal static void ResetAgn()
  {
    Module1.agn = b.Progress.NotStarted;
  }

  internal static void ResetAgd()
  {
    Module1.agd = b.Progress.NotStarted;
  }

  internal static void ResetAgp()
  {
    Module1.agp = b.Progress.NotStarted;
  }

  internal static void ResetAgf()
  {
    Module1.agf = b.Progress.NotStarted;
  }

  /// <summary>
  /// Reinterprets self as a string-handle slot, stores the failure message in it, and then calls
  /// ayb. The slot must already hold an allocated handle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe void OnAppDomainInitFailed(b.LanguageSupport* self)
  {
    Module1.SetStringHandle((je*) self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.ayb();
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void OnUnloadRegistrationFailed(b.LanguageSupport* self)
  {
    Module1.SetStringHandle((je*) self, "The C++ module failed to load during registration for the unload events.\n");
    Module1.RegisterModuleUninitializer(new EventHandler(Module1.OnModuleUnloading));
  }

  [SecurityCritical]
  internal static void RunAppExitCallback()
  {
    Module1._app_exit_callback();
  }

  /// <summary>
  /// Runs the exit callback first, then clears agi. _cexit runs only while agl is set; clearing agl
  /// and resetting the startup state makes a repeated call skip that step. ago is always cleared,
  /// and the method returns 0.
  /// </summary>
  [SecurityCritical]
  internal static unsafe int RunExitCallbackAndCleanup(void* cookie)
  {
    Module1._exit_callback();
    Module1.agi = false;
    if (Module1.agl)
    {
      Module1._cexit();
      Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
      Module1.agl = false;
    }
    Module1.ago = false;
    return 0;
  }

  /// <summary>
  /// Runs nothing unless agk is nonzero. Interlocked.Exchange sets agb to 1 and lets only the
  /// caller that saw 0 continue, so repeated unload events run the callback once.
  /// </summary>
  [PrePrepareMethod]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  internal static void OnModuleUnloading(object sender, EventArgs args)
  {
    if (Module1.agk != 0 && Interlocked.Exchange(ref Module1.agb, 1) == 0)
    {
      // The caller whose decrement brings agj to 0 also calls ays after the app exit callback. For
      // example, agj 2 becomes 1 and ays is skipped.
      bool isLastDomain = Interlocked.Decrement(ref Module1.agj) == 0;
      Module1.RunAppExitCallback();
      if (isLastDomain)
        Module1.ays();
    }
  }
}
