using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ShareHistory
{
    public class ShareEvent
    {
        public DateTime Date { get; set; }

        public string DocumentName { get; set; }

        public string DestinationName { get; set; }

        public string DestinationLink { get; set; }

        [JsonIgnore]
        public ImageSource Thumbnail { get; set; }
    }

    /// <summary>Keeps the shares made from any of the product's processes in ShareHistory.json and shows them in a window.</summary>
    public class DotNetShareHistory : ViewModelBase, IShareHistory, IShareHistoryInterop
    {
        private const string FileName = "ShareHistory.json";
        private readonly ISnagitPaths _snagitPaths;
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private SortingType _sorting;

        public DotNetShareHistory(ISnagitPaths snagitPaths, IParentWindowWrapper parentWindowWrapper)
        {
            _snagitPaths = snagitPaths;
            _parentWindowWrapper = parentWindowWrapper;
            Refresh();
        }

        public ObservableCollection<ShareEvent> Events { get; } = new ObservableCollection<ShareEvent>();

        public SortingType Sorting
        {
            get => _sorting;
            set
            {
                if (SetProperty(ref _sorting, value))
                {
                    Sort(Events.ToList());
                }
            }
        }

        private string HistoryPath => Path.Combine(_snagitPaths.UserSettingsDirectory, FileName);

        public void OpenShareHistoryWindow()
        {
            Refresh();
            new ShareHistoryWindow { DataContext = this }.Show(_parentWindowWrapper.Handle);
        }

        public void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap)
        {
            var shareEvent = new ShareEvent { Date = DateTime.Now, DocumentName = documentName, DestinationName = destinationName, DestinationLink = destinationLink };
            if (documentHBitmap != IntPtr.Zero)
            {
                shareEvent.Thumbnail = Imaging.CreateBitmapSourceFromHBitmap(documentHBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }

            var events = Load();
            events.Add(shareEvent);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(HistoryPath));
                File.WriteAllText(HistoryPath, JsonConvert.SerializeObject(events, Formatting.Indented));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }

            Sort(Events.Concat(new[] { shareEvent }).ToList());
        }

        public void Refresh()
        {
            Sort(Load());
        }

        private List<ShareEvent> Load()
        {
            try
            {
                return File.Exists(HistoryPath) ? JsonConvert.DeserializeObject<List<ShareEvent>>(File.ReadAllText(HistoryPath)) ?? new List<ShareEvent>() : new List<ShareEvent>();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is JsonException)
            {
                return new List<ShareEvent>();
            }
        }

        private void Sort(List<ShareEvent> events)
        {
            IEnumerable<ShareEvent> sorted;
            switch (Sorting)
            {
                case SortingType.Name:
                    sorted = events.OrderBy(x => x.DocumentName);
                    break;
                case SortingType.Destination:
                    sorted = events.OrderBy(x => x.DestinationName);
                    break;
                default:
                    sorted = events.OrderByDescending(x => x.Date);
                    break;
            }

            var list = sorted.ToList();
            Events.Clear();
            list.ForEach(Events.Add);
        }
    }
}
