namespace SnagitCommonDotNet.Utilities
{
    public interface IRedirect
    {
        string GetProductName();

        string ResolveRedirectToUrl(string redirect);

        void LaunchRedirect(string redirect);

        void LaunchHelpRedirect(string redirect);
    }

    public interface IAppUtilsController
    {
        bool IsBetaActive();
    }

    public enum IPCNotifyProcess
    {
        processSnagItCapture,
        processSnagItEditor
    }

    public enum IPCNotifyWhich
    {
        ipcColorPickerReloadMyColors,
        ipcSetEnableOneClick,
        ipcGoPreviousImage,
        ipcGoNextImage,
        ipcChangeVfiBackgroundColor
    }

    public interface IIPCNotifyController
    {
        void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which);

        void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which, int value);

        void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which, string value);
    }

    public interface ICrashInNativeController
    {
        void DoCrashInNative();
    }

    public interface ICrashInInteropController
    {
        void DoCrashInInterop();
    }
}
