/*
 * Connects managed interface objects to native memory. The Create methods allocate a GCHandle for
 * a managed object and write the handle value as a 32-bit int into the first four bytes of a
 * native holder or root. The GetTarget methods turn that int back into the object, the Has methods
 * test that object for null, and the Free methods release the handle and zero the slot. The Assign
 * methods pass the root and value to another helper and return the root. The remaining methods
 * zero two-word structures, pass a non-zero word at offset 4 to dcu, and choose between two calls
 * by comparing against a size read at byte offset 16.
 */
using System;
using System.Runtime.InteropServices;
using SnagitCommonDotNet;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.VideoFromImages;

internal partial class Module1
{
    /// <summary>
    /// Hands root and value to dzf and returns the same root pointer, so the call can be used
    /// inside a larger expression.
    /// </summary>
    internal static unsafe msclr.jv* AssignSharingState(msclr.jv* root, ISharingStateInterop value)
    {
        dzf(root, value);
        return root;
    }

    /// <summary>
    /// Writes a new GCHandle for value into the root's first four bytes. The old contents of that
    /// slot are never read, so a handle already stored there stays allocated unless it was freed
    /// beforehand.
    /// </summary>
    internal static unsafe msclr.jv* CreateSharingStateRoot(msclr.jv* root, ISharingStateInterop value)
    {
        // GCHandle.Alloc without a type argument makes a Normal handle, which keeps value
        // reachable until Free is called. The handle value is stored as a 32-bit int, so every
        // reader must take it back from the same offset.
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Reads the outputter by treating root as lm*. GetOutputterTarget takes the handle from the
    /// first four bytes, so root must have been filled by CreateOutputterRoot or
    /// CreateOutputterHandle and not yet freed.
    /// </summary>
    internal static unsafe IOutputterInterop GetOutputter(msclr.jw* root)
    {
        return GetOutputterTarget((lm*)root);
    }

    /// <summary>
    /// Forwards to dzg. The result is the pointer that was passed in, not a new one.
    /// </summary>
    internal static unsafe msclr.jw* AssignOutputter(msclr.jw* root, IOutputterInterop value)
    {
        dzg(root, value);
        return root;
    }

    /// <summary>
    /// Writes the same slot layout as CreateOutputterHandle, so a root made here can be read by
    /// GetOutputter and released by FreeOutputterHandle after a cast to lm*.
    /// </summary>
    internal static unsafe msclr.jw* CreateOutputterRoot(msclr.jw* root, IOutputterInterop value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Returns whatever dxm yields for root reinterpreted as ln*. This method checks neither null
    /// nor zero.
    /// </summary>
    internal static unsafe IOutputInstallerInterop GetOutputInstaller(msclr.jx* root)
    {
        return dxm((ln*)root);
    }

    /// <summary>
    /// Forwards to dzh and returns root unchanged.
    /// </summary>
    internal static unsafe msclr.jx* AssignOutputInstaller(msclr.jx* root, IOutputInstallerInterop value)
    {
        dzh(root, value);
        return root;
    }

    /// <summary>
    /// A null value still gets a valid handle, so the slot becomes non-zero even though the
    /// handle's target is null.
    /// </summary>
    internal static unsafe msclr.jx* CreateOutputInstallerRoot(msclr.jx* root, IOutputInstallerInterop value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Reinterprets root as lo* and returns dxr's result directly.
    /// </summary>
    internal static unsafe IRegistryConfig GetRegistryConfig(msclr.jy* root)
    {
        return dxr((lo*)root);
    }

    /// <summary>
    /// Forwards to dzi and returns root for chaining.
    /// </summary>
    internal static unsafe msclr.jy* AssignRegistryConfig(msclr.jy* root, IRegistryConfig value)
    {
        dzi(root, value);
        return root;
    }

    /// <summary>
    /// For example, if Alloc returns a handle whose value is 1000, the root's first int becomes
    /// 1000, and any reader that rebuilds a GCHandle from that int gets the same handle back.
    /// </summary>
    internal static unsafe msclr.jy* CreateRegistryConfigRoot(msclr.jy* root, IRegistryConfig value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Reinterprets root as lq* and returns dxw's result without further checks.
    /// </summary>
    internal static unsafe IVideoFromImagesInterop GetVideoCreator(msclr.jz* root)
    {
        return dxw((lq*)root);
    }

    /// <summary>
    /// Forwards to dzj and returns root.
    /// </summary>
    internal static unsafe msclr.jz* AssignVideoCreator(msclr.jz* root, IVideoFromImagesInterop value)
    {
        dzj(root, value);
        return root;
    }

    /// <summary>
    /// Uses the same four-byte handle slot as the other Create methods. Only the first int of root
    /// is written.
    /// </summary>
    internal static unsafe msclr.jz* CreateVideoCreatorRoot(msclr.jz* root, IVideoFromImagesInterop value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Forwards root and value to dzk and returns root.
    /// </summary>
    internal static unsafe msclr.ka* AssignFeatureSwitch(msclr.ka* root, IFeatureSwitch value)
    {
        dzk(root, value);
        return root;
    }

    /// <summary>
    /// Allocates a handle for the feature-switch object and stores its value in root's first four
    /// bytes. The object stays reachable through that handle until it is freed.
    /// </summary>
    internal static unsafe msclr.ka* CreateFeatureSwitchRoot(msclr.ka* root, IFeatureSwitch value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Reinterprets root as ls* and returns dyg's result.
    /// </summary>
    internal static unsafe IShareHistoryInterop GetShareHistory(msclr.kb* root)
    {
        return dyg((ls*)root);
    }

    /// <summary>
    /// Forwards to dzl and returns root unchanged.
    /// </summary>
    internal static unsafe msclr.kb* AssignShareHistory(msclr.kb* root, IShareHistoryInterop value)
    {
        dzl(root, value);
        return root;
    }

    /// <summary>
    /// Stores a fresh handle in the first int of root and returns root.
    /// </summary>
    internal static unsafe msclr.kb* CreateShareHistoryRoot(msclr.kb* root, IShareHistoryInterop value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Reinterprets root as lt* and returns dyl's result.
    /// </summary>
    internal static unsafe IToasterInterop GetToaster(msclr.kc* root)
    {
        return dyl((lt*)root);
    }

    /// <summary>
    /// Forwards to dzm and returns root.
    /// </summary>
    internal static unsafe msclr.kc* AssignToaster(msclr.kc* root, IToasterInterop value)
    {
        dzm(root, value);
        return root;
    }

    /// <summary>
    /// Allocates a handle for the toaster object. Calling this twice on one root replaces the first
    /// handle value in the slot without releasing it.
    /// </summary>
    internal static unsafe msclr.kc* CreateToasterRoot(msclr.kc* root, IToasterInterop value)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)value);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Chooses between two calls by comparing the requested size with the current size, which is
    /// stored as an int at byte offset 16 of text.
    /// </summary>
    internal static unsafe void ResizeString(std.eu* text, uint newSize, sbyte fill)
    {
        // The int at offset 16 is reinterpreted as unsigned, so the comparison below is an
        // unsigned comparison.
        uint size = (uint)(*(int*)((byte*)text + 16));
        // Equal sizes also take this branch, so dyq receives the target size itself. For example,
        // a current size of 8 with newSize 5 or 8 calls dyq(text, newSize) in both cases.
        if (newSize <= size)
        {
            dyq(text, newSize);
        }
        else
        {
            // Only the difference is passed here. A current size of 5 and newSize 8 give dys(text,
            // 3, fill). newSize is larger in this branch, so the subtraction cannot wrap.
            dys(text, newSize - size, fill);
        }
    }

    /// <summary>
    /// Zeroes the 32-bit words at offsets 0 and 4 and returns the same pointer. After this,
    /// ReleaseReference on the same pair sees zero at offset 4 and makes no call.
    /// </summary>
    internal static unsafe std.kf* InitEmpty(std.kf* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    /// <summary>
    /// Every InitEmpty overload has this exact body. They differ only in pointer type, and each
    /// writes exactly eight bytes.
    /// </summary>
    internal static unsafe std.kg* InitEmpty(std.kg* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kh* InitEmpty(std.kh* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.ki* InitEmpty(std.ki* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kj* InitEmpty(std.kj* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kk* InitEmpty(std.kk* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kl* InitEmpty(std.kl* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.km* InitEmpty(std.km* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kn* InitEmpty(std.kn* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.ko* InitEmpty(std.ko* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kp* InitEmpty(std.kp* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kq* InitEmpty(std.kq* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kr* InitEmpty(std.kr* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.ks* InitEmpty(std.ks* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kt* InitEmpty(std.kt* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.ku* InitEmpty(std.ku* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.kv* InitEmpty(std.kv* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    /// <summary>
    /// Like the other overloads, this one writes only the first eight bytes and leaves any later
    /// bytes unchanged.
    /// </summary>
    internal static unsafe std.kw* InitEmpty(std.kw* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    /// <summary>
    /// Reads the second 32-bit word of the pair and passes it to dcu only when it is non-zero. The
    /// first word is never read, and the pair is left unchanged afterwards.
    /// </summary>
    internal static unsafe void ReleaseReference(std.ky* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        // A zero word, as written by InitEmpty, means there is nothing to pass on, so dcu is
        // skipped.
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kz* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.jf* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    /// <summary>
    /// The overloads for kf through kw match the types that InitEmpty zeroes, so a pair just
    /// initialized there passes through this method without any call.
    /// </summary>
    internal static unsafe void ReleaseReference(std.kf* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kg* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kh* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.ki* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kj* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kk* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kl* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.km* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kn* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.ko* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kp* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kq* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kr* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.ks* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kt* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.ku* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    internal static unsafe void ReleaseReference(std.kv* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    /// <summary>
    /// The same rule applies for kw: a non-zero word at offset 4 goes to dcu as an unsigned value,
    /// and zero does nothing.
    /// </summary>
    internal static unsafe void ReleaseReference(std.kw* pair)
    {
        uint reference = (uint)(*(int*)((byte*)pair + 4));
        if (reference != 0u)
        {
            dcu(reference);
        }
    }

    /// <summary>
    /// Rebuilds the GCHandle from the int in the holder's first four bytes and casts its target to
    /// IAboutDialog. The holder needs a live handle from CreateAboutDialogHandle, and a target of
    /// another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IAboutDialog GetAboutDialogTarget(la* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        // A null target is returned as null, which is exactly the case HasAboutDialog tests for.
        return (IAboutDialog)handle.Target;
    }

    /// <summary>
    /// Frees the handle so the dialog object is no longer kept alive through it, then writes zero
    /// into the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAboutDialogHandle(la* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        // Free has to run before the slot is cleared, because the slot is the only place this
        // method gets the handle value from.
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Pairs with FreeAboutDialogHandle: a handle allocated here stays allocated until that method
    /// runs on the same holder.
    /// </summary>
    internal static unsafe la* CreateAboutDialogHandle(la* holder, IAboutDialog target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    /// <summary>
    /// The bool is marshalled to native callers as a one-byte value. root is read through the la*
    /// layout, so it depends on the same first-word handle as GetAboutDialogTarget.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasAboutDialog(msclr.jk* root)
    {
        // Casting to object makes this a reference comparison, so no user-defined equality on the
        // implementing type is invoked.
        return (object)GetAboutDialogTarget((la*)root) != null;
    }

    /// <summary>
    /// Forwards to dyu and returns root for chaining.
    /// </summary>
    internal static unsafe msclr.jk* AssignAboutDialog(msclr.jk* root, IAboutDialog value)
    {
        dyu(root, value);
        return root;
    }

    /// <summary>
    /// Follows the same pattern as the about-dialog getter, for an IMessageBoxFactoryInterop stored
    /// behind lb*.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IMessageBoxFactoryInterop GetMessageBoxFactoryTarget(lb* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IMessageBoxFactoryInterop)handle.Target;
    }

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this method instead of into it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeMessageBoxFactoryHandle(lb* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Stores the factory's handle value in the holder's first int. The holder keeps the factory
    /// reachable until FreeMessageBoxFactoryHandle runs.
    /// </summary>
    internal static unsafe lb* CreateMessageBoxFactoryHandle(lb* holder, IMessageBoxFactoryInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasMessageBoxFactory(msclr.jl* root)
    {
        // Returns false only when the handle's target is null, for example when
        // CreateMessageBoxFactoryHandle was given null.
        return (object)GetMessageBoxFactoryTarget((lb*)root) != null;
    }

    /// <summary>
    /// Forwards to dyv and returns root.
    /// </summary>
    internal static unsafe msclr.jl* AssignMessageBoxFactory(msclr.jl* root, IMessageBoxFactoryInterop value)
    {
        dyv(root, value);
        return root;
    }

    /// <summary>
    /// Casts the handle target to IDotNetAppUtils. Another object type in the same slot throws
    /// InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IDotNetAppUtils GetDotNetAppUtilsTarget(lc* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IDotNetAppUtils)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDotNetAppUtilsHandle(lc* holder)
    {
        // The handle is rebuilt from the stored int before Free, because a GCHandle can only be
        // freed through its own value.
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Writes the new handle value into the holder's first four bytes and returns the holder
    /// unchanged.
    /// </summary>
    internal static unsafe lc* CreateDotNetAppUtilsHandle(lc* holder, IDotNetAppUtils target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasDotNetAppUtils(msclr.jm* root)
    {
        // Reinterprets the msclr root as lc* and reports whether its handle target is non-null.
        return (object)GetDotNetAppUtilsTarget((lc*)root) != null;
    }

    internal static unsafe msclr.jm* AssignDotNetAppUtils(msclr.jm* root, IDotNetAppUtils value)
    {
        dyw(root, value);
        return root;
    }

    /// <summary>
    /// Reads the parent-window wrapper back from the handle stored in ld*'s first int.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IParentWindowWrapperInterop GetParentWindowWrapperTarget(ld* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IParentWindowWrapperInterop)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeParentWindowWrapperHandle(ld* holder)
    {
        // After the handle is freed, the slot is zeroed so the released handle value no longer
        // stays in the holder.
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe ld* CreateParentWindowWrapperHandle(ld* holder, IParentWindowWrapperInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasParentWindowWrapper(msclr.jn* root)
    {
        // Checks that the target is non-null through the ld* layout of root.
        return (object)GetParentWindowWrapperTarget((ld*)root) != null;
    }

    internal static unsafe msclr.jn* AssignParentWindowWrapper(msclr.jn* root, IParentWindowWrapperInterop value)
    {
        dyx(root, value);
        return root;
    }

    /// <summary>
    /// Returns the IWindowUtil that the handle in the holder's first int refers to.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IWindowUtil GetWindowUtilTarget(le* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IWindowUtil)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeWindowUtilHandle(le* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Allocates a Normal handle for target. The object stays alive until FreeWindowUtilHandle is
    /// called on this holder.
    /// </summary>
    internal static unsafe le* CreateWindowUtilHandle(le* holder, IWindowUtil target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasWindowUtil(msclr.jo* root)
    {
        return (object)GetWindowUtilTarget((le*)root) != null;
    }

    internal static unsafe msclr.jo* AssignWindowUtil(msclr.jo* root, IWindowUtil value)
    {
        dyy(root, value);
        return root;
    }

    /// <summary>
    /// Reads the dynamic-resources wrapper from the handle stored in the holder's first four bytes.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IDynamicResourcesWrapper GetDynamicResourcesTarget(lf* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IDynamicResourcesWrapper)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDynamicResourcesHandle(lf* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Stores the wrapper's handle value in lf*'s first int for the getter and free method above.
    /// </summary>
    internal static unsafe lf* CreateDynamicResourcesHandle(lf* holder, IDynamicResourcesWrapper target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasDynamicResources(msclr.jp* root)
    {
        return (object)GetDynamicResourcesTarget((lf*)root) != null;
    }

    internal static unsafe msclr.jp* AssignDynamicResources(msclr.jp* root, IDynamicResourcesWrapper value)
    {
        dyz(root, value);
        return root;
    }

    /// <summary>
    /// Casts the stored handle's target to IIdentitySignInContextInterop.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IIdentitySignInContextInterop GetIdentitySignInContextTarget(lg* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IIdentitySignInContextInterop)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeIdentitySignInContextHandle(lg* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        // Releases the handle for the sign-in context, then clears the slot to zero.
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe lg* CreateIdentitySignInContextHandle(lg* holder, IIdentitySignInContextInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasIdentitySignInContext(msclr.jq* root)
    {
        return (object)GetIdentitySignInContextTarget((lg*)root) != null;
    }

    internal static unsafe msclr.jq* AssignIdentitySignInContext(msclr.jq* root, IIdentitySignInContextInterop value)
    {
        dza(root, value);
        return root;
    }

    /// <summary>
    /// Rebuilds the handle from lh*'s first int and returns its IOfflineActivation target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IOfflineActivation GetOfflineActivationTarget(lh* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IOfflineActivation)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeOfflineActivationHandle(lh* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe lh* CreateOfflineActivationHandle(lh* holder, IOfflineActivation target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasOfflineActivation(msclr.jr* root)
    {
        // Reports whether the stored target is non-null, which is false when the handle was
        // created for a null object.
        return (object)GetOfflineActivationTarget((lh*)root) != null;
    }

    internal static unsafe msclr.jr* AssignOfflineActivation(msclr.jr* root, IOfflineActivation value)
    {
        dzb(root, value);
        return root;
    }

    /// <summary>
    /// Returns the ISignInContextInterop held by the handle in li*'s first four bytes.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe ISignInContextInterop GetSignInContextTarget(li* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (ISignInContextInterop)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSignInContextHandle(li* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Stores the handle as an int and returns holder, so allocation and handing on the pointer fit
    /// in one expression.
    /// </summary>
    internal static unsafe li* CreateSignInContextHandle(li* holder, ISignInContextInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSignInContext(msclr.js* root)
    {
        return (object)GetSignInContextTarget((li*)root) != null;
    }

    internal static unsafe msclr.js* AssignSignInContext(msclr.js* root, ISignInContextInterop value)
    {
        dzc(root, value);
        return root;
    }

    /// <summary>
    /// Casts the target of the handle in lj*'s first int to IOutputManagerInterop.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IOutputManagerInterop GetOutputManagerTarget(lj* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IOutputManagerInterop)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeOutputManagerHandle(lj* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe lj* CreateOutputManagerHandle(lj* holder, IOutputManagerInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasOutputManager(msclr.jt* root)
    {
        return (object)GetOutputManagerTarget((lj*)root) != null;
    }

    internal static unsafe msclr.jt* AssignOutputManager(msclr.jt* root, IOutputManagerInterop value)
    {
        dzd(root, value);
        return root;
    }

    /// <summary>
    /// Reads the IOutputIdProvider back from the handle stored in lk*'s first int.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IOutputIdProvider GetOutputIdProviderTarget(lk* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IOutputIdProvider)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeOutputIdProviderHandle(lk* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe lk* CreateOutputIdProviderHandle(lk* holder, IOutputIdProvider target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasOutputIdProvider(msclr.ju* root)
    {
        return (object)GetOutputIdProviderTarget((lk*)root) != null;
    }

    internal static unsafe msclr.ju* AssignOutputIdProvider(msclr.ju* root, IOutputIdProvider value)
    {
        dze(root, value);
        return root;
    }

    /// <summary>
    /// Used by HasSharingState. It can also read roots written by CreateSharingStateRoot, because
    /// both write the handle into the first four bytes.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe ISharingStateInterop GetSharingStateTarget(ll* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (ISharingStateInterop)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSharingStateHandle(ll* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe ll* CreateSharingStateHandle(ll* holder, ISharingStateInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSharingState(msclr.jv* root)
    {
        return (object)GetSharingStateTarget((ll*)root) != null;
    }

    /// <summary>
    /// Forwards to dzf exactly as AssignSharingState does, and returns root.
    /// </summary>
    internal static unsafe msclr.jv* AssignSharingStateValue(msclr.jv* root, ISharingStateInterop value)
    {
        dzf(root, value);
        return root;
    }

    /// <summary>
    /// GetOutputter reaches this method through an lm* cast of its root.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IOutputterInterop GetOutputterTarget(lm* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        return (IOutputterInterop)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeOutputterHandle(lm* holder)
    {
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = (GCHandle)pointer;
        // Frees the outputter's handle. The following zero write leaves the holder in a state that
        // reads as empty rather than as the released handle value.
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Stores a new handle for target. A second call on the same holder overwrites the first
    /// handle's value and does not release it.
    /// </summary>
    internal static unsafe lm* CreateOutputterHandle(lm* holder, IOutputterInterop target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(int*)holder = (int)handle.ToPointer();
        return holder;
    }
}
