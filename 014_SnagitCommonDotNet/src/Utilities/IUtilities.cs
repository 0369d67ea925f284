using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.Utilities
{
    public interface IParentWindowWrapper
    {
        IntPtr Handle { get; }

        bool IsMaximized { get; }

        event EventHandler WindowBeforeClosing;
    }

    public interface IParentWindowWrapperInterop
    {
        void SetRootHandle(IntPtr handle);

        void NotifyWindowActivated(bool activated);

        void NotifyPositionChanged(bool isMaximized);

        void NotifyWindowHidden();

        void NotifyBeforeWindowClosing();

        void NotifyWindowClosing(bool closing);

        void NotifyMouseLButtonDown();

        void UpdateDpi();
    }

    public interface ISnagitPaths
    {
        string UserSettingsDirectory { get; }

        string UserSettingsDirectoryMajorSpecific { get; }

        string AppDataRoamingSnagitDirectory { get; }

        string IdentityCacheDirectory { get; }

        string OutputInstallRootDirectory { get; }

        string OutputInstallDirectory { get; }

        string DefaultOutputsDirectory { get; }

        IReadOnlyCollection<string> OldSettingsDirectories { get; }
    }

    public interface IFontUtils
    {
        ObservableMruList<string> RecentFontFamilies { get; }

        ObservableCollection<string> AvailableFontFamilies { get; }

        FontFamily CreateFontFamily(string familyName);

        bool IsSymbolFont(FontFamily fontFamily);
    }

    public interface IWindowUtil
    {
        bool AreWindowsOpen();

        bool IsModalWindowActive();
    }

    public interface IPowerOptions
    {
        void PreventSleep();

        void AllowSleep();
    }

    public enum ColorPickerMode
    {
        Unset,
        Classic,
        MyColors,
        CustomColors,
        ThemeSettingColor,
        ThemeSelectingColor
    }

    public interface IDotNetAppUtils
    {
        void EnsureApplication();

        void SetUICulture(string cultureCode);

        void LoadThemes(int theme);

        void InitializeColorPicker(ColorPickerMode defaultMode);

        void ReloadColorPickerMyColors();
    }

    public interface IMyColorsSerialization
    {
        string Serialize(MyColors myColors);

        void SerializeToFile(MyColors myColors);

        MyColors Deserialize(string json);

        MyColors DeserializeFromFile();
    }

    public interface ISettingsSerializer<T>
    {
        T MigrateAndDeserialize(string fileName);

        void Serialize(string fileName, T settings);
    }
}
