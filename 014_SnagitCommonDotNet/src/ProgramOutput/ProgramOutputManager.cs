#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using Unity.Interception.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

#endregion

namespace SnagitCommonDotNet.ProgramOutput
{
    /// <summary>
    /// Managers the program outputs for the product.  This includes the default programs created and
    /// the custom ones the user creates.  It also handles serialization and providing programs to
    /// VMs who need them.
    /// </summary>
    public class ProgramOutputManager : ViewModelBase
    {
        private const string ProgramFileName = "ProgramOutputs.xml";
        private readonly IProgramOutputManagerController _controller;
        private readonly IParentWindowWrapper            _parentWindowWrapper;
        private readonly ISettingsSerializer<List<ProgramOutputSettings>> _serializer;

        private ObservableCollection<ProgramOutputSettings> _programOutputs;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramOutputManager"/> class.
        /// </summary>
        /// <param name="controller">
        ///     The ProgramManagement controller which knows what is available on the machine.
        /// </param>
        /// <param name="parentWindowWrapper">
        ///     Wrapper to provide the parent window handle when we need it.
        /// </param>
        /// <param name="serializer">
        ///     The program output settings serializer.
        /// </param>
        public ProgramOutputManager(IProgramOutputManagerController controller, IParentWindowWrapper parentWindowWrapper, 
            ISettingsSerializer<List<ProgramOutputSettings>> serializer)
        {
            _controller          = controller;
            _parentWindowWrapper = parentWindowWrapper;
            _serializer          = serializer;
            
            CreateDefaultPrograms();
            RemoveMissingProgramEntries();
        }

        /// <summary>
        /// Programs can be out "uninstalled" and we want to remove them
        /// from the manager so we do not break.
        /// </summary>
        public void RemoveMissingProgramEntries()
        {
            LoadCustomPrograms();

            ObservableCollection<ProgramOutputSettings> programs = new ObservableCollection<ProgramOutputSettings>();
            foreach (ProgramOutputSettings settings in ProgramOutputs)
            {
                if (_controller.ProgramExists(settings.Executable ?? string.Empty))
                {
                    programs.Add(settings);
                }
            }
            ProgramOutputs = programs;
            SaveCustomPrograms();
        }

        private void CreateDefaultPrograms()
        {
            ProgramOutputs = new ObservableCollection<ProgramOutputSettings>
            {
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputPaint,
                    Executable = "mspaint.exe",
                    IsImageOutput = true,
                },
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputPhotoshop,
                    Executable = "photoshop.exe",
                    IsImageOutput = true,
                },
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputImageReady,
                    Executable = "ImageReady.exe",
                    IsImageOutput = true,
                },
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputPaintShopPro,
                    Executable = "Paint Shop Pro.exe",
                    IsImageOutput = true,
                },
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputJascPaintShopPro,
                    Executable = "psp.exe",
                    IsImageOutput = true,
                },
                new ProgramOutputSettings
                {
                    DisplayName = Resources.ProgramOutputWinMediaPlayer,
                    Executable = "wmplayer.exe",
                    Parameters = "/Open \"<CaptureFilename>\"",
                    IsImageOutput = false,
                    IsVideoOutput = true,
                    IsAnimatedGIFOutput = true,
                }
            };
        }

        /// <summary>
        /// Launches the dialog allowing the user to add, edit, or remove programs.
        /// </summary>
        public void ShowManagePrograms()
        {
            LoadCustomPrograms();

            var window = new ManageProgramsWindow();
            var dataContext = new ManageProgramsVm(ProgramOutputs);
            window.DataContext = dataContext;

            bool? result = window.ShowDialog(_parentWindowWrapper.Handle);

            if(result == true)
            {
                SaveCustomPrograms();
                OnPropertyChanged("ProgramOutputs");

            }
            else
            {
                LoadCustomPrograms();
            }
        }

        private void LoadCustomPrograms()
        {
            RunThroughSaveLoadMutex(()=>
            {
                ProgramOutputs = _serializer.MigrateAndDeserialize(ProgramFileName) is {} programs 
                    ? new ObservableCollection<ProgramOutputSettings>(programs) 
                    : ProgramOutputs ?? new ObservableCollection<ProgramOutputSettings>();
            }, TimeSpan.FromSeconds(5));
        }

        private void SaveCustomPrograms()
        {
            RunThroughSaveLoadMutex(()=>{
                _serializer.Serialize(ProgramFileName, 
                    new List<ProgramOutputSettings>(ProgramOutputs));
            }, TimeSpan.FromSeconds(5));
        }
        /// <summary>
        /// Gets the programs which support a given output type.  One program could
        /// support all three types but has to be added to each list.  Deleting it
        /// one list will remove it from all.
        /// </summary>
        /// <param name="shareType">The document output type.</param>
        /// <returns>Collection of programs supporting the passed in type.</returns>
        public ObservableCollection<ProgramOutputSettings> GetProgramsForShareType(DocumentShareType shareType)
        {
            switch (shareType)
            {
                case DocumentShareType.ImageShareType:
                    return new ObservableCollection<ProgramOutputSettings>(
                        ProgramOutputs.Where(pg => pg.IsImageOutput));
                case DocumentShareType.VideoShareType:
                    return new ObservableCollection<ProgramOutputSettings>(
                        ProgramOutputs.Where(pg => pg.IsVideoOutput));
                case DocumentShareType.AnimatedImageShareType:
                    return new ObservableCollection<ProgramOutputSettings>(
                        ProgramOutputs.Where(pg => pg.IsAnimatedGIFOutput));
                default:
                    return ProgramOutputs;
            }
        }

		/// <summary>
        /// This shows a modal dialog to allow the user to select a program.  The program
        /// list is made up of the programs which match the type of output.
        /// </summary>
        /// <param name="docType">This is the type of output we are choosing a program for.</param>
        /// <param name="parentHandle">This is the window handle for which to make this dialog modal over.</param>
        /// <param name="owner"> This is the owner window for the selection dialog.</param>
        /// <returns>The selected program or null if nothing was selected.</returns>
        public ProgramOutputSettings ShowSelectProgramOutputDialog(DocumentShareType docType, IntPtr parentHandle, Window owner = null)
        {
            LoadCustomPrograms();
            var window = new SelectProgramOutputWindow();
            var dataContext = new SelectProgramOutputVm(window, this);
            window.DataContext = dataContext;

            dataContext.ShareType = docType;
            dataContext.Programs = GetProgramsForShareType(docType);
            dataContext.SelectedSettings = dataContext.Programs.FirstOrDefault();

            bool? dialogResult = null;
            if(owner != null)
            {
                dialogResult = window.ShowDialog(owner);
            }
            else if(parentHandle != IntPtr.Zero)
            {
                dialogResult = window.ShowDialog(parentHandle);
            }

            if (dialogResult.HasValue == false || dialogResult == false)
            {
                return null;
            }
            return dataContext.SelectedSettings;
        }

        private static void RunThroughSaveLoadMutex(Action action, TimeSpan mutexTimeout)
        {
            using (var mutex = new Mutex(false, "SnagitProgramOutputAccessMutex"))
            {
                bool acquiredOwnership = false;
                
                try
                {
                    try
                    {
                        acquiredOwnership = mutex.WaitOne(mutexTimeout);
                        // Failed to acquire the mutex so early exit
                        if (!acquiredOwnership)
                        {
                            return;
                        }
                    }
                    catch(AbandonedMutexException)
                    {
                        acquiredOwnership = true; 
                    }
                    
                    action();
                }
                finally
                {
                    if (acquiredOwnership)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }

        #region Properties
		
        /// <summary>
        ///     Gets or sets the program outputs.
        /// </summary>
        /// <value>The program outputs.</value>
        public ObservableCollection<ProgramOutputSettings> ProgramOutputs
        {
            get => _programOutputs;
            private set => SetProperty(ref _programOutputs, value);
        }
        #endregion
    }
}
