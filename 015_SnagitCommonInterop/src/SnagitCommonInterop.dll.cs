/*
 * Provides copy and teardown routines for a set of interop objects laid out as native memory, plus
 * a conversion from a char buffer to a managed string. Each Assign routine for a concrete type
 * copies that type's fields from source to target at fixed byte offsets, starting at offset 4, so
 * the target's first four bytes are kept. Some fields are handed to helper routines instead of
 * being copied byte for byte. Each Destroy routine runs a per-type cleanup helper, frees the
 * memory only when bit 0 of flags is set, and returns the same pointer. Assign routines for the
 * I-prefixed types and CrashReporter copy nothing and just return target.
 */
using System;
using SnagitCommonInterop;

internal partial class Module1
{
    /// <summary>
    /// Runs the dfo cleanup on the object, then frees its 12-byte block only if bit 0 of flags is
    /// set. The pointer is returned either way. After a free it no longer refers to live memory, so
    /// callers must not dereference the result. Every Destroy routine below follows this same
    /// three-step shape and differs only in its cleanup helper and byte size.
    /// </summary>
    internal static unsafe void* DestroyOfflineActivationDialogResult(GeneratedClasses.COfflineActivationDialogResult* target, uint flags)
    {
        // Cleanup runs before the free, so it still reads memory that belongs to the object;
        // reversing the two steps would have it touch freed memory.
        dfo(target);
        // Only bit 0 is tested. Flags 1 or 3 free the block, while flags 0 or 2 run the cleanup
        // alone and leave the memory allocated.
        if (0 != (flags & 1))
        {
            // 0xc is 12 bytes, the full extent of this object. The size passed here must match the
            // object's real allocation.
            delete(target, 0xcu);
        }
        // The returned value equals the argument, whether or not the block was freed.
        return target;
    }

    /// <summary>
    /// Copies four 32-bit ints at offsets 4, 8, 12 and 16, a total of 4 + 4 × 4 = 20 bytes, which
    /// matches the 20 passed to delete in DestroyInteropColor. If target and source are the same
    /// pointer, each field is copied onto itself and nothing changes.
    /// </summary>
    internal static unsafe GeneratedClasses.CInteropColor* AssignInteropColor(GeneratedClasses.CInteropColor* target, GeneratedClasses.CInteropColor* source)
    {
        *((int*) (((IntPtr) target) + 4)) = *((int*) (((IntPtr) source) + 4));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((int*) (((IntPtr) target) + 0x10)) = *((int*) (((IntPtr) source) + 0x10));
        // Returning target lets a caller use the result of the assignment directly, for example to
        // chain a further call on the same object.
        return target;
    }

    /// <summary>
    /// Runs dfp, then frees 20 bytes when bit 0 of flags is set. That size matches the last int
    /// field copied by AssignInteropColor, which ends at offset 20.
    /// </summary>
    internal static unsafe void* DestroyInteropColor(GeneratedClasses.CInteropColor* target, uint flags)
    {
        dfp(target);
        if (0 != (flags & 1))
        {
            delete(target, 20u);
        }
        return target;
    }

    /// <summary>
    /// Copies only the single bytes at offsets 4 and 5. DestroyViewModelBase frees 8 bytes, so
    /// bytes 6 and 7 of the block are not copied by this routine.
    /// </summary>
    internal static unsafe GeneratedClasses.CViewModelBase* AssignViewModelBase(GeneratedClasses.CViewModelBase* target, GeneratedClasses.CViewModelBase* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        return target;
    }

    /// <summary>
    /// Runs dfq and frees the 8-byte block when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyViewModelBase(GeneratedClasses.CViewModelBase* target, uint flags)
    {
        dfq(target);
        if (0 != (flags & 1))
        {
            delete(target, 8u);
        }
        return target;
    }

    /// <summary>
    /// Copies raw bytes at offsets 4 and 5, then three 4-byte ATL.fj fields at 8, 12 and 16 through
    /// gyq, then raw bytes at 20, 21 and 22. The last copied byte, at 22, sits inside the 24-byte
    /// (0x18) size freed by DestroyProgramOutputSettings.
    /// </summary>
    internal static unsafe GeneratedClasses.CProgramOutputSettings* AssignProgramOutputSettings(GeneratedClasses.CProgramOutputSettings* target, GeneratedClasses.CProgramOutputSettings* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        // Each ATL.fj field goes through gyq instead of a raw copy. The arguments are passed
        // target first and source second, the same order the Assign routine itself uses; swapping
        // them would write into source.
        gyq((ATL.fj*) (((IntPtr) target) + 8), (ATL.fj*) (((IntPtr) source) + 8));
        gyq((ATL.fj*) (((IntPtr) target) + 12), (ATL.fj*) (((IntPtr) source) + 12));
        gyq((ATL.fj*) (((IntPtr) target) + 0x10), (ATL.fj*) (((IntPtr) source) + 0x10));
        *((sbyte*) (((IntPtr) target) + 20)) = *((sbyte*) (((IntPtr) source) + 20));
        *((sbyte*) (((IntPtr) target) + 0x15)) = *((sbyte*) (((IntPtr) source) + 0x15));
        *((sbyte*) (((IntPtr) target) + 0x16)) = *((sbyte*) (((IntPtr) source) + 0x16));
        return target;
    }

    /// <summary>
    /// Runs dfr and frees 24 bytes when bit 0 of flags is set, matching the layout walked by
    /// AssignProgramOutputSettings.
    /// </summary>
    internal static unsafe void* DestroyProgramOutputSettings(GeneratedClasses.CProgramOutputSettings* target, uint flags)
    {
        dfr(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x18u);
        }
        return target;
    }

    /// <summary>
    /// Copies bytes 4 and 5 and the int at 8, filling a 12-byte object. Every
    /// EffectSettings-prefixed Assign routine in this class begins with these same three copies. If
    /// this shared prefix changes, each of those routines must change with it.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettings* AssignEffectSettings(GeneratedClasses.CEffectSettings* target, GeneratedClasses.CEffectSettings* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        return target;
    }

    internal static unsafe void* DestroyEffectSettings(GeneratedClasses.CEffectSettings* target, uint flags)
    {
        // Runs dfs and frees 12 bytes when bit 0 of flags is set.
        dfs(target);
        if (0 != (flags & 1))
        {
            delete(target, 0xcu);
        }
        return target;
    }

    /// <summary>
    /// Extends the shared prefix with one more int at offset 12. That ends at 16 bytes, the 0x10
    /// freed by DestroyEffectSettingsImageResolution.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsImageResolution* AssignEffectSettingsImageResolution(GeneratedClasses.CEffectSettingsImageResolution* target, GeneratedClasses.CEffectSettingsImageResolution* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsImageResolution(GeneratedClasses.CEffectSettingsImageResolution* target, uint flags)
    {
        // Runs dft and frees the 16-byte block when bit 0 of flags is set.
        dft(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x10u);
        }
        return target;
    }

    /// <summary>
    /// Adds ints at 12 and 16 after the shared prefix. The last one ends at 20 bytes, matching the
    /// size freed by DestroyEffectSettingsPageCurl.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsPageCurl* AssignEffectSettingsPageCurl(GeneratedClasses.CEffectSettingsPageCurl* target, GeneratedClasses.CEffectSettingsPageCurl* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((int*) (((IntPtr) target) + 0x10)) = *((int*) (((IntPtr) source) + 0x10));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsPageCurl(GeneratedClasses.CEffectSettingsPageCurl* target, uint flags)
    {
        // Runs dfu and frees 20 bytes when bit 0 of flags is set.
        dfu(target);
        if (0 != (flags & 1))
        {
            delete(target, 20u);
        }
        return target;
    }

    /// <summary>
    /// After the prefix, copies an int at 12 and four 8-byte doubles at 16, 24, 32 and 40. It then
    /// hands the fields at 48 (std.et, via cvk) and 56 (std.es, via cvh) to helpers. The 64-byte
    /// (0x40) size freed by DestroyEffectSettingsPerspectiveShear ends right after the field at 56.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsPerspectiveShear* AssignEffectSettingsPerspectiveShear(GeneratedClasses.CEffectSettingsPerspectiveShear* target, GeneratedClasses.CEffectSettingsPerspectiveShear* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((double*) (((IntPtr) target) + 0x10)) = *((double*) (((IntPtr) source) + 0x10));
        *((double*) (((IntPtr) target) + 0x18)) = *((double*) (((IntPtr) source) + 0x18));
        *((double*) (((IntPtr) target) + 0x20)) = *((double*) (((IntPtr) source) + 0x20));
        *((double*) (((IntPtr) target) + 40)) = *((double*) (((IntPtr) source) + 40));
        // The two trailing fields have different declared types and go to different helpers.
        // Neither is copied byte for byte, so a raw memcpy of the whole object would not reproduce
        // this routine.
        cvk((std.et*) (((IntPtr) target) + 0x30), (std.et*) (((IntPtr) source) + 0x30));
        cvh((std.es*) (((IntPtr) target) + 0x38), (std.es*) (((IntPtr) source) + 0x38));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsPerspectiveShear(GeneratedClasses.CEffectSettingsPerspectiveShear* target, uint flags)
    {
        // Runs dfv and frees 64 bytes when bit 0 of flags is set.
        dfv(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x40u);
        }
        return target;
    }

    /// <summary>
    /// Offsets 12 to 15 are not copied: after the int at 8, the doubles start at 16, 24 and 32.
    /// Next come single bytes at 40 and 41 and two more doubles at 48 and 56. The last double ends
    /// at 64, the 0x40 freed by the destroy routine.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsSpotlightMagnify* AssignEffectSettingsSpotlightMagnify(GeneratedClasses.CEffectSettingsSpotlightMagnify* target, GeneratedClasses.CEffectSettingsSpotlightMagnify* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((double*) (((IntPtr) target) + 0x10)) = *((double*) (((IntPtr) source) + 0x10));
        *((double*) (((IntPtr) target) + 0x18)) = *((double*) (((IntPtr) source) + 0x18));
        *((double*) (((IntPtr) target) + 0x20)) = *((double*) (((IntPtr) source) + 0x20));
        *((sbyte*) (((IntPtr) target) + 40)) = *((sbyte*) (((IntPtr) source) + 40));
        *((sbyte*) (((IntPtr) target) + 0x29)) = *((sbyte*) (((IntPtr) source) + 0x29));
        *((double*) (((IntPtr) target) + 0x30)) = *((double*) (((IntPtr) source) + 0x30));
        *((double*) (((IntPtr) target) + 0x38)) = *((double*) (((IntPtr) source) + 0x38));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsSpotlightMagnify(GeneratedClasses.CEffectSettingsSpotlightMagnify* target, uint flags)
    {
        // Runs dfw and frees 64 bytes when bit 0 of flags is set.
        dfw(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x40u);
        }
        return target;
    }

    /// <summary>
    /// Copies the prefix and bytes 12 and 13. It then passes three std.er fields at 16, 24 and 32
    /// to cve and copies doubles at 40 and 48. The second double ends at 56, the 0x38 freed by
    /// DestroyEffectSettingsBorder.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsBorder* AssignEffectSettingsBorder(GeneratedClasses.CEffectSettingsBorder* target, GeneratedClasses.CEffectSettingsBorder* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((sbyte*) (((IntPtr) target) + 12)) = *((sbyte*) (((IntPtr) source) + 12));
        *((sbyte*) (((IntPtr) target) + 13)) = *((sbyte*) (((IntPtr) source) + 13));
        // The three cve fields are 8 bytes apart (0x10, 0x18, 0x20), so each std.er field spans at
        // most 8 bytes.
        cve((std.er*) (((IntPtr) target) + 0x10), (std.er*) (((IntPtr) source) + 0x10));
        cve((std.er*) (((IntPtr) target) + 0x18), (std.er*) (((IntPtr) source) + 0x18));
        cve((std.er*) (((IntPtr) target) + 0x20), (std.er*) (((IntPtr) source) + 0x20));
        *((double*) (((IntPtr) target) + 40)) = *((double*) (((IntPtr) source) + 40));
        *((double*) (((IntPtr) target) + 0x30)) = *((double*) (((IntPtr) source) + 0x30));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsBorder(GeneratedClasses.CEffectSettingsBorder* target, uint flags)
    {
        // Runs dfx and frees 56 bytes when bit 0 of flags is set.
        dfx(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x38u);
        }
        return target;
    }

    /// <summary>
    /// After the prefix, copies six single bytes at 12 to 17 and four ATL.fj fields at 20, 24, 28
    /// and 32 through gyq. Next come an int at 36, a std.eq field at 40 through cvb, and bytes at
    /// 48, 49 and 50. The last byte falls inside the 52-byte (0x34) block.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsCaption* AssignEffectSettingsCaption(GeneratedClasses.CEffectSettingsCaption* target, GeneratedClasses.CEffectSettingsCaption* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((sbyte*) (((IntPtr) target) + 12)) = *((sbyte*) (((IntPtr) source) + 12));
        *((sbyte*) (((IntPtr) target) + 13)) = *((sbyte*) (((IntPtr) source) + 13));
        *((sbyte*) (((IntPtr) target) + 14)) = *((sbyte*) (((IntPtr) source) + 14));
        *((sbyte*) (((IntPtr) target) + 15)) = *((sbyte*) (((IntPtr) source) + 15));
        *((sbyte*) (((IntPtr) target) + 0x10)) = *((sbyte*) (((IntPtr) source) + 0x10));
        *((sbyte*) (((IntPtr) target) + 0x11)) = *((sbyte*) (((IntPtr) source) + 0x11));
        // The four gyq calls step by 4 bytes, from offset 20 to 32, so each ATL.fj field occupies
        // 4 bytes here, as it does in AssignProgramOutputSettings.
        gyq((ATL.fj*) (((IntPtr) target) + 20), (ATL.fj*) (((IntPtr) source) + 20));
        gyq((ATL.fj*) (((IntPtr) target) + 0x18), (ATL.fj*) (((IntPtr) source) + 0x18));
        gyq((ATL.fj*) (((IntPtr) target) + 0x1c), (ATL.fj*) (((IntPtr) source) + 0x1c));
        gyq((ATL.fj*) (((IntPtr) target) + 0x20), (ATL.fj*) (((IntPtr) source) + 0x20));
        *((int*) (((IntPtr) target) + 0x24)) = *((int*) (((IntPtr) source) + 0x24));
        // The std.eq field at 40 is followed by the next copied field at 48, so it spans at most 8
        // bytes.
        cvb((std.eq*) (((IntPtr) target) + 40), (std.eq*) (((IntPtr) source) + 40));
        *((sbyte*) (((IntPtr) target) + 0x30)) = *((sbyte*) (((IntPtr) source) + 0x30));
        *((sbyte*) (((IntPtr) target) + 0x31)) = *((sbyte*) (((IntPtr) source) + 0x31));
        *((sbyte*) (((IntPtr) target) + 50)) = *((sbyte*) (((IntPtr) source) + 50));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsCaption(GeneratedClasses.CEffectSettingsCaption* target, uint flags)
    {
        // Runs dfy and frees 52 bytes when bit 0 of flags is set.
        dfy(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x34u);
        }
        return target;
    }

    /// <summary>
    /// Copies bytes 4, 5 and 8, skipping 6 and 7. It then passes five std.er fields at 12, 20, 28,
    /// 36 and 44 to cve, copies five ints at 52 through 68, and sends two ATL.fj fields at 72 and
    /// 76 through gyq.
    /// </summary>
    internal static unsafe GeneratedClasses.CCaptionOptions* AssignCaptionOptions(GeneratedClasses.CCaptionOptions* target, GeneratedClasses.CCaptionOptions* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((sbyte*) (((IntPtr) target) + 8)) = *((sbyte*) (((IntPtr) source) + 8));
        // These five cve calls are spaced 8 bytes apart (12, 20, 28, 36, 44), the same step as the
        // std.er fields in AssignEffectSettingsBorder.
        cve((std.er*) (((IntPtr) target) + 12), (std.er*) (((IntPtr) source) + 12));
        cve((std.er*) (((IntPtr) target) + 20), (std.er*) (((IntPtr) source) + 20));
        cve((std.er*) (((IntPtr) target) + 0x1c), (std.er*) (((IntPtr) source) + 0x1c));
        cve((std.er*) (((IntPtr) target) + 0x24), (std.er*) (((IntPtr) source) + 0x24));
        cve((std.er*) (((IntPtr) target) + 0x2c), (std.er*) (((IntPtr) source) + 0x2c));
        *((int*) (((IntPtr) target) + 0x34)) = *((int*) (((IntPtr) source) + 0x34));
        *((int*) (((IntPtr) target) + 0x38)) = *((int*) (((IntPtr) source) + 0x38));
        *((int*) (((IntPtr) target) + 60)) = *((int*) (((IntPtr) source) + 60));
        *((int*) (((IntPtr) target) + 0x40)) = *((int*) (((IntPtr) source) + 0x40));
        *((int*) (((IntPtr) target) + 0x44)) = *((int*) (((IntPtr) source) + 0x44));
        // The last gyq field starts at 76 and spans 4 bytes, ending at 80, which is exactly the
        // size freed by DestroyCaptionOptions.
        gyq((ATL.fj*) (((IntPtr) target) + 0x48), (ATL.fj*) (((IntPtr) source) + 0x48));
        gyq((ATL.fj*) (((IntPtr) target) + 0x4c), (ATL.fj*) (((IntPtr) source) + 0x4c));
        return target;
    }

    internal static unsafe void* DestroyCaptionOptions(GeneratedClasses.CCaptionOptions* target, uint flags)
    {
        // Runs dfz and frees the 80-byte block when bit 0 of flags is set.
        dfz(target);
        if (0 != (flags & 1))
        {
            delete(target, 80u);
        }
        return target;
    }

    /// <summary>
    /// After the prefix, copies five doubles at 16, 24, 32, 40 and 48. The last ends at 56, the
    /// 0x38 freed by DestroyEffectSettingsColorAdjustment.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsColorAdjustment* AssignEffectSettingsColorAdjustment(GeneratedClasses.CEffectSettingsColorAdjustment* target, GeneratedClasses.CEffectSettingsColorAdjustment* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((double*) (((IntPtr) target) + 0x10)) = *((double*) (((IntPtr) source) + 0x10));
        *((double*) (((IntPtr) target) + 0x18)) = *((double*) (((IntPtr) source) + 0x18));
        *((double*) (((IntPtr) target) + 0x20)) = *((double*) (((IntPtr) source) + 0x20));
        *((double*) (((IntPtr) target) + 40)) = *((double*) (((IntPtr) source) + 40));
        *((double*) (((IntPtr) target) + 0x30)) = *((double*) (((IntPtr) source) + 0x30));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsColorAdjustment(GeneratedClasses.CEffectSettingsColorAdjustment* target, uint flags)
    {
        // Runs dga and frees 56 bytes when bit 0 of flags is set.
        dga(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x38u);
        }
        return target;
    }

    /// <summary>
    /// Runs dgb and frees a 24-byte (0x18) block when bit 0 of flags is set; no Assign routine for
    /// this type appears in this class.
    /// </summary>
    internal static unsafe void* DestroyEffectSettingsColorReplacement(GeneratedClasses.CEffectSettingsColorReplacement* target, uint flags)
    {
        dgb(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x18u);
        }
        return target;
    }

    /// <summary>
    /// Keeps bytes 4 and 5 like the effect-settings types but, unlike them, has a std.er field at 8
    /// instead of an int. A second std.er field follows at 16, both copied through cve. It then
    /// copies an int at 24, a double at 32 and a byte at 40, all inside the 48-byte (0x30) block.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectColorReplacement* AssignEffectColorReplacement(GeneratedClasses.CEffectColorReplacement* target, GeneratedClasses.CEffectColorReplacement* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        cve((std.er*) (((IntPtr) target) + 8), (std.er*) (((IntPtr) source) + 8));
        cve((std.er*) (((IntPtr) target) + 0x10), (std.er*) (((IntPtr) source) + 0x10));
        *((int*) (((IntPtr) target) + 0x18)) = *((int*) (((IntPtr) source) + 0x18));
        *((double*) (((IntPtr) target) + 0x20)) = *((double*) (((IntPtr) source) + 0x20));
        *((sbyte*) (((IntPtr) target) + 40)) = *((sbyte*) (((IntPtr) source) + 40));
        return target;
    }

    internal static unsafe void* DestroyEffectColorReplacement(GeneratedClasses.CEffectColorReplacement* target, uint flags)
    {
        // Runs dgc and frees 48 bytes when bit 0 of flags is set.
        dgc(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x30u);
        }
        return target;
    }

    /// <summary>
    /// Runs dgd and frees a 72-byte (0x48) block when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyEffectSettingsEdge(GeneratedClasses.CEffectSettingsEdge* target, uint flags)
    {
        dgd(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x48u);
        }
        return target;
    }

    /// <summary>
    /// Copies the prefix and two more ints at 12 and 16. The last ends at 20, the size freed by
    /// DestroyEffectSettingsFilter.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsFilter* AssignEffectSettingsFilter(GeneratedClasses.CEffectSettingsFilter* target, GeneratedClasses.CEffectSettingsFilter* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((int*) (((IntPtr) target) + 0x10)) = *((int*) (((IntPtr) source) + 0x10));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsFilter(GeneratedClasses.CEffectSettingsFilter* target, uint flags)
    {
        // Runs dge and frees 20 bytes when bit 0 of flags is set.
        dge(target);
        if (0 != (flags & 1))
        {
            delete(target, 20u);
        }
        return target;
    }

    /// <summary>
    /// After the prefix, copies an int at 12 and one byte at 16. Offsets 17 to 19 of the 20-byte
    /// block freed by DestroyEffectSettingsRotation are not copied.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsRotation* AssignEffectSettingsRotation(GeneratedClasses.CEffectSettingsRotation* target, GeneratedClasses.CEffectSettingsRotation* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((sbyte*) (((IntPtr) target) + 0x10)) = *((sbyte*) (((IntPtr) source) + 0x10));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsRotation(GeneratedClasses.CEffectSettingsRotation* target, uint flags)
    {
        // Runs dgf and frees 20 bytes when bit 0 of flags is set.
        dgf(target);
        if (0 != (flags & 1))
        {
            delete(target, 20u);
        }
        return target;
    }

    /// <summary>
    /// Copies the prefix, an int at 12, a byte at 16, and four ints at 20, 24, 28 and 32. The last
    /// int ends at 36, the 0x24 freed by DestroyEffectSettingsScale.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsScale* AssignEffectSettingsScale(GeneratedClasses.CEffectSettingsScale* target, GeneratedClasses.CEffectSettingsScale* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        *((sbyte*) (((IntPtr) target) + 0x10)) = *((sbyte*) (((IntPtr) source) + 0x10));
        *((int*) (((IntPtr) target) + 20)) = *((int*) (((IntPtr) source) + 20));
        *((int*) (((IntPtr) target) + 0x18)) = *((int*) (((IntPtr) source) + 0x18));
        *((int*) (((IntPtr) target) + 0x1c)) = *((int*) (((IntPtr) source) + 0x1c));
        *((int*) (((IntPtr) target) + 0x20)) = *((int*) (((IntPtr) source) + 0x20));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsScale(GeneratedClasses.CEffectSettingsScale* target, uint flags)
    {
        // Runs dgg and frees 36 bytes when bit 0 of flags is set.
        dgg(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x24u);
        }
        return target;
    }

    /// <summary>
    /// Copies the prefix and an int at 12, passes a std.er field at 16 to cve, then copies an int
    /// at 24. That int ends at 28, the 0x1c freed by DestroyEffectSettingsShadow.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsShadow* AssignEffectSettingsShadow(GeneratedClasses.CEffectSettingsShadow* target, GeneratedClasses.CEffectSettingsShadow* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((int*) (((IntPtr) target) + 12)) = *((int*) (((IntPtr) source) + 12));
        cve((std.er*) (((IntPtr) target) + 0x10), (std.er*) (((IntPtr) source) + 0x10));
        *((int*) (((IntPtr) target) + 0x18)) = *((int*) (((IntPtr) source) + 0x18));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsShadow(GeneratedClasses.CEffectSettingsShadow* target, uint flags)
    {
        // Runs dgh and frees 28 bytes when bit 0 of flags is set.
        dgh(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x1cu);
        }
        return target;
    }

    /// <summary>
    /// Copies the prefix, a byte at 12, and four ints at 16, 20, 24 and 28. The last int ends at
    /// 32, the 0x20 freed by DestroyEffectSettingsTrim.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsTrim* AssignEffectSettingsTrim(GeneratedClasses.CEffectSettingsTrim* target, GeneratedClasses.CEffectSettingsTrim* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        *((sbyte*) (((IntPtr) target) + 12)) = *((sbyte*) (((IntPtr) source) + 12));
        *((int*) (((IntPtr) target) + 0x10)) = *((int*) (((IntPtr) source) + 0x10));
        *((int*) (((IntPtr) target) + 20)) = *((int*) (((IntPtr) source) + 20));
        *((int*) (((IntPtr) target) + 0x18)) = *((int*) (((IntPtr) source) + 0x18));
        *((int*) (((IntPtr) target) + 0x1c)) = *((int*) (((IntPtr) source) + 0x1c));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsTrim(GeneratedClasses.CEffectSettingsTrim* target, uint flags)
    {
        // Runs dgi and frees 32 bytes when bit 0 of flags is set.
        dgi(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x20u);
        }
        return target;
    }

    /// <summary>
    /// Mixes three copy styles. After the prefix it sends an ATL.fj field at 12 through gyq, then
    /// raw-copies doubles at 16, 24 and 32, a byte at 40, an int at 44, a double at 48 and bytes at
    /// 56, 57 and 58. Finally it passes the std.er field at 60 to cve; the object spans 72 bytes.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsWatermark* AssignEffectSettingsWatermark(GeneratedClasses.CEffectSettingsWatermark* target, GeneratedClasses.CEffectSettingsWatermark* source)
    {
        *((sbyte*) (((IntPtr) target) + 4)) = *((sbyte*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 5)) = *((sbyte*) (((IntPtr) source) + 5));
        *((int*) (((IntPtr) target) + 8)) = *((int*) (((IntPtr) source) + 8));
        gyq((ATL.fj*) (((IntPtr) target) + 12), (ATL.fj*) (((IntPtr) source) + 12));
        *((double*) (((IntPtr) target) + 0x10)) = *((double*) (((IntPtr) source) + 0x10));
        *((double*) (((IntPtr) target) + 0x18)) = *((double*) (((IntPtr) source) + 0x18));
        *((double*) (((IntPtr) target) + 0x20)) = *((double*) (((IntPtr) source) + 0x20));
        *((sbyte*) (((IntPtr) target) + 40)) = *((sbyte*) (((IntPtr) source) + 40));
        *((int*) (((IntPtr) target) + 0x2c)) = *((int*) (((IntPtr) source) + 0x2c));
        *((double*) (((IntPtr) target) + 0x30)) = *((double*) (((IntPtr) source) + 0x30));
        *((sbyte*) (((IntPtr) target) + 0x38)) = *((sbyte*) (((IntPtr) source) + 0x38));
        *((sbyte*) (((IntPtr) target) + 0x39)) = *((sbyte*) (((IntPtr) source) + 0x39));
        *((sbyte*) (((IntPtr) target) + 0x3a)) = *((sbyte*) (((IntPtr) source) + 0x3a));
        // The cve field at 60 is the last one copied, so the std.er field is the final member this
        // routine touches in the 72-byte block.
        cve((std.er*) (((IntPtr) target) + 60), (std.er*) (((IntPtr) source) + 60));
        return target;
    }

    internal static unsafe void* DestroyEffectSettingsWatermark(GeneratedClasses.CEffectSettingsWatermark* target, uint flags)
    {
        // Runs dgj and frees 72 bytes when bit 0 of flags is set.
        dgj(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x48u);
        }
        return target;
    }

    /// <summary>
    /// Runs dgk and frees a 56-byte (0x38) block when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyDocumentInfo(GeneratedClasses.CDocumentInfo* target, uint flags)
    {
        dgk(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x38u);
        }
        return target;
    }

    /// <summary>
    /// Runs dgl and frees a 16-byte block when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyStringListContainer(GeneratedClasses.CStringListContainer* target, uint flags)
    {
        dgl(target);
        if (0 != (flags & 1))
        {
            delete(target, 0x10u);
        }
        return target;
    }

    /// <summary>
    /// Unlike the other concrete types, this one has a 4-byte int at offset 4 rather than two
    /// single bytes. It then copies a byte at 8, inside the 12-byte block freed by
    /// DestroyShowMessageResult.
    /// </summary>
    internal static unsafe GeneratedClasses.CShowMessageResult* AssignShowMessageResult(GeneratedClasses.CShowMessageResult* target, GeneratedClasses.CShowMessageResult* source)
    {
        *((int*) (((IntPtr) target) + 4)) = *((int*) (((IntPtr) source) + 4));
        *((sbyte*) (((IntPtr) target) + 8)) = *((sbyte*) (((IntPtr) source) + 8));
        return target;
    }

    internal static unsafe void* DestroyShowMessageResult(GeneratedClasses.CShowMessageResult* target, uint flags)
    {
        // Runs dgm and frees 12 bytes when bit 0 of flags is set.
        dgm(target);
        if (0 != (flags & 1))
        {
            delete(target, 12u);
        }
        return target;
    }

    /// <summary>
    /// Reads nothing from source and writes nothing to target; it only returns target. Every
    /// I-prefixed Assign routine from here through AssignAboutDialog has this same body, so calling
    /// any of them leaves the target's memory as it was.
    /// </summary>
    internal static unsafe GeneratedClasses.IToasterInterop* AssignToasterInterop(GeneratedClasses.IToasterInterop* target, GeneratedClasses.IToasterInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IShareHistoryInterop* AssignShareHistoryInterop(GeneratedClasses.IShareHistoryInterop* target, GeneratedClasses.IShareHistoryInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IProgramOutputManagerController* AssignProgramOutputManagerController(GeneratedClasses.IProgramOutputManagerController* target, GeneratedClasses.IProgramOutputManagerController* source) => 
        target;

    internal static unsafe GeneratedClasses.IFeatureSwitch* AssignFeatureSwitch(GeneratedClasses.IFeatureSwitch* target, GeneratedClasses.IFeatureSwitch* source) => 
        target;

    internal static unsafe GeneratedClasses.IFeatureSwitchController* AssignFeatureSwitchController(GeneratedClasses.IFeatureSwitchController* target, GeneratedClasses.IFeatureSwitchController* source) => 
        target;

    internal static unsafe GeneratedClasses.IVideoFromImagesController* AssignVideoFromImagesController(GeneratedClasses.IVideoFromImagesController* target, GeneratedClasses.IVideoFromImagesController* source) => 
        target;

    internal static unsafe GeneratedClasses.IVideoFromImagesInterop* AssignVideoFromImagesInterop(GeneratedClasses.IVideoFromImagesInterop* target, GeneratedClasses.IVideoFromImagesInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.ITrackerbirdController* AssignTrackerbirdController(GeneratedClasses.ITrackerbirdController* target, GeneratedClasses.ITrackerbirdController* source) => 
        target;

    internal static unsafe GeneratedClasses.IRegistryConfig* AssignRegistryConfig(GeneratedClasses.IRegistryConfig* target, GeneratedClasses.IRegistryConfig* source) => 
        target;

    internal static unsafe GeneratedClasses.IOutputInstallerInterop* AssignOutputInstallerInterop(GeneratedClasses.IOutputInstallerInterop* target, GeneratedClasses.IOutputInstallerInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IOutputterInterop* AssignOutputterInterop(GeneratedClasses.IOutputterInterop* target, GeneratedClasses.IOutputterInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.ISharingStateInterop* AssignSharingStateInterop(GeneratedClasses.ISharingStateInterop* target, GeneratedClasses.ISharingStateInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IOutputIdProvider* AssignOutputIdProvider(GeneratedClasses.IOutputIdProvider* target, GeneratedClasses.IOutputIdProvider* source) => 
        target;

    internal static unsafe GeneratedClasses.IOutputController* AssignOutputController(GeneratedClasses.IOutputController* target, GeneratedClasses.IOutputController* source) => 
        target;

    internal static unsafe GeneratedClasses.IOutputManagerInterop* AssignOutputManagerInterop(GeneratedClasses.IOutputManagerInterop* target, GeneratedClasses.IOutputManagerInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IImportController* AssignImportController(GeneratedClasses.IImportController* target, GeneratedClasses.IImportController* source) => 
        target;

    internal static unsafe GeneratedClasses.IBuiltInOutputHandler* AssignBuiltInOutputHandler(GeneratedClasses.IBuiltInOutputHandler* target, GeneratedClasses.IBuiltInOutputHandler* source) => 
        target;

    internal static unsafe GeneratedClasses.ISignInContextController* AssignSignInContextController(GeneratedClasses.ISignInContextController* target, GeneratedClasses.ISignInContextController* source) => 
        target;

    internal static unsafe GeneratedClasses.ISignInContextInterop* AssignSignInContextInterop(GeneratedClasses.ISignInContextInterop* target, GeneratedClasses.ISignInContextInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.ILicensingWrapperController* AssignLicensingWrapperController(GeneratedClasses.ILicensingWrapperController* target, GeneratedClasses.ILicensingWrapperController* source) => 
        target;

    internal static unsafe GeneratedClasses.IOfflineActivation* AssignOfflineActivation(GeneratedClasses.IOfflineActivation* target, GeneratedClasses.IOfflineActivation* source) => 
        target;

    internal static unsafe GeneratedClasses.IRegistrationManager* AssignRegistrationManager(GeneratedClasses.IRegistrationManager* target, GeneratedClasses.IRegistrationManager* source) => 
        target;

    internal static unsafe GeneratedClasses.IIdentitySignInContextInterop* AssignIdentitySignInContextInterop(GeneratedClasses.IIdentitySignInContextInterop* target, GeneratedClasses.IIdentitySignInContextInterop* source) => 
        target;

    /// <summary>
    /// Same no-op body: the return value is the unchanged target pointer, and source is ignored.
    /// </summary>
    internal static unsafe GeneratedClasses.IObsaDexIdentityWrapperController* AssignObsaDexIdentityWrapperController(GeneratedClasses.IObsaDexIdentityWrapperController* target, GeneratedClasses.IObsaDexIdentityWrapperController* source) => 
        target;

    internal static unsafe GeneratedClasses.IDynamicResourcesWrapper* AssignDynamicResourcesWrapper(GeneratedClasses.IDynamicResourcesWrapper* target, GeneratedClasses.IDynamicResourcesWrapper* source) => 
        target;

    internal static unsafe GeneratedClasses.ICrashInInteropController* AssignCrashInInteropController(GeneratedClasses.ICrashInInteropController* target, GeneratedClasses.ICrashInInteropController* source) => 
        target;

    internal static unsafe GeneratedClasses.ICrashInNativeController* AssignCrashInNativeController(GeneratedClasses.ICrashInNativeController* target, GeneratedClasses.ICrashInNativeController* source) => 
        target;

    internal static unsafe GeneratedClasses.IWindowUtil* AssignWindowUtil(GeneratedClasses.IWindowUtil* target, GeneratedClasses.IWindowUtil* source) => 
        target;

    internal static unsafe GeneratedClasses.IParentWindowWrapperInterop* AssignParentWindowWrapperInterop(GeneratedClasses.IParentWindowWrapperInterop* target, GeneratedClasses.IParentWindowWrapperInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IAppUtilsController* AssignAppUtilsController(GeneratedClasses.IAppUtilsController* target, GeneratedClasses.IAppUtilsController* source) => 
        target;

    internal static unsafe GeneratedClasses.IIPCNotifyController* AssignIPCNotifyController(GeneratedClasses.IIPCNotifyController* target, GeneratedClasses.IIPCNotifyController* source) => 
        target;

    internal static unsafe GeneratedClasses.IRedirect* AssignRedirect(GeneratedClasses.IRedirect* target, GeneratedClasses.IRedirect* source) => 
        target;

    internal static unsafe GeneratedClasses.IDotNetAppUtils* AssignDotNetAppUtils(GeneratedClasses.IDotNetAppUtils* target, GeneratedClasses.IDotNetAppUtils* source) => 
        target;

    internal static unsafe GeneratedClasses.IMessageBoxFactoryInterop* AssignMessageBoxFactoryInterop(GeneratedClasses.IMessageBoxFactoryInterop* target, GeneratedClasses.IMessageBoxFactoryInterop* source) => 
        target;

    internal static unsafe GeneratedClasses.IAboutDialogController* AssignAboutDialogController(GeneratedClasses.IAboutDialogController* target, GeneratedClasses.IAboutDialogController* source) => 
        target;

    internal static unsafe GeneratedClasses.IAboutDialog* AssignAboutDialog(GeneratedClasses.IAboutDialog* target, GeneratedClasses.IAboutDialog* source) => 
        target;

    /// <summary>
    /// Like the interface routines above, it copies nothing and returns target unchanged.
    /// </summary>
    internal static unsafe CrashReporter* AssignCrashReporter(CrashReporter* target, CrashReporter* source) => 
        target;

    /// <summary>
    /// Has the same signature and body as AssignCrashReporter, so both return the unchanged target
    /// and leave memory untouched.
    /// </summary>
    internal static unsafe CrashReporter* AssignCrashReporterDuplicate(CrashReporter* target, CrashReporter* source) => 
        target;

    /// <summary>
    /// Builds a managed string from exactly _count chars starting at _src. The string constructor
    /// copies that many chars, embedded null chars included, and does not stop at a terminator. The
    /// caller must make sure _src points to at least _count readable chars.
    /// </summary>
    internal static unsafe string CharsToString(char* _src, uint _count)
    {
        // 0x7fffffff is the largest value an int can hold. A larger uint would turn negative in
        // the cast below; for example, 0x80000000 would become -2147483648. Such counts are
        // rejected here, before any memory is read.
        if (_count > 0x7fffffff)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // For example, with _count 3 and _src pointing at 'a', 'b', 'c', the cast gives length 3
        // and the result is "abc".
        return new string(_src, 0, (int) _count);
    }
}
