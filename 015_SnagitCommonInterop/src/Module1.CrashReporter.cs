/*
 * Hooks a crash reporter into the interop layer: setup passes a bitmap handle to CrashReporter and
 * registers the reporter as a controller, while CrashInInterop passes a null pointer into native
 * code.
 */
using msclr.interop;
using System;
using GeneratedEnums;
using SnagitCommonDotNet.Utilities;

internal partial class Module1
{
    internal static unsafe void InitializeCrashReporter(SnagitCommonInterop.CrashReporter* reporter, HBITMAP__* bitmap)
    {
        CrashReporter.Initialize((IntPtr)(void*)bitmap);
        // The reporter is reinterpreted as the same controller type that
        // SetCrashInInteropController accepts.
        eqx((GeneratedClasses.ICrashInInteropController*)reporter);
    }

    internal static unsafe void CleanupCrashReporter(SnagitCommonInterop.CrashReporter* reporter)
    {
        CrashReporter.Cleanup();
    }

    internal static unsafe void CrashInInterop()
    {
        ATL.fj* target = null;
        // target is always null, so gyp always receives a null pointer.
        gyp((ATL.hv*)target);
    }

    internal static unsafe void CrashReporterCrashInInterop(SnagitCommonInterop.CrashReporter* reporter)
    {
        // The reporter argument is not used here.
        CrashInInterop();
    }

    internal static unsafe void SetCrashInInteropController(GeneratedClasses.ICrashInInteropController* instance)
    {
        eqx(instance);
    }
}
