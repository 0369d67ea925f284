/*
 * Bridges native callers into managed objects. Each thunk takes a pointer to a generated wrapper
 * and passes the address of one of its interface slots to a resolver such as dxr or dws. It then
 * forwards its arguments to a method on the object that comes back, after converting ATL.fj*
 * values with dit and wrapping raw handles as IntPtr. Results return as 1-byte bools, ints or
 * enums. The MSCLR helpers write a GCHandle into a slot's first 32-bit word and read slots back
 * through the same resolvers, so a slot must be filled before any thunk reads it. The CSTD helpers
 * release or move two-word native structures.
 */
using System;
using System.Runtime.InteropServices;
using SnagitCommonDotNet;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;

// ReSharper disable InconsistentNaming
internal unsafe partial class Module1
{
    #region IToasterInterop

    /// <summary>
    /// Converts the three native strings with dit and wraps the raw icon pointer in an IntPtr, so a
    /// null icon pointer becomes IntPtr.Zero. It then calls ShowToaster on the object dyl resolves
    /// from m_toasterInterop. The clipboard text is converted first but passed as the last
    /// argument.
    /// </summary>
    internal static void djv(GeneratedClasses.CToasterInteropWrapper* b, ATL.fj* title, ATL.fj* body,
        void* iconHandle, ATL.fj* clipboardStr)
    {
        var iconHnd = new IntPtr(iconHandle);
        var t = dyl(&b->m_toasterInterop);
        var mdStr = dit(clipboardStr);
        var bodyStr = dit(body);
        var titleStr = dit(title);
        t.ShowToaster(titleStr, bodyStr, iconHnd, mdStr);
    }
    #endregion // IToasterInterop

    #region IShareHistoryInterop

    /// <summary>
    /// Resolves m_shareHistoryInterop with dyg and calls Refresh. No arguments cross the boundary,
    /// so nothing is converted.
    /// </summary>
    internal static void djz(GeneratedClasses.CShareHistoryInteropWrapper* b)
    {
        var t = dyg(&b->m_shareHistoryInterop);
        t.Refresh();
    }
    #endregion // IShareHistoryInterop

    #region IVideoFromImagesInterop

    /// <summary>
    /// Hands the state enum to OnCurrentStateChanged without translation, so the native value
    /// arrives unchanged in the managed handler.
    /// </summary>
    internal static void dkg(GeneratedClasses.CVideoFromImagesInteropWrapper* b, GeneratedEnums.VideoFromImagesStates.VideoFromImagesStates state)
    {
        var t = dxw(&b->m_videoFromImagesInterop);
        t.OnCurrentStateChanged(state);
    }
    /// <summary>
    /// Same pattern as dkg, but for a position change. Both thunks resolve the same
    /// m_videoFromImagesInterop slot through dxw.
    /// </summary>
    internal static void dkh(GeneratedClasses.CVideoFromImagesInteropWrapper* b, GeneratedEnums.VideoFromImagesPosition.VideoFromImagesPosition pos)
    {
        var t = dxw(&b->m_videoFromImagesInterop);
        t.OnCurrentImageChanged(pos);
    }
    #endregion // IVideoFromImagesInterop

    #region IRegistryConfig Interop

    /// <summary>
    /// Reads a boolean setting through the object dxr resolves. The U1 return marshalling hands it
    /// back to native code as a single byte: 1 for true, 0 for false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dkl(GeneratedClasses.CRegistryConfigWrapper* b, GeneratedEnums.BoolItem.BoolItem item)
    {
        var t = dxr(&b->m_registryConfigInterop);
        var result = t.GetValue(item);
        return result;
    }

    /// <summary>
    /// This overload is chosen by the item's enum type. Passing an IntItem selects the integer
    /// GetValue, and passing a BoolItem selects the bool version above, so native code picks the
    /// value kind by the enum it passes.
    /// </summary>
    internal static int dkl(GeneratedClasses.CRegistryConfigWrapper* b, GeneratedEnums.IntItem.IntItem item)
    {
        var t = dxr(&b->m_registryConfigInterop);
        var result = t.GetValue(item);
        return result;
    }

    /// <summary>
    /// The incoming single byte is read as true when it is nonzero, so any nonzero byte stores
    /// true.
    /// </summary>
    internal static void dkm(GeneratedClasses.CRegistryConfigWrapper* b, GeneratedEnums.BoolItem.BoolItem item, 
        [MarshalAs(UnmanagedType.U1)] bool value)
    {
        var t = dxr(&b->m_registryConfigInterop);
        t.SetValue(item, value);
    }
    /// <summary>
    /// Integer counterpart of the bool setter. The int travels unchanged to SetValue(IntItem, int).
    /// </summary>
    internal static void dkm(GeneratedClasses.CRegistryConfigWrapper* b, GeneratedEnums.IntItem.IntItem item, 
        int value)
    {
        var t = dxr(&b->m_registryConfigInterop);
        t.SetValue(item, value);
    }
    /// <summary>
    /// Only this overload converts its value with dit before calling SetValue. For example, a
    /// StringItem plus a native string reaches the string SetValue, while an IntItem plus 5 would
    /// have gone to the int overload instead.
    /// </summary>
    internal static void dkm(GeneratedClasses.CRegistryConfigWrapper* b, GeneratedEnums.StringItem.StringItem item,
        ATL.fj* value)
    {
        var t = dxr(&b->m_registryConfigInterop);
        var valueStr = dit(value);
        t.SetValue(item, valueStr);
    }
    /// <summary>
    /// Asks whether the key given by the path and root pair exists and returns the answer as a
    /// 1-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dkn(GeneratedClasses.CRegistryConfigWrapper* b,
        GeneratedEnums.RegistryKeyPath.RegistryKeyPath keyPath, GeneratedEnums.RegistryKeyRoot.RegistryKeyRoot keyRoot)
    {
        var t = dxr(&b->m_registryConfigInterop);
        return t.KeyExists(keyPath, keyRoot);
    }
    #endregion // IRegistryConfig Interop

    #region IOutputInstallerInterop

    /// <summary>
    /// Converts the package path with dit and passes it, with the byte-marshalled showUI flag, to
    /// InstallOutput on the object dxm resolves from m_outputInstallerInterop.
    /// </summary>
    internal static void dkr(GeneratedClasses.COutputInstallerInteropWrapper* b, ATL.fj* packageFilePath, [MarshalAs(UnmanagedType.U1)] bool showUI)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        var pkgFilePath = dit(packageFilePath);
        t.InstallOutput(pkgFilePath, showUI);
    }

    /// <summary>
    /// Converts the plugin id with dit, then asks the installer object to load that
    /// already-installed output.
    /// </summary>
    internal static void dks(GeneratedClasses.COutputInstallerInteropWrapper* b, ATL.fj* pluginId)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        var idStr = dit(pluginId);
        t.LoadInstalledOutput(idStr);
    }

    /// <summary>
    /// Runs DoPendingOutputOperations on the installer object. No arguments are needed.
    /// </summary>
    internal static void dkt(GeneratedClasses.COutputInstallerInteropWrapper* b)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        t.DoPendingOutputOperations();
    }

    /// <summary>
    /// Triggers InstallDefaultOutputs on the same installer slot.
    /// </summary>
    internal static void dku(GeneratedClasses.COutputInstallerInteropWrapper* b)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        t.InstallDefaultOutputs();
    }

    /// <summary>
    /// Triggers UninstallOutputs on the same installer slot. Unlike dkw, no plugin id is passed.
    /// </summary>
    internal static void dkv(GeneratedClasses.COutputInstallerInteropWrapper* b)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        t.UninstallOutputs();
    }

    /// <summary>
    /// The only installer thunk that returns a value. UninstallOutput's bool result for the
    /// converted plugin id goes back as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dkw(GeneratedClasses.COutputInstallerInteropWrapper* b, ATL.fj* pluginId, [MarshalAs(UnmanagedType.U1)] bool showUI)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        var pluginIdStr = dit(pluginId);
        return t.UninstallOutput(pluginIdStr, showUI);
    }

    /// <summary>
    /// Asks the installer object to show its permissions error. Nothing is passed or returned.
    /// </summary>
    internal static void dkx(GeneratedClasses.COutputInstallerInteropWrapper* b)
    {
        var t = dxm(&b->m_outputInstallerInterop);
        t.ShowInstallPermissionsError();
    }
    #endregion // IOutputInstallerInterop

    #region IOutputterInterop

    /// <summary>
    /// Resolves m_outputterInterop with dxh and calls ForceCleanupAfterOutput.
    /// </summary>
    internal static void dlc(GeneratedClasses.COutputterInteropWrapper* b)
    {
        var t = dxh(&b->m_outputterInterop);
        t.ForceCleanupAfterOutput();
    }
    #endregion // IOutputterInterop

    #region ISharingStateInterop

    /// <summary>
    /// Getter for the current share type, returned as the generated enum. dlh below is the matching
    /// setter on the same slot.
    /// </summary>
    internal static GeneratedEnums.DocumentShareType.DocumentShareType dlg(GeneratedClasses.CSharingStateInteropWrapper* b)
    {
        var t = dxc(&b->m_sharingStateInterop);
        return t.CurrentDocumentShareType;
    }

    /// <summary>
    /// Setter paired with dlg. The value written here is what dlg later returns, as far as the
    /// managed property keeps it.
    /// </summary>
    internal static void dlh(GeneratedClasses.CSharingStateInteropWrapper* b, GeneratedEnums.DocumentShareType.DocumentShareType value)
    {
        var t = dxc(&b->m_sharingStateInterop);
        t.CurrentDocumentShareType = value;
    }

    /// <summary>
    /// Reads FinishPresetVisible as a 1-byte bool. dlj writes the same property.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dli(GeneratedClasses.CSharingStateInteropWrapper* b)
    {
        var t = dxc(&b->m_sharingStateInterop);
        return t.FinishPresetVisible;
    }

    /// <summary>
    /// Writes FinishPresetVisible. A nonzero incoming byte counts as true.
    /// </summary>
    internal static void dlj(GeneratedClasses.CSharingStateInteropWrapper* b, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        var t = dxc(&b->m_sharingStateInterop);
        t.FinishPresetVisible = value;
    }

    /// <summary>
    /// Reads OutputInProgress from the ISharingStateInterop object that dxc resolves, returned as
    /// one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dlk(GeneratedClasses.CSharingStateInteropWrapper* b)
    {
        var t = dxc(&b->m_sharingStateInterop);
        return t.OutputInProgress;
    }
    #endregion // ISharingStateInterop

    #region IOutputManagerInterop

    /// <summary>
    /// Converts id, title and description with dit, wraps the icon pointer as an IntPtr, and passes
    /// all of them with the share types to LoadBuiltInOutput.
    /// </summary>
    internal static void dmo(GeneratedClasses.COutputManagerInteropWrapper* b, ATL.fj* id, ATL.fj* title,
        ATL.fj* description, void* iconHandle, GeneratedEnums.DocumentShareType.DocumentShareType shareTypes)
    {
        var t = dws(&b->m_outputManagerInterop);
        var idStr = dit(id);
        var titleStr = dit(title);
        var descriptionStr = dit(description);
        var iconHnd = new IntPtr(iconHandle);
        t.LoadBuiltInOutput(idStr, titleStr, descriptionStr, iconHnd, shareTypes);
    }

    /// <summary>
    /// Calls LoadInstalledOutputs on the IOutputManagerInterop object that dws resolves.
    /// </summary>
    internal static void dmp(GeneratedClasses.COutputManagerInteropWrapper* b)
    {
        var t = dws(&b->m_outputManagerInterop);
        t.LoadInstalledOutputs();
    }

    /// <summary>
    /// Converts the plugin id, then returns IsValidPluginId's answer as a 1-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dmr(GeneratedClasses.COutputManagerInteropWrapper* b, ATL.fj* pluginId)
    {
        var t = dws(&b->m_outputManagerInterop);
        var pluginIdStr = dit(pluginId);
        return t.IsValidPluginId(pluginIdStr);
    }

    /// <summary>
    /// Returns CanEditOutputs from the output manager as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dms(GeneratedClasses.COutputManagerInteropWrapper* b)
    {
        var t = dws(&b->m_outputManagerInterop);
        return t.CanEditOutputs();
    }

    /// <summary>
    /// Checks whether the output identified by the converted plugin id supports the given share
    /// type. The result is returned as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dmv(GeneratedClasses.COutputManagerInteropWrapper* b, ATL.fj* pluginId,
        GeneratedEnums.DocumentShareType.DocumentShareType shareType)
    {
        var t = dws(&b->m_outputManagerInterop);
        var pluginIdStr = dit(pluginId);
        return t.OutputSupportsShareType(pluginIdStr, shareType);
    }
    #endregion // IOutputManagerInterop

    #region ISignInContextInterop

    /// <summary>
    /// Forwards a sign-in notification to the ISignInContextInterop object that dwn resolves.
    /// </summary>
    internal static void dmz(GeneratedClasses.CSignInContextInteropWrapper* b)
    {
        var t = dwn(&b->m_signInContextInterop);
        t.OnSignedIn();
    }
    #endregion // ISignInContextInterop

    #region IOfflineActivation Interop

    /// <summary>
    /// Shows the offline deactivation dialog through the IOfflineActivation object from dwi. The
    /// dialog's bool result goes back as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dne(GeneratedClasses.COfflineActivationWrapper* b)
    {
        var t = dwi(&b->m_offlineActivationInterop);
        return t.ShowOfflineDeactivationDialog();
    }
    #endregion // IOfflineActivation Interop
    
    #region IIdentitySignInContext

    /// <summary>
    /// Same OnSignedIn call as dmz, but on the IIdentitySignInContextInterop slot resolved by dwd.
    /// </summary>
    internal static void dni(GeneratedClasses.CIdentitySignInContextInteropWrapper* b)
    {
        var t = dwd(&b->m_identitySignInContextInterop);
        t.OnSignedIn();
    }
    /// <summary>
    /// Passes the byte-marshalled registration flag to OnTrialWelcomeComplete.
    /// </summary>
    internal static void dnj(GeneratedClasses.CIdentitySignInContextInteropWrapper* b,[MarshalAs(UnmanagedType.U1)] bool isRegistered)
    {
        var t = dwd(&b->m_identitySignInContextInterop);
        t.OnTrialWelcomeComplete(isRegistered);
    }

    /// <summary>
    /// Passes the registration flag to OnFirstRun on the same identity slot.
    /// </summary>
    internal static void dnk(GeneratedClasses.CIdentitySignInContextInteropWrapper* b,[MarshalAs(UnmanagedType.U1)] bool isRegistered)
    {
        var t = dwd(&b->m_identitySignInContextInterop);
        t.OnFirstRun(isRegistered);
    }

    /// <summary>
    /// Returns IsSurveyInProgress from the identity object as a 1-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dnl(GeneratedClasses.CIdentitySignInContextInteropWrapper* b)
    {
        var t = dwd(&b->m_identitySignInContextInterop);
        return t.IsSurveyInProgress();
    }

    #endregion // IIdentitySignInContext

    #region IDynamicResourcesWrapper

    /// <summary>
    /// Resolves the dynamic-resources slot with dvy, which yields IDynamicResourcesWrapper, and
    /// starts DownloadResources.
    /// </summary>
    internal static void dnp(GeneratedClasses.CDynamicResourcesWrapperWrapper* b)
    {
        var t = dvy(&b->m_dynamicResouresWrapper);
        t.DownloadResources();
    }
    #endregion // IDynamicResourcesWrapper

    #region IWindowUtil Interop.

    /// <summary>
    /// Returns AreWindowsOpen from the IWindowUtil object that dvt resolves.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dnu(GeneratedClasses.CWindowUtilWrapper* b)
    {
        var t = dvt(&b->m_windowUtilInterop);
        return t.AreWindowsOpen();
    }
    /// <summary>
    /// Returns IsModalWindowActive from the same window-utility slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dnv(GeneratedClasses.CWindowUtilWrapper* b)
    {
        var t = dvt(&b->m_windowUtilInterop);
        return t.IsModalWindowActive();
    }
    #endregion // IWindowUtil Interop

    #region IParentWindowWrapperInterop
    /// <summary>
    /// Wraps the native window handle as an IntPtr and passes it to SetRootHandle on the
    /// IParentWindowWrapperInterop object that dvo resolves.
    /// </summary>
    internal static void dnz(GeneratedClasses.CParentWindowWrapperInteropWrapper* b,
        void* handle)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        var hwnd = new IntPtr(handle);
        t.SetRootHandle(hwnd);
    }

    /// <summary>
    /// Forwards the activation flag, read from one byte, to NotifyWindowActivated.
    /// </summary>
    internal static void doa(GeneratedClasses.CParentWindowWrapperInteropWrapper* b,
        [MarshalAs(UnmanagedType.U1)] bool activated)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyWindowActivated(activated);
    }

    /// <summary>
    /// Forwards whether the window is maximized to NotifyPositionChanged.
    /// </summary>
    internal static void dob(GeneratedClasses.CParentWindowWrapperInteropWrapper* b,
        [MarshalAs(UnmanagedType.U1)] bool isMaximized)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyPositionChanged(isMaximized);
    }

    /// <summary>
    /// Tells the parent-window object the window was hidden.
    /// </summary>
    internal static void doc(GeneratedClasses.CParentWindowWrapperInteropWrapper* b)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyWindowHidden();
    }


    /// <summary>
    /// Sends NotifyBeforeWindowClosing. doe below carries the separate closing notification with
    /// its background flag.
    /// </summary>
    internal static void dod(GeneratedClasses.CParentWindowWrapperInteropWrapper* b)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyBeforeWindowClosing();
    }

    /// <summary>
    /// Forwards the runningInBackground flag to NotifyWindowClosing.
    /// </summary>
    internal static void doe(GeneratedClasses.CParentWindowWrapperInteropWrapper* b,
        [MarshalAs(UnmanagedType.U1)] bool runningInBackground)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyWindowClosing(runningInBackground);
    }

    /// <summary>
    /// Forwards a left mouse button press to the parent-window object.
    /// </summary>
    internal static void dof(GeneratedClasses.CParentWindowWrapperInteropWrapper* b)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.NotifyMouseLButtonDown();
    }

    /// <summary>
    /// Asks the parent-window object to update for the current DPI.
    /// </summary>
    internal static void dog(GeneratedClasses.CParentWindowWrapperInteropWrapper* b)
    {
        var t = dvo(&b->m_parentWindowWrapperInterop);
        t.UpdateDpi();
    }
    #endregion // IParentWindowWrapperInterop

    #region IDotNetAppUtils

    /// <summary>
    /// Calls EnsureApplication on the IDotNetAppUtils object that dvj resolves.
    /// </summary>
    internal static void dok(GeneratedClasses.CDotNetAppUtilsWrapper* b)
    {
        var t = dvj(&b->m_dotNetAppUtilsInterop);
        t.EnsureApplication();
    }

    /// <summary>
    /// Converts the language code with dit and passes it to SetUICulture.
    /// </summary>
    internal static void dol(GeneratedClasses.CDotNetAppUtilsWrapper* b,
        ATL.fj* languageCode)
    {
        var t = dvj(&b->m_dotNetAppUtilsInterop);
        var langCodeStr = dit(languageCode);
        t.SetUICulture(langCodeStr);
    }

    /// <summary>
    /// Passes the theme number unchanged to LoadThemes.
    /// </summary>
    internal static void dom(GeneratedClasses.CDotNetAppUtilsWrapper* b,
        int themeNum)
    {
        var t = dvj(&b->m_dotNetAppUtilsInterop);
        t.LoadThemes(themeNum);
    }

    /// <summary>
    /// Passes the default picker mode enum unchanged to InitializeColorPicker.
    /// </summary>
    internal static void don(GeneratedClasses.CDotNetAppUtilsWrapper* b,
        GeneratedEnums.ColorPickerMode.ColorPickerMode defaultMode)
    {
        var t = dvj(&b->m_dotNetAppUtilsInterop);
        t.InitializeColorPicker(defaultMode);
    }

    /// <summary>
    /// Asks the app-utilities object to reload the picker's saved colors.
    /// </summary>
    internal static void doo(GeneratedClasses.CDotNetAppUtilsWrapper* b)
    {
        var t = dvj(&b->m_dotNetAppUtilsInterop);
        t.ReloadColorPickerMyColors();
    }
    #endregion // IDotNetAppUtils

    #region IMessageBoxFactoryInterop

    /// <summary>
    /// Converts title before message, but passes them to ShowOkMessageBox in the order message,
    /// title, followed by the icon type.
    /// </summary>
    internal static void dou(GeneratedClasses.CMessageBoxFactoryInteropWrapper* b,
        ATL.fj* message, ATL.fj* title,
        GeneratedEnums.CustomMessageBoxIconType.CustomMessageBoxIconType iconType)
    {
        var t = dve(&b->m_messageBoxFactoryInterop);

        var titleStr = dit(title);
        var messageStr = dit(message);
        t.ShowOkMessageBox(messageStr, titleStr, iconType);
    }

    #endregion // IMessageBoxFactoryInterop

    #region IAboutDialogInterop

    /// <summary>
    /// Wraps the parent window handle as an IntPtr and shows the About dialog through the
    /// IAboutDialog object that duz resolves.
    /// </summary>
    internal static void doy(GeneratedClasses.CAboutDialogWrapper* b,
        void* parentHandle)
    {
        var t = duz(&b->m_aboutDialogInterop);
        var parentHwnd = new IntPtr(parentHandle);
        t.ShowAboutDialog(parentHwnd);
    }

    #endregion // IAboutDialogInterop

    #region CSTD Conversion Stuff

    /// <summary>
    /// Reads the structure's second 32-bit word and passes it to dcu only when it is nonzero. A
    /// structure whose words were zeroed by a move helper such as hcz is therefore skipped.
    /// </summary>
    internal static void doz(std.je* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Same zero-checked hand-off to dcu as doz, for std.jd.
    /// </summary>
    internal static void dpa(std.jd* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Same zero-checked hand-off to dcu as doz, for std.jb's neighbour std.jc.
    /// </summary>
    internal static void dpb(std.jc* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Reinterprets the first pointer-sized word of b as a CDocumentInfo pointer and returns it
    /// unchecked. A zero word yields a null pointer.
    /// </summary>
    internal static GeneratedClasses.CDocumentInfo* dpc(std.jf* b)
    {
        var result =  *((GeneratedClasses.CDocumentInfo** )b + 0);
        return result;
    }

    /// <summary>
    /// Release helper for std.ja, used with the move helper hcz below. It does nothing when the
    /// second word is zero.
    /// </summary>
    internal static void dpd(std.ja* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Copies both 32-bit words from _Right into b, then zeroes _Right's words, so afterwards only
    /// b holds them. For example, _Right (7, 0x1000) leaves b as (7, 0x1000) and _Right as (0, 0),
    /// so dpd on _Right then skips dcu. b's previous words are overwritten as they are, and b is
    /// returned for chaining.
    /// </summary>
    internal static std.ja* hcz(std.ja* b, std.ja* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iz. It passes a nonzero second word to dcu.
    /// </summary>
    internal static void dpf(std.iz* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Word-for-word move for std.iz, the same as hcz: b takes both words and _Right is zeroed.
    /// </summary>
    internal static std.iz* hda(std.iz* b, std.iz* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iy. A zero second word means no call to dcu.
    /// </summary>
    internal static void dph(std.iy* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.iy. It empties _Right so a later dph on it does nothing.
    /// </summary>
    internal static std.iy* hdb(std.iy* b, std.iy* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ix, using the same second-word check as doz.
    /// </summary>
    internal static void dpj(std.ix* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ix, using the same two-word transfer and zeroing as hcz.
    /// </summary>
    internal static std.ix* hdc(std.ix* b, std.ix* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iw.
    /// </summary>
    internal static void dpl(std.iw* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.iw. Afterwards _Right reads (0, 0).
    /// </summary>
    internal static std.iw* hdd(std.iw* b, std.iw* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iv.
    /// </summary>
    internal static void dpn(std.iv* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.iv, the same as hcz.
    /// </summary>
    internal static std.iv* hde(std.iv* b, std.iv* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iu.
    /// </summary>
    internal static void dpp(std.iu* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.iu, the same as hcz.
    /// </summary>
    internal static std.iu* hdf(std.iu* b, std.iu* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.it.
    /// </summary>
    internal static void dpr(std.it* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.it, the same as hcz.
    /// </summary>
    internal static std.it* hdg(std.it* b, std.it* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ir.
    /// </summary>
    internal static void dpt(std.ir* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ir, the same as hcz.
    /// </summary>
    internal static std.ir* hdh(std.ir* b, std.ir* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.iq.
    /// </summary>
    internal static void dpv(std.iq* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.iq, the same as hcz.
    /// </summary>
    internal static std.iq* hdi(std.iq* b, std.iq* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ip.
    /// </summary>
    internal static void dpx(std.ip* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ip, the same as hcz.
    /// </summary>
    internal static std.ip* hdj(std.ip* b, std.ip* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.jb.
    /// </summary>
    internal static void dpz(std.jb* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.jb, the same as hcz.
    /// </summary>
    internal static std.jb* hdk(std.jb* b, std.jb* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.io.
    /// </summary>
    internal static void dqb(std.io* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.io, the same as hcz.
    /// </summary>
    internal static std.io* hdl(std.io* b, std.io* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.im.
    /// </summary>
    internal static void dqd(std.im* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.im, the same as hcz.
    /// </summary>
    internal static std.im* hdm(std.im* b, std.im* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.il.
    /// </summary>
    internal static void dqf(std.il* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.il, the same as hcz.
    /// </summary>
    internal static std.il* hdn(std.il* b, std.il* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ik.
    /// </summary>
    internal static void dqh(std.ik* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ik, the same as hcz.
    /// </summary>
    internal static std.ik* hdo(std.ik* b, std.ik* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ij.
    /// </summary>
    internal static void dqj(std.ij* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ij, the same as hcz.
    /// </summary>
    internal static std.ij* hdp(std.ij* b, std.ij* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    /// <summary>
    /// Release helper for std.ii.
    /// </summary>
    internal static void dql(std.ii* b)
    {
        var ptr = *((uint*)b + 1);
        if (ptr != 0)
        {
            dcu(ptr);
        }
    }

    /// <summary>
    /// Move for std.ii. It is the last of the hcz-style moves and likewise returns b.
    /// </summary>
    internal static std.ii* hdq(std.ii* b, std.ii* _Right)
    {
        *((int*)b + 0) = *((int*)_Right + 0);
        *((int*)b + 1) = *((int*)_Right + 1);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        return b;
    }

    #endregion   // CSTD Conversion Stuff

    #region MSCLR Conversion Stuff

    /// <summary>
    /// Casts the slot to la* and resolves it with duz, the same resolver doy applies to
    /// m_aboutDialogInterop. The IAboutDialog held in the slot comes back.
    /// </summary>
    internal static IAboutDialog dqo(msclr.jk* b)
    {
        var result = duz((la*)b);
        return result;
    }

    /// <summary>
    /// Assigns by passing the slot and object to dyu, with no handle allocated here, and returns b
    /// for chaining.
    /// </summary>
    internal static msclr.jk* dqp(msclr.jk* b, IAboutDialog _right)
    {
        dyu(b, _right);
        return b;
    }

    /// <summary>
    /// Allocates a normal GCHandle, which keeps _ptr reachable by the garbage collector until the
    /// handle is freed. The handle's value is stored as a 32-bit integer in the slot's first word,
    /// overwriting what was there.
    /// </summary>
    internal static msclr.jk* dqq(msclr.jk* b, IAboutDialog _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int) (void*) ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot as lb* through dve, which yields the IMessageBoxFactoryInterop that dou
    /// also uses.
    /// </summary>
    internal static IMessageBoxFactoryInterop dqs(msclr.jl* b)
    {
        var result = dve((lb*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the message-box slot, delegated to dyv. Returns b.
    /// </summary>
    internal static msclr.jl* dqt(msclr.jl* b, IMessageBoxFactoryInterop _right)
    {
        dyv(b, _right);
        return b;
    }

    /// <summary>
    /// Stores a new GCHandle for the message-box factory in the slot's first word, as dqq does.
    /// </summary>
    internal static msclr.jl* dqu(msclr.jl* b, IMessageBoxFactoryInterop _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dvj to the IDotNetAppUtils used by dok through doo.
    /// </summary>
    internal static IDotNetAppUtils dqw(msclr.jm* b)
    {
        var result = dvj((lc*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the app-utilities slot, delegated to dyw.
    /// </summary>
    internal static msclr.jm* dqx(msclr.jm* b, IDotNetAppUtils _right)
    {
        dyw(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IDotNetAppUtils, following the dqq pattern.
    /// </summary>
    internal static msclr.jm* dqy(msclr.jm* b, IDotNetAppUtils _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dvo to the IParentWindowWrapperInterop used by the parent-window
    /// thunks.
    /// </summary>
    internal static IParentWindowWrapperInterop dra(msclr.jn* b)
    {
        var result = dvo((ld*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the parent-window slot, delegated to dyx.
    /// </summary>
    internal static msclr.jn* drb(msclr.jn* b, IParentWindowWrapperInterop _right)
    {
        dyx(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IParentWindowWrapperInterop, following the dqq pattern.
    /// </summary>
    internal static msclr.jn* drc(msclr.jn* b, IParentWindowWrapperInterop _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dvt to the IWindowUtil used by dnu and dnv.
    /// </summary>
    internal static IWindowUtil dre(msclr.jo* b)
    {
        var result = dvt((le*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the window-utility slot, delegated to dyy.
    /// </summary>
    internal static msclr.jo* drf(msclr.jo* b, IWindowUtil _right)
    {
        dyy(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IWindowUtil.
    /// </summary>
    internal static msclr.jo* drg(msclr.jo* b, IWindowUtil _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dvy to the IDynamicResourcesWrapper used by dnp.
    /// </summary>
    internal static IDynamicResourcesWrapper dri(msclr.jp* b)
    {
        var result = dvy((lf*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the dynamic-resources slot, delegated to dyz.
    /// </summary>
    internal static msclr.jp* drj(msclr.jp* b, IDynamicResourcesWrapper _right)
    {
        dyz(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IDynamicResourcesWrapper.
    /// </summary>
    internal static msclr.jp* drk(msclr.jp* b, IDynamicResourcesWrapper _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dwd to the IIdentitySignInContextInterop used by dni through dnl.
    /// </summary>
    internal static IIdentitySignInContextInterop drm(msclr.jq* b)
    {
        var result = dwd((lg*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the identity slot, delegated to dza.
    /// </summary>
    internal static msclr.jq* drn(msclr.jq* b, IIdentitySignInContextInterop _right)
    {
        dza(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IIdentitySignInContextInterop.
    /// </summary>
    internal static msclr.jq* dro(msclr.jq* b, IIdentitySignInContextInterop _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dwi to the IOfflineActivation used by dne.
    /// </summary>
    internal static IOfflineActivation drq(msclr.jr* b)
    {
        var result = dwi((lh*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the offline-activation slot, delegated to dzb.
    /// </summary>
    internal static msclr.jr* drr(msclr.jr* b, IOfflineActivation _right)
    {
        dzb(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IOfflineActivation.
    /// </summary>
    internal static msclr.jr* drs(msclr.jr* b, IOfflineActivation _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dwn to the ISignInContextInterop used by dmz.
    /// </summary>
    internal static ISignInContextInterop dru(msclr.js* b)
    {
        var result = dwn((li*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the sign-in slot, delegated to dzc.
    /// </summary>
    internal static msclr.js* drv(msclr.js* b, ISignInContextInterop _right)
    {
        dzc(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for ISignInContextInterop.
    /// </summary>
    internal static msclr.js* drw(msclr.js* b, ISignInContextInterop _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dws to the IOutputManagerInterop used by dmo through dmv.
    /// </summary>
    internal static IOutputManagerInterop dry(msclr.jt* b)
    {
        var result = dws((lj*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the output-manager slot, delegated to dzd.
    /// </summary>
    internal static msclr.jt* drz(msclr.jt* b, IOutputManagerInterop _right)
    {
        dzd(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IOutputManagerInterop.
    /// </summary>
    internal static msclr.jt* dsa(msclr.jt* b, IOutputManagerInterop _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dwx, which yields an IOutputIdProvider.
    /// </summary>
    internal static IOutputIdProvider dsc(msclr.ju* b)
    {
        var result = dwx((lk*)b);
        return result;
    }

    /// <summary>
    /// Assignment for the output-id slot, delegated to dze.
    /// </summary>
    internal static msclr.ju* dsd(msclr.ju* b, IOutputIdProvider _right)
    {
        dze(b, _right);
        return b;
    }

    /// <summary>
    /// GCHandle store for IOutputIdProvider, following the dqq pattern.
    /// </summary>
    internal static msclr.ju* dse(msclr.ju* b, IOutputIdProvider _ptr)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)b = (int)(void*)ptr;
        return b;
    }

    /// <summary>
    /// Resolves the slot through dxc, the resolver behind the sharing-state thunks dlg through dlk,
    /// and returns the ISharingStateInterop.
    /// </summary>
    internal static ISharingStateInterop dsg(msclr.jv* b)
    {
        var result = dxc((ll*)b);
        return result;
    }

    #endregion // MSCLR Conversion Stuff

}
