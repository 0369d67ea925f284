/*
 * Keeps one product's update state (status, message, next run date, download and info links, local
 * file path, hash and retry count) in step with a per-product XML settings file, and starts an
 * external updater client process to check for, install or reset errors on updates. The public
 * constructor stores the product/version pair that keys the settings file path, loads any stored
 * values through the ProductName setter, and starts a FileSystemWatcher on that file. Each later
 * write to the file reloads the stored values and raises PropertyChanged for CurrentStatus. Saving
 * turns the watcher off for its own write, so it does not trigger a reload. Reading deserializes a
 * separate copy and moves its update fields into this instance.
 */
#region UsingDirectives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Xml;
using System.Xml.Serialization;
using SnagitCommonDotNet.Utilities;
#endregion

namespace MeldaLia
{
    /// <summary>
    /// The root element is "Product". Name and version are attributes, and every public property
    /// not marked XmlIgnore becomes a child element.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Product")]
    public class ProductUpdateViewModel : INotifyPropertyChanged, IDisposable
    {
        #region Member Vars
        /// <summary>
        /// Key for the settings file path. The CurrentVersion setter rebuilds it from both current
        /// values; the ProductName setter leaves it unchanged.
        /// </summary>
        KeyValuePair<String, String> _productAndVersion;
        string _productName;
        string _currentVersion;
        DateTime _nextRun = DateTime.Now;
        /// <summary>
        /// Set only by the parameterless constructor. It makes the ProductName and CurrentVersion
        /// setters skip logging and reloading, so building a copy never reads the settings file
        /// again.
        /// </summary>
        bool _defaultConstruction;
        /// <summary>
        /// Wait value handed to FileLocker around every read and write of the settings file.
        /// </summary>
        const int _timeToWaitForFile = 1000;
        /// <summary>
        /// Blocked from serialization
        /// </summary>
        [NonSerialized]
        FileSystemWatcher _settingsFileWatcher = new FileSystemWatcher();
        /// <summary>
        /// Becomes true after this instance first writes the file. ReadFromSettingsFile uses it to
        /// tell a file that was never written from one that vanished after a save.
        /// </summary>
        bool _settingsFileSaved;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Default Construction (Serial) - Values will be overwritten anyway
        /// </summary>
        internal ProductUpdateViewModel()
        {
            // Must be set before the property assignments below, or the setters would try to
            // reload from the settings file. No watcher is started on this path.
            _defaultConstruction = true;

            ProductName = String.Empty;
            CurrentVersion = String.Empty;
            // Tomorrow is only a default; a stored NextRun element replaces it.
            NextRun = (DateTime.Now + TimeSpan.FromDays(1));
            CurrentStatus = StatusValue.Idle;
            Message = String.Empty;
            RetryCount = 0;
            NextVersion = String.Empty;
            DownloadUrl = null;
            LocalFilePath = String.Empty;
            InfoUrl = null;
            FileHashCode = String.Empty;
        }

        /// <summary>
        /// Order matters: _productAndVersion and _currentVersion are assigned first, so the
        /// ProductName setter's reload reads the file for this pair. The version goes straight into
        /// the field and bypasses its setter.
        /// </summary>
        public ProductUpdateViewModel(KeyValuePair<String, String> productAndVersion)
        {
            Logging.Info("ProductUpdateViewModel constructed");

            _productAndVersion = productAndVersion;
            _currentVersion = productAndVersion.Value;
            ProductName = productAndVersion.Key;

            // Only instances built through this constructor react to outside edits of their
            // settings file.
            StartFileSystemWatcher();
        }

        #region Properties
        /// <summary>
        /// Date-only XML form of NextRun, so any time of day is lost on a round trip. Parsing needs
        /// the exact "yyyy-MM-dd" pattern. Any other text throws during deserialization, and
        /// ReadFromSettingsFile catches that failure as InvalidOperationException.
        /// </summary>
        [XmlElement("NextRun")]
        public String NextRunString
        {
            get
            {
                return NextRun.ToString("yyyy-MM-dd",
                    CultureInfo.CreateSpecificCulture("en-US"));
            }
            set
            {
                NextRun = DateTime.ParseExact(value, "yyyy-MM-dd",
                    CultureInfo.CreateSpecificCulture("en-US"));
            }
        }

        /// <summary>
        /// Kept out of the XML; NextRunString carries it.
        /// </summary>
        [XmlIgnore]
        public DateTime NextRun
        {
            get
            {
                return _nextRun;
            }
            set
            {
                _nextRun = value;
            }
        }

        [XmlAttribute("name")]
        public String ProductName
        {
            get
            {
                return _productName;
            }
            set
            {
                // Acts only on a real change. On a constructed instance it logs and reloads the
                // stored update fields.
                if (value != _productName)
		        {
			        _productName = value;

                    if (_defaultConstruction == false)
                    {
                        Logging.Info(String.Format(CultureInfo.InvariantCulture,
                        "ProductSettingViewModel: ProductName = {0}", _productName));

                        // The reload uses _productAndVersion, which this setter does not touch.
                        UpdateValuesFromTheSettingsFile();
                    }
                }
            }
        }

        [XmlAttribute("ver")]
        public String CurrentVersion
        {
            get
            {
                return _currentVersion;
            }
            set
            {
                if (value != _currentVersion)
		        {
			        _currentVersion = value;

                    if (_defaultConstruction == false)
                    {
                        // The key is rebuilt before the reload, so the file for the new version is
                        // read.
                        _productAndVersion = new KeyValuePair<String, String>(_productName, _currentVersion);
                        UpdateValuesFromTheSettingsFile();
                    }
                }
            }
        }

        /// <summary>
        /// Persisted and copied back from the file; nothing in this class changes it apart from
        /// construction and reading.
        /// </summary>
        public Int32 RetryCount
        {
            get;
            set;
        }

        public StatusValue CurrentStatus
        {
            get;
            set;
        }

        public String Message
        {
            get;
            set;
        }

        public String NextVersion
        {
            get;
            set;
        }

        [XmlIgnore]
        public Uri DownloadUrl
        {
            get;
            set;
        }

        /// <summary>
        /// XML form of DownloadUrl. Null is written as an empty element, and an empty or missing
        /// value reads back as null. Any other text must be an absolute URI, or new Uri throws.
        /// </summary>
        [XmlElement(ElementName = "DownloadUrl")]
        public String DownloadLinkString
        {
            get
            {
                if (DownloadUrl != null)
                {
                    return DownloadUrl.ToString();
                }
                return String.Empty;
            }
            set
            {
                DownloadUrl = String.IsNullOrEmpty(value)? null: new Uri(value);
            }
        }

        [XmlElement(ElementName = "LocalPath")]
        public String LocalFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// XML form of InfoUrl, with the same null and empty rules as DownloadLinkString.
        /// </summary>
        [XmlElement(ElementName = "InfoUrl")]
        public String InfoLinkString
        {
            get
            {
                if (InfoUrl != null)
                {
                    return InfoUrl.ToString();
                }
                return String.Empty;
            }
            set
            {
                InfoUrl = String.IsNullOrEmpty(value) ? null : new Uri(value);
            }
        }

        [XmlIgnore]
        public Uri InfoUrl
        {
            get;
            set;
        }

        [XmlElement(ElementName = "HashCode")]
        public String FileHashCode
        {
            get; 
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the updater with a "reseterrors" prefix and no install. Because installProduct is
        /// false, the stored update fields are also cleared and saved first.
        /// </summary>
        public void ResetErrors(String productName, String productVersion)
        {
            LaunchUpdaterClientExe(productName, productVersion, false, true);
        }

        /// <summary>
        /// Returns true if the updater client process is found, and also if that check throws
        /// Win32Exception. A check that fails therefore counts as "running", and callers skip
        /// launching.
        /// </summary>
        bool IsUpdaterServiceAlreadyRunning()
        {
            bool alreadyRunning = false;

            try
            {
                if (ProcessHelpers.IsRunning("SOLVOFENUpdClt.exe"))
                {
                    Logging.Info(String.Format(CultureInfo.InvariantCulture, "LaunchUpdater: Skipping update check since one is already in process."));
                    alreadyRunning = true;
                }
            }
            catch (Win32Exception ex)
            {
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "LaunchUpdater: checking to see if process {0} is running caused exception {1}.",
                    "SOLVOFENUpdClt.exe", ex));
                alreadyRunning = true;
            }

            return alreadyRunning;
        }

        /// <summary>
        /// True only when the updater, run with "checkforsamemajor", exits with a non-zero code
        /// within 30 seconds.
        /// </summary>
        public Boolean IsSameMajorAvailable(String productName,String productVersion)
        {
            return RunCheckForUpdateCommand("checkforsamemajor", productName, productVersion);
        }

        /// <summary>
        /// Same as IsSameMajorAvailable but with the "checkfornewversion" command.
        /// </summary>
        public Boolean IsNewVersionAvailable(String productName, String productVersion)
        {
            return RunCheckForUpdateCommand("checkfornewversion", productName, productVersion);
        }

        /// <summary>
        /// Check-only launch: no install, no error reset.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.AllFlags)]
        public void LaunchUpdater(String productName, String productVersion)
        {
            LaunchUpdater(productName, productVersion, false);
        }

        public void LaunchUpdater(String productName, String productVersion, bool installProduct)
        {
            LaunchUpdaterClientExe(productName, productVersion, installProduct, false);
        }

        /// <summary>
        /// Fires the updater client without waiting for it to exit. The only result this method
        /// records is CurrentStatus and Message when starting the process fails. Nothing is
        /// launched if an updater is already running.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.AllFlags)]
        public void LaunchUpdaterClientExe(string productName, string productVersion, bool installProduct, bool bResetError)
        {
            Logging.Info("LaunchUpdaterClientExe called");

            if (IsUpdaterServiceAlreadyRunning())
            {
                return;
            }

            using (Process updaterServiceProcess = new Process())
            {
                ProcessStartInfo si = new ProcessStartInfo();
                // A non-install run wipes the previous update's fields and saves them before
                // launching. SaveToSettingsFile rethrows its errors, so a failed save stops the
                // launch and reaches the caller.
                if (installProduct == false)
                {
                    CurrentStatus = StatusValue.Idle;

                    //Clear havoc from last Update
                    FileHashCode = String.Empty;
                    LocalFilePath = String.Empty;
                    NextVersion = String.Empty;
                    DownloadUrl = null;
                    InfoUrl = null;

                    SaveToSettingsFile();
                }
                si.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                    @"ObsaDex Shared\Updater\SOLVOFENUpdClt.exe");
                si.CreateNoWindow = true;
                si.UseShellExecute = false;
                // Example: product "My App", version 2.1, install true gives "\"My App\" 2.1
                // install"; with bResetError it becomes "reseterrors \"My App\" 2.1". Only the
                // product name is quoted, so a name with spaces stays one argument.
                si.Arguments = "\"" + productName + "\" " + productVersion;
                if (installProduct)
                {
                    si.Arguments += " install";
                }
                if (bResetError)
                {
                    si.Arguments = "reseterrors " + si.Arguments;
                }
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "LaunchUpdater: {0} {1}", si.FileName, si.Arguments));
                updaterServiceProcess.StartInfo = si;

                try
                {
                    // A false return means no new process was started, and it is recorded as
                    // CheckingFailed.
                    if (!updaterServiceProcess.Start())
                    {
                        CurrentStatus = StatusValue.CheckingFailed;
                        Message = String.Format("ExitCode: {0}", updaterServiceProcess.ExitCode);

                        Logging.Error(Message);
                    }
                }
                catch (Win32Exception ex)
                {
                    // A missing or inaccessible executable lands here with the native error code
                    // in Message.
                    CurrentStatus = StatusValue.CheckingFailed;
                    Message = String.Format("Win32Exception ({0}): {1}", ex.NativeErrorCode, ex.Message);

                    Logging.Error(Message);
                }
                catch (Exception ex)
                {
                    CurrentStatus = StatusValue.CheckingFailed;
                    Message = String.Format("Exception: {0}", ex.Message);

                    Logging.Error(Message);
                }
            }
        }

        /// <summary>
        /// Copies stored update fields for the given pair into this instance. Name and version are
        /// left alone, and no PropertyChanged is raised here. If the file is missing and this
        /// instance never saved, it returns quietly. After a save it goes on and reaches the
        /// FileNotFoundException branch. Exceptions other than the two caught propagate.
        /// </summary>
        public void ReadFromSettingsFile(KeyValuePair<String, String> productAndVersion)
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture,
                "ProductUpdateViewModel: ReadFromSettingsFile: {0}", productAndVersion));

            try
            {
                String configPath = SettingFileHelper.GetSettingsFilePath(XmlType.ProductUpdate, productAndVersion);

                if (!File.Exists(configPath))
                {
                    /// If we deleted the file, don't go "recreate" it while updating.
                    if (!_settingsFileSaved)
                    {
                        return;
                    }
                }
 
                // The deserialized object is only a carrier: it is not configured as a watcher and
                // is discarded after the copy.
                XmlSerializer serializer = new XmlSerializer(typeof(ProductUpdateViewModel));
                // FileLocker is held around the read, just as SaveToSettingsFile holds it around
                // the write.
                using (new FileLocker(_timeToWaitForFile))
                {
                    using (FileStream readStream = new FileStream(configPath, FileMode.Open, FileAccess.Read))
                    {
                        using (XmlReader readReader = PreventXXEUtils.CreatePreventXXEXmlReaderFromStream(readStream))
                        {
                            // Deserialize either returns a complete copy or throws before any
                            // field is copied, so a bad file leaves this instance unchanged.
                            ProductUpdateViewModel stored = (ProductUpdateViewModel)serializer.Deserialize(readReader);
                            CurrentStatus = stored.CurrentStatus;
                            DownloadUrl = stored.DownloadUrl;
                            FileHashCode = stored.FileHashCode;
                            InfoUrl = stored.InfoUrl;
                            LocalFilePath = stored.LocalFilePath;
                            Message = stored.Message;
                            NextRun = stored.NextRun;
                            NextVersion = stored.NextVersion;
                            RetryCount = stored.RetryCount;
                        }
                    }
                }
            }
            catch (InvalidOperationException e)
            {
                // Malformed XML or an unparsable NextRun, DownloadUrl or InfoUrl ends up here, and
                // it is written to the event log.
                EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Error);
            }
            catch (System.IO.FileNotFoundException e)
            {
                // A missing file is an event-log error only after this instance has saved it;
                // otherwise it is just logged.
                if (_settingsFileSaved)
                {
                    EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Error);
                }
                else
                {
                    Logging.Exception(e);
                }
            }
        }

        /// <summary>
        /// Called from the watcher handler, which runs on a thread-pool thread, so subscribers are
        /// invoked on that thread.
        /// </summary>
        void NotifyPropertyChanged(String info)
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture,
                "ProductSettingViewModel: NotifyPropertyChanged: {0} {1}", info, PropertyChanged == null ? "(no handler)" : ""));

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Serializes this instance to a string, loads it into an XmlDocument and saves it under
        /// FileLocker. It then grants the built-in Users group full control of the file. Any
        /// failure is written to the event log and rethrown, and the watcher is turned back on in
        /// both paths.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands")]
        public void SaveToSettingsFile()
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture,
                "ProductUpdateViewModel: SaveToSettingsFile: Product={0}", _productAndVersion));

            // Turned off so this method's own write does not raise Changed and reload the values
            // just saved.
            _settingsFileWatcher.EnableRaisingEvents = false;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ProductUpdateViewModel));

                using (var stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    serializer.Serialize(stringWriter, this);

                    XmlDocument xmlDoc = new XmlDocument();
                    PreventXXEUtils.PreventXXE(xmlDoc);
                    xmlDoc.LoadXml(stringWriter.ToString());

                    using (new FileLocker(_timeToWaitForFile))
                    {
                        String fileLocation = SettingFileHelper.GetSettingsFilePath(XmlType.ProductUpdate, _productAndVersion);

                        xmlDoc.Save(fileLocation);

                        // The majority of production facing machines have UAC enabled, so the smallest access control
                        // we can reasonably assume for a writable directory is for the Builtin Users group. Otherwise
                        // we run into issues with users not being able to update their product.

                        // Get the access control list, add the user rule, and set the file access control
                        try
                        {
                        // Other exceptions from this access-rule step reach the outer catch. The
                        // file is already written by then, but _settingsFileSaved stays false.
                        FileSecurity fileSecurity = File.GetAccessControl(fileLocation);
                        SecurityIdentifier securityId = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                        fileSecurity.AddAccessRule(new FileSystemAccessRule(
                                                       securityId,
                                                       FileSystemRights.FullControl,
                                                       AccessControlType.Allow)
                                                   );
                        File.SetAccessControl(fileLocation, fileSecurity);
                        }
                        catch (PlatformNotSupportedException e)
                        {
                            // No Windows access rules under Mono: passed over
                            Logging.Info("SaveToSettingsFile: access rule: " + e.Message);
                        }

                        // Set only after both the write and the access-rule step have finished.
                        _settingsFileSaved = true;
                    }
                }
            }
            catch (Exception e)
            {
                EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Error);
                // Turned back on before rethrowing, so later outside edits still reload.
                _settingsFileWatcher.EnableRaisingEvents = true;
                throw;
            }

            _settingsFileWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// False when NextVersion is empty. Otherwise the installed versions of the product in
        /// _productAndVersion.Key are compared without regard to case. For example, NextVersion
        /// "2.1.0" against an installed "2.1.0" returns true.
        /// </summary>
        public bool NextVersionAlreadyInstalled()
        {
            if (!String.IsNullOrEmpty(NextVersion))
            {
                List<String> products = SettingFileHelper.GetAllCurrentVersionsInstalledOfProduct(_productAndVersion.Key);

                foreach (String product in products)
                {
                    if (String.Compare(product, NextVersion, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // It's already installed
                        return true;
                    }
                }
            }
            return false;
        }

        public void ReadFromSettingsFile()
        {
            ReadFromSettingsFile(_productAndVersion);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Reads only when SettingFileHelper reports the pair as configured. Every exception is
        /// sent to the event log, so setters and the watcher handler never throw from here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void UpdateValuesFromTheSettingsFile()
        {
            try
            {
                if (SettingFileHelper.IsProductConfigured(_productAndVersion))
                {
                    ReadFromSettingsFile(_productAndVersion);
                }
            }
            catch (Exception ex)
            {
                EventLogHelper.WriteTypeEntry(ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Watches the single settings file: its directory as Path, its file name as Filter, and
        /// last-write changes only. The path is fixed at construction, so a later CurrentVersion
        /// change does not move the watcher.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands")]
        void StartFileSystemWatcher()
        {
            var settingsFile = SettingFileHelper.GetSettingsFilePath(XmlType.ProductUpdate, _productAndVersion);
            _settingsFileWatcher.Path = Path.GetDirectoryName(settingsFile);
            _settingsFileWatcher.Filter = Path.GetFileName(settingsFile);
            _settingsFileWatcher.NotifyFilter = NotifyFilters.LastWrite;

            _settingsFileWatcher.Changed += SettingsFileWatcherChanged;
            _settingsFileWatcher.EnableRaisingEvents = true;

            Logging.Info(String.Format(CultureInfo.InvariantCulture,
                "ProductSettingViewModel: FileSystemWatcher: Path={0}, Filter={1}", _settingsFileWatcher.Path,
                _settingsFileWatcher.Filter));
        }

        /// <summary>
        /// One save can raise several Changed events, and each one triggers a reload. Only
        /// CurrentStatus is announced, though every copied field may have changed.
        /// </summary>
        void SettingsFileWatcherChanged(object sender, FileSystemEventArgs e)
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture,
                "SettingsFileWatcherChanged: Path={0}, Type={1}", e.FullPath, e.ChangeType));

            UpdateValuesFromTheSettingsFile();
            NotifyPropertyChanged("CurrentStatus");
        }

        /// <summary>
        /// Returns false if an updater is already running. For example, ("checkfornewversion", "My
        /// App", "2.1") passes checkfornewversion "My App" 2.1. The result is true only on a
        /// non-zero exit within the wait. A timeout or any exception yields false, and a process
        /// that times out is left running.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        Boolean RunCheckForUpdateCommand(string command, String productName, String productVersion)
        {
            Logging.Info(String.Format("RunCheckForUpdateCommand called: {0}, {1}, {2}", 
                command, productName, productVersion));

            if (IsUpdaterServiceAlreadyRunning())
            {
                return false;
            }

            bool updateAvailable = false;

            using (Process updaterServiceProcess = new Process())
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                    @"ObsaDex Shared\Updater\SOLVOFENUpdClt.exe");
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = false;
                startInfo.Arguments = String.Format("{0} \"{1}\" {2}", command, productName, productVersion);
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "LaunchUpdater: Checking for new version"));
                updaterServiceProcess.StartInfo = startInfo;

                try
                {
                    if (updaterServiceProcess.Start() == false)
                    {
                        Logging.Error(String.Format("ExitCode: {0}", updaterServiceProcess.ExitCode));
                    }

                    // 30 seconds, passed as 30000 milliseconds.
                    TimeSpan waitTime = TimeSpan.FromSeconds(30);
                    if (updaterServiceProcess.WaitForExit((int)waitTime.TotalMilliseconds))
                    {
                        updateAvailable = (updaterServiceProcess.ExitCode != 0);
                    }
                }
                catch (Win32Exception ex)
                {
                    Logging.Error(String.Format("Win32Exception ({0}): {1}", ex.NativeErrorCode, ex.Message));
                }
                catch (Exception ex)
                {
                    Logging.Error(String.Format("Exception: {0}", ex.Message));
                }
            }

            return updateAvailable;
        }
        #endregion

        #region IDispose Stuff
        /// <summary>
        /// Releases the watcher; a finalizer call with disposing false does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == false)
            {
                return;
            }

            _settingsFileWatcher.Dispose();
        }
        #endregion
    }
}
