/*
 * Hosts a WebView2 browser inside this control and creates it lazily: on Loaded, or on a Source or
 * background change once Source is set. InitializeWebView builds a CoreWebView2 environment with a
 * cache folder, attaches it, maps a virtual host to the assembly's folder and navigates. The
 * initialization-completed handler then turns off browser UI, injects a script whose mouse
 * enter/leave messages come back as events through OnWebMessageReceived, and routes new-window
 * requests to the system shell. Navigation events switch between LoadingView, the browser and
 * NoConnectionView. Unloaded calls Dispose, which tears the browser down so a later Loaded builds
 * a new one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Web.WebView2.Core;

namespace WPFCommonControls
{
    public partial class WebView: IDisposable
    {
        /// <summary>
        /// Changes go through WebViewPropertyChanged, which navigates when already initialized or
        /// else tries to initialize.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(WebView), new PropertyMetadata(WebViewPropertyChanged));
        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Defaults to Transparent and shares the same change callback, so any change is copied
        /// onto the browser control once it exists.
        /// </summary>
        public static readonly DependencyProperty DefaultBackgroundColorProperty = DependencyProperty.Register(nameof(DefaultBackgroundColor), typeof(System.Drawing.Color), typeof(WebView), new PropertyMetadata(System.Drawing.Color.Transparent, WebViewPropertyChanged));
        public System.Drawing.Color DefaultBackgroundColor
        {
            get => (System.Drawing.Color)GetValue(DefaultBackgroundColorProperty);
            set => SetValue(DefaultBackgroundColorProperty, value);
        }

        /// <summary>
        /// Has no change callback; it is read only when a navigation completes successfully.
        /// </summary>
        public static readonly DependencyProperty FocusOnLoadedProperty = DependencyProperty.Register(nameof(FocusOnLoaded), typeof(bool), typeof(WebView));
        public bool FocusOnLoaded { get => (bool)GetValue(FocusOnLoadedProperty); set => SetValue(FocusOnLoadedProperty, value); }

        /// <summary>
        /// Has no change callback; it is read when initialization chooses the cache folder and when
        /// Dispose decides whether to delete it.
        /// </summary>
        public static readonly DependencyProperty CacheLocationProperty = DependencyProperty.Register(nameof(CacheLocation), typeof(string), typeof(WebView));

        public string CacheLocation { get => (string)GetValue(CacheLocationProperty); set => SetValue(CacheLocationProperty, value); }

        public static readonly DependencyProperty LoadingTemplateProperty = DependencyProperty.Register(nameof(LoadingTemplate), typeof(ControlTemplate), typeof(WebView));
        public static readonly DependencyProperty NoConnectionTemplateProperty = DependencyProperty.Register(nameof(NoConnectionTemplate), typeof(ControlTemplate), typeof(WebView));
        public ControlTemplate LoadingTemplate
        {
            get => (ControlTemplate)GetValue(LoadingTemplateProperty);
            set => SetValue(LoadingTemplateProperty, value);
        }

        public ControlTemplate NoConnectionTemplate
        {
            get => (ControlTemplate)GetValue(NoConnectionTemplateProperty);
            set => SetValue(NoConnectionTemplateProperty, value);
        }

        /// <summary>
        /// Once initialized, a Source change navigates, and any change reapplies the background
        /// colour. Before that, every change calls InitializeWebView, which returns at once while
        /// Source is empty or another initialization is running.
        /// </summary>
        private static void WebViewPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var webView = (WebView)sender;
            if (webView._webViewInitialized && webView._webView2Control != null)
            {
                if (e.Property == SourceProperty && webView.Source != null)
                {
                    webView._webView2Control.CoreWebView2?.Navigate(webView.Source.AbsoluteUri);
                }
                webView._webView2Control.DefaultBackgroundColor = webView.DefaultBackgroundColor;
                return;
            }
            webView.InitializeWebView();
        }

        /// <summary>
        /// Created in InitializeWebView and set back to null in Dispose.
        /// </summary>
        private Microsoft.Web.WebView2.Wpf.WebView2 _webView2Control;
        private bool _webViewInitialized;
        /// <summary>
        /// True from just before the first await in InitializeWebView until its finally block, so
        /// overlapping calls from Loaded and property changes start only one initialization.
        /// </summary>
        private bool _webViewInitializing;
        /// <summary>
        /// The folder actually passed to the environment, kept so DeleteWebView2CacheAsync knows
        /// what to remove.
        /// </summary>
        private string _webView2Cache;

        /// <summary>
        /// Loaded initializes and Unloaded disposes. Dispose clears _webViewInitialized and the
        /// control, so moving the control out of the tree and back creates a fresh browser.
        /// </summary>
        public WebView()
        {
            InitializeComponent();
            Loaded += (_, __) =>
            {
                InitializeWebView();
            };
            Unloaded += (_, __) =>
            {
                Dispose();
            };
        }

        /// <summary>
        /// Marshals the work to this control's dispatcher thread. Invoking the async void overload
        /// returns once it reaches its first await.
        /// </summary>
        private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            Dispatcher?.Invoke(WebView_CoreWebView2InitializationCompleted);
        }

        /// <summary>
        /// Returns without changes if the core or its settings are missing.
        /// </summary>
        private async void WebView_CoreWebView2InitializationCompleted()
        {
            try
            {
                if (_webView2Control?.CoreWebView2 == null || _webView2Control?.CoreWebView2?.Settings == null)
                {
                    return;
                }

                // Turns off the default context menu, script dialogs, dev tools and status bar for
                // every page.
                _webView2Control.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                _webView2Control.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
                _webView2Control.CoreWebView2.Settings.AreDevToolsEnabled = false;
                _webView2Control.CoreWebView2.Settings.IsStatusBarEnabled = false;

                _webView2Control.WebMessageReceived += OnWebMessageReceived;

                // Registered to run on every new document. It posts the enum names as plain
                // strings, which OnWebMessageReceived parses back with Enum.TryParse, so names and
                // messages must stay in step.
                string script = $@"document.addEventListener('mouseenter', function (event)
                              {{
                                 window.chrome.webview.postMessage('{JsMouseEvents.MouseEnter.ToString()}');
                              }});
                              document.addEventListener('mouseleave', function (event)
                              {{
                                 window.chrome.webview.postMessage('{JsMouseEvents.MouseLeave.ToString()}');
                              }});";

                await _webView2Control.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(script);
                await _webView2Control.EnsureCoreWebView2Async();

                _webView2Control.GotKeyboardFocus += WebViewGotKeyboardFocus;
                // Any exception in the steps above is swallowed, leaving the steps after it,
                // including these subscriptions, undone.
                _webView2Control.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
            }
            catch { }
        }

        /// <summary>
        /// Runs on each keyboard focus: focuses the first element matching .button in the page and
        /// dispatches synthetic Tab keydown/keyup events. The script call is fire-and-forget and is
        /// skipped while the core is null.
        /// </summary>
        private void WebViewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            string tabIndexStartScript = @"document.querySelector('.button').focus();
         document.dispatchEvent( new KeyboardEvent( 'keydown', { key: 'Tab' } ));
         document.dispatchEvent( new KeyboardEvent( 'keyup', { key: 'Tab' } ));";
            _ = _webView2Control?.CoreWebView2?.ExecuteScriptAsync(tabIndexStartScript);
        }

        #region CoreWebView2 events forwarding

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Hides the browser and the no-connection view behind the loading view, then forwards the
        /// event unchanged.
        /// </summary>
        private void WebView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            LoadingView.Visibility = Visibility.Visible;
            _webView2Control.Visibility = Visibility.Collapsed;
            NoConnectionView.Visibility = Visibility.Collapsed;
            NavigationStarting?.Invoke(sender, e);
        }

        /// <summary>
        /// On success, shows the browser and focuses it if FocusOnLoaded is set. On failure, hands
        /// off to ShowNoConnectionView. Subscribers are notified in both cases.
        /// </summary>
        private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (e.IsSuccess)
            {
                LoadingView.Visibility = Visibility.Collapsed;
                _webView2Control.Visibility = Visibility.Visible;
                if (FocusOnLoaded)
                    _webView2Control.Focus();
            }
            else
            {
                ShowNoConnectionView();
            }
            NavigationCompleted?.Invoke(sender, e);
        }

        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;

        /// <summary>
        /// Only absolute http or https URIs are opened, through the shell's default handler. All
        /// others are marked Handled and opened nowhere. If starting the process throws, Handled is
        /// set to false, leaving the request to WebView2's default handling.
        /// </summary>
        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            try
            {
                if (!Uri.TryCreate(e.Uri, UriKind.Absolute, out var requestedUri)
                    || (requestedUri.Scheme != Uri.UriSchemeHttp && requestedUri.Scheme != Uri.UriSchemeHttps))
                {
                    e.Handled = true;
                    return;
                }

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(requestedUri.AbsoluteUri) { UseShellExecute = true });
                // Subscribers run after the shell launch and before Handled is set to true.
                NewWindowRequested?.Invoke(sender, e);
                e.Handled = true;
            }
            catch
            {
                e.Handled = false;
            }
        }

        public event EventHandler<EventArgs> OnWebView2InitializationError;
        public event EventHandler<EventArgs> OnWebView2NoConnectionError;
        public event EventHandler<EventArgs> OnEnsureCoreWebView2Failed;
        private async void InitializeWebView()
        {
            // If we haven't been given a source to show there is nothing to initialize.
            if (Source == null || string.IsNullOrEmpty(Source.ToString()) || _webViewInitialized || _webViewInitializing)
            {
                return;
            }

            // The browser control is created and subscribed only once per instance, so a retry
            // after a failure reuses it without doubling its handlers.
            if (_webView2Control == null)
            {
                _webView2Control = new Microsoft.Web.WebView2.Wpf.WebView2();
                WebviewContainer.Children.Add(_webView2Control);
                _webView2Control.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
                _webView2Control.NavigationStarting += WebView_NavigationStarting;
                _webView2Control.NavigationCompleted += WebView_NavigationCompleted;
            }

            // Set before the first await. The finally block clears it on every exit path,
            // including the early returns, so a later retry is not blocked.
            _webViewInitializing = true;
            try
            {
                var options = new CoreWebView2EnvironmentOptions("--disable-features=msSmartScreenProtection");

                // CacheLocation is used only if it is non-blank and contains no invalid path
                // characters. Otherwise a fixed folder under LocalApplicationData is used.
                if (!string.IsNullOrWhiteSpace(CacheLocation) && CacheLocation.IndexOfAny(Path.GetInvalidPathChars()) < 0)
                {
                    _webView2Cache = CacheLocation;
                }
                else
                {
                    var ldata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    _webView2Cache = Path.Combine(ldata, "ObsaDex", "WebView2Cache");
                }

                // A null browser folder lets WebView2 use the installed runtime; the cache folder
                // becomes its user data folder.
                CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(null, _webView2Cache, options);
                if (env == null)
                {
                    return;
                }

                try
                {
                    // If this throws InvalidOperationException while a PresentationSource exists,
                    // initialization is retried once on its next ContentRendered. Without one,
                    // OnEnsureCoreWebView2Failed is raised on the dispatcher and the control stays
                    // uninitialized until RetryButton_Click or another trigger runs.
                    await _webView2Control?.EnsureCoreWebView2Async(env);
                }
                catch (InvalidOperationException)
                {
                    var source = System.Windows.PresentationSource.FromVisual(this);
                    if (source != null)
                    {
                        // The webview is attempting to initialize the first time that the
                        //  PresentationSource is available for this thread where  multiple
                        //  GUI threads are used.
                        // This is most likely during Init() but we only want to start this 
                        //  webview's initialization once.
                        source.ContentRendered += OnContentRendered;
                        return;
                    }
                    else
                    {
                        // Need to guarantee a initialized PresentationContext for this thread
                        Dispatcher?.Invoke(() =>
                        {
                            OnEnsureCoreWebView2Failed?.Invoke(null, EventArgs.Empty);
                        });
                        return;
                    }
                }
                catch (Exception)
                {
                    // Any other attach failure raises the same event and leaves
                    // _webViewInitialized false.
                    Dispatcher?.Invoke(() =>
                    {
                        OnEnsureCoreWebView2Failed?.Invoke(null, EventArgs.Empty);
                    });
                    return;
                }

                var localFilesFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Pages can request resources from the host name LocalFiles, which map to files in
                // this assembly's directory.
                _webView2Control?.CoreWebView2?.SetVirtualHostNameToFolderMapping("LocalFiles", localFilesFolder, CoreWebView2HostResourceAccessKind.Allow);
                _webView2Control?.CoreWebView2?.Navigate(Source.AbsoluteUri);
                _webView2Control.DefaultBackgroundColor = DefaultBackgroundColor;
                // Set only after navigation has been issued. From then on WebViewPropertyChanged
                // navigates directly instead of calling InitializeWebView.
                _webViewInitialized = true;
            }
            catch (Exception)
            {
                // Failures before or outside the attach step, such as environment creation, raise
                // OnWebView2InitializationError and show the no-connection state.
                Dispatcher?.Invoke(() =>
                {
                    OnWebView2InitializationError?.Invoke(null, EventArgs.Empty);
                    ShowNoConnectionView();
                });
            }
            finally
            {
                _webViewInitializing = false;
            }
        }

        /// <summary>
        /// Unsubscribes first so the retry happens only once per failure, then runs the whole
        /// initialization again.
        /// </summary>
        private void OnContentRendered(object sender, EventArgs e)
        {
            ((PresentationSource)sender).ContentRendered -= this.OnContentRendered;
            InitializeWebView();
        }
        #endregion

        public event EventHandler<MouseEventArgs> MouseEnterWebContent;
        public event EventHandler<MouseEventArgs> MouseLeaveWebContent;

        /// <summary>
        /// The member names are the exact strings the injected script posts.
        /// </summary>
        private enum JsMouseEvents
        {
            MouseEnter,
            MouseLeave
        }

        /// <summary>
        /// A non-string message makes TryGetWebMessageAsString throw ArgumentException and is
        /// ignored, as are strings that name no enum value. Both events are raised with null
        /// arguments.
        /// </summary>
        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            var message = string.Empty;
            try
            {
                message = e.TryGetWebMessageAsString();
            }
            catch (ArgumentException argEx)
            {
                // swallow exception  - do not care
                _ = argEx;
                return;
            }

            if (!Enum.TryParse(message, out JsMouseEvents value))
            {
                return;
            }
            switch (value)
            {
                case JsMouseEvents.MouseEnter:
                    MouseEnterWebContent?.Invoke(this, null);
                    break;
                case JsMouseEvents.MouseLeave:
                    MouseLeaveWebContent?.Invoke(this, null);
                    break;
            }
        }

        /// <summary>
        /// When OnWebView2NoConnectionError has any subscriber, that subscriber replaces the
        /// built-in switch to NoConnectionView.
        /// </summary>
        private void ShowNoConnectionView()
        {
            if (OnWebView2NoConnectionError != null)
            {
                OnWebView2NoConnectionError(null, EventArgs.Empty);
            }
            else
            {
                LoadingView.Visibility = Visibility.Collapsed;
                _webView2Control.Visibility = Visibility.Collapsed;
                NoConnectionView.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Before initialization, a retry runs the whole setup again; afterwards, it only reloads
        /// the current page.
        /// </summary>
        private void RetryButton_Click(object sender, RoutedEventArgs e)
        {
            if (!_webViewInitialized)
            {
                InitializeWebView();
            }
            else
            {
                _webView2Control.Reload();
            }
        }

        /// <summary>
        /// Tries at most four times (retryCount 0 through 3), waiting 300 ms before each try, so
        /// about 1.2 s of waiting at most. Errors are swallowed, so a folder that stays locked is
        /// left in place.
        /// </summary>
        private async Task DeleteWebView2CacheAsync()
        {
            // We want to delete the cache, but we need to wait until the webview has closed and
            //  unlocked its user data folder.
            var deleted = false;
            var retryCount = 0;
            while (!deleted && retryCount <= 3)
            {
                try
                {
                    await Task.Delay(300);
                    Directory.Delete(_webView2Cache, true);
                    deleted = true;
                }
                catch (Exception)
                {
                    retryCount++;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;
        /// <summary>
        /// async void, so Dispose() returns at the first await and the teardown finishes later. It
        /// returns without work when the core was never created or a teardown is already running.
        /// _disposed is reset at the end, so a later Loaded/Unloaded cycle can dispose the new
        /// browser.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposing || _disposed || _webView2Control?.CoreWebView2 == null)
            {
                return;
            }

            _disposed = true;
            // Cleared first so a Loaded arriving after teardown builds a new browser instead of
            // reusing this one.
            _webViewInitialized = false;

            try
            {
                // Browsing data is cleared while the core still exists, before the handlers are
                // removed and the control is disposed.
                await _webView2Control.CoreWebView2.Profile.ClearBrowsingDataAsync();

                _webView2Control.CoreWebView2InitializationCompleted -= WebView_CoreWebView2InitializationCompleted;
                _webView2Control.NavigationStarting -= WebView_NavigationStarting;
                _webView2Control.NavigationCompleted -= WebView_NavigationCompleted;
                WebviewContainer.Children.Remove(_webView2Control);
                _webView2Control?.Dispose();
                _webView2Control = null;

                _disposed = false;

                // The cache folder is deleted only when CacheLocation was given. The default
                // folder under LocalApplicationData is kept.
                if (!string.IsNullOrWhiteSpace(CacheLocation))
                {
                    await DeleteWebView2CacheAsync();
                }
            }
            catch (InvalidOperationException teardownIgnored)
            {
                // swallow exception - nothing to do with the WebView2 Cache - and do not care
                _ = teardownIgnored;
            }
        }
    }
}
