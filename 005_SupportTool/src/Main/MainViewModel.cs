/*
 * Backs the main window. It lists the applications that have valid config files and the support
 * agents, tracks the user's choices, and decides whether the action button is enabled and whether
 * it reads Send or Save. Each input setter also raises a change notice for ActionIsEnabled, so the
 * button updates as soon as an input changes. The send command first updates the config for the
 * chosen application and resolves the agent's email. It then opens a modal upload dialog whose
 * view model starts collecting and transferring files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SupportTool.Helpers;
using SupportTool.Internet;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SupportTool.Main
{
    internal class MainViewModel : ViewModelBase
    {
        string _selectedApplication;
        string _selectedAgent;
        string _ticketId;
        bool _consentGiven;
        bool _allowRemoteSend;
        readonly RegistryHelper _registryHelper;
        readonly ConfigFileHelper _configFileHelper;

        public string SelectedApplication
        {
            get => _selectedApplication;
            set
            {
                if (SetProperty(ref _selectedApplication, value))
                    OnPropertyChanged(nameof(ActionIsEnabled));
            }
        }

        public string SelectedAgent
        {
            get => _selectedAgent;
            set
            {
                if (SetProperty(ref _selectedAgent, value))
                    OnPropertyChanged(nameof(ActionIsEnabled));
            }
        }

        public string TicketId
        {
            get => _ticketId;
            set
            {
                if (SetProperty(ref _ticketId, value))
                    OnPropertyChanged(nameof(ActionIsEnabled));
            }
        }

        public bool ConsentGiven
        {
            get => _consentGiven;
            set
            {
                if (SetProperty(ref _consentGiven, value))
                    OnPropertyChanged(nameof(ActionIsEnabled));
            }
        }

        public List<string> Applications { get; set; }
        public List<string> AgentNames { get; set; }
        /// <summary>
        /// The button text changes only when AllowRemoteSend changes, and that property's setter
        /// raises the notice for this one.
        /// </summary>
        public string ActionButtonText => AllowRemoteSend ? Resources.Btn_SendText : Resources.Btn_SaveText;

        public bool AllowRemoteSend
        {
            get => _allowRemoteSend;
            // The setter is private; the value is set once, in the constructor, from the agent
            // count and the registry flag.
            private set
            {
                if (SetProperty(ref _allowRemoteSend, value))
                {
                    OnPropertyChanged(nameof(ActionIsEnabled));
                    OnPropertyChanged(nameof(ActionButtonText));
                }
            }
        }

        public bool ActionIsEnabled
        {
            get
            {
                // Consent, a non-blank ticket and a chosen application are always required, but an
                // agent is required only when remote sending is allowed. With consent, ticket
                // "123", an application and no agent, the result is true when AllowRemoteSend is
                // false and false when it is true.
                if (ConsentGiven && !string.IsNullOrWhiteSpace(TicketId))
                    if (!string.IsNullOrWhiteSpace(SelectedAgent) || !AllowRemoteSend)
                        return !string.IsNullOrWhiteSpace(SelectedApplication);

                return false;
            }
        }

        public MainViewModel(RegistryHelper registryHelper, ConfigFileHelper configFileHelper)
        {
            _registryHelper = registryHelper;
            _configFileHelper = configFileHelper;

            InitializeApplicationList();
            // Both lists must be filled before AllowRemoteSend and the launch source are worked
            // out below, since those read AgentNames and Applications.
            InitializeAgentList();

            //Update Disabled/Enabled state after AgentNames and RegistryHelper have been set
            if (AgentNames != null && _registryHelper != null)
                AllowRemoteSend = AgentNames.Count > 0 && _registryHelper.GetValue("AllowSend");
            // This is null when no command-line argument names a known application, so nothing is
            // preselected.
            SelectedApplication = DetermineLaunchSource();
            
        }

        void InitializeApplicationList() => Applications = _configFileHelper?.GetAppsWithValidConfigFiles();

        void InitializeAgentList()
        {
            // Agents are loaded into SupportAgents first; the name list is then built from each
            // tuple's first item and sorted.
            SupportAgents.PopulateAgentDictionary();
            var agents = SupportAgents.GetAgentNameEmailList();
            AgentNames = agents?.Select(a => a?.Item1).ToList();
            AgentNames?.Sort();
        }

        /// <summary>
        /// In the case of launching application from SnagIt we should inherit that as the starting option
        /// </summary>
        string DetermineLaunchSource()
        {
            // Index 0 holds the program's own path, so a length above 1 means arguments were
            // passed; the first argument equal to a listed application is chosen.
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
                return args.FirstOrDefault(arg => Applications != null && Applications.Contains(arg));

            return null;
        }

        public RelayCommand SendFilesCommand
        {
            get
            {
                return _sendFilesCommand ?? (_sendFilesCommand = new RelayCommand(() =>
                {
                     // Runs before the dialog is built, because the upload view model starts work
                     // inside its constructor.
                     _configFileHelper?.UpdateConfigProperties(SelectedApplication);

                    var email = SupportAgents.GetAgentEmailByName(SelectedAgent);

                    // ShowDialog blocks until the upload window closes.
                    var dlg = new UploadDialog
                    {
                        DataContext = new UploadViewModel(new Manager(email, TicketId), AllowRemoteSend),
                        ShowInTaskbar = false,
                        Owner = Application.Current?.MainWindow
                    };
                    dlg.ShowDialog();
                }));
            }
        }

        private RelayCommand _sendFilesCommand;

        public RelayCommand CloseCommand
        {
            // The main window is read the first time the command is requested, and the command
            // stays bound to that window.
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Application.Current.MainWindow.Close)); }
        }

        private RelayCommand _closeCommand;

        public RelayCommand HelpCommand
        {
            get
            {
                return _helpCommand ?? (_helpCommand = new RelayCommand(() =>
                {
                    // Opens the help address built from the first three version numbers and fixed
                    // product, language and platform keys.
                    var currentVersion = VersionHelper.FirstThreeNumbersOfProgramVersion();
                    System.Diagnostics.Process.Start(RedirectHelper.HelpRedirect("HELP_SUPPORTTOOL", currentVersion, "supporttool", "enu", "win"));
                }));
            }
        }

        private RelayCommand _helpCommand;
    }
}
