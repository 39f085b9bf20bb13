/*
 * Extends the WinForms browser with live values for back, forward, busy and the current address.
 * Each value is created on first read and kept in step by browser events, and ready-made Commands
 * are built on these values for toolbar and menu viewers. Writing CurrentUrl.State from outside
 * navigates the browser when the new address differs from the loaded one. The overrides add two
 * events: NavigatingNewDocument, whose handlers may cancel a navigation, and
 * DocumentActuallyCompleted, raised for the top-level document or for a cancelled navigation.
 * Static properties switch process-wide urlmon features through platform calls.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace LapDog.LiveObjects
{
    public class LiveWebBrowser : WebBrowser, ILiveObject
    {
        /// <summary>
        /// Holds the address seen at the last Navigated. A change of address clears loadUrls.
        /// </summary>
        private Uri baseUrl;
        private LiveBoolean canGoBack;
        /// <summary>
        /// Hides the base bool property. The live copy starts from the base value and is updated on
        /// CanGoBackChanged; CanGoForward below works the same way.
        /// </summary>
        public new LiveBoolean CanGoBack
        {
            get
            {
                if (canGoBack == null)
                {
                    canGoBack = new LiveBoolean(base.CanGoBack);
                }
                return canGoBack;
            }
        }
        private LiveBoolean canGoForward;
        public new LiveBoolean CanGoForward
        {
            get
            {
                if (canGoForward == null)
                {
                    canGoForward = new LiveBoolean(base.CanGoForward);
                }
                return canGoForward;
            }
        }
        private Live<bool> isBusy;
        /// <summary>
        /// Set true on Navigating and by Reload. Set false on each document completion, by Stop and
        /// on a cancelled navigation.
        /// </summary>
        public new Live<bool> IsBusy
        {
            get
            {
                if (isBusy == null)
                {
                    isBusy = new Live<bool>(base.IsBusy);
                }
                return isBusy;
            }
        }
        private Live<string> currentUrl;
        public Live<string> CurrentUrl
        {
            get
            {
                if (currentUrl == null)
                {
                    // Before any page is loaded, Url can be null and reading AbsoluteUri fails, so
                    // the catch starts the value with a null state.
                    try
                    {
                        currentUrl = new Live<string>(this.Url.AbsoluteUri);
                    }
                    catch
                    {
                        currentUrl = new Live<string>();
                    }
                    currentUrl.SignalUpdate += new UpdateDelegate(url_SignalUpdate);
                }
                return currentUrl;
            }
        }
        private void url_SignalUpdate(object sender, string message)
        {
            // A Navigated event writes the browser's own address into CurrentUrl, so this
            // comparison finds them equal and no second navigation starts. Only a different string
            // written from elsewhere, such as a bound text box, triggers base.Navigate. The call
            // goes to the base method directly, so loadUrls is not cleared the way the Navigate
            // override would clear it.
            if(this.Url == null || this.Url.AbsoluteUri != (string)CurrentUrl)
            {
                base.Navigate((string)CurrentUrl);
            }
        }

        private Command cmd_back;
        private Command cmd_forward;
        public Command cmd_Back
        {
            get { return cmd_back; }
        }
        public Command cmd_Forward
        {
            get { return cmd_forward; }
        }

        /// <summary>
        /// Assigned once in the constructor. Print and PrintPreview get no dependencies and no
        /// evaluator, so their CanExecute stays true.
        /// </summary>
        public readonly Command cmd_Stop;
        public readonly Command cmd_Reload;
        public readonly Command cmd_Print;
        public readonly Command cmd_PrintPreview;

        public delegate void DocumentCompletedDelegate(Object sender, WebBrowserDocumentCompletedEventArgs e);
        /// <summary>
        /// Raised for the top-level document only, not for each frame, and also when a navigation
        /// is cancelled.
        /// </summary>
        public event DocumentCompletedDelegate DocumentActuallyCompleted;

        public delegate void NavigatingNewDocumentDelegate(Object sender, WebBrowserNavigatingEventArgs e);
        /// <summary>
        /// Raised before a navigation, but only while loadUrls is empty. A handler may set Cancel
        /// to stop the navigation.
        /// </summary>
        public event NavigatingNewDocumentDelegate NavigatingNewDocument;

        /// <summary>
        /// urlmon's flag for applying a feature setting to the whole process.
        /// </summary>
        private const int SET_FEATURE_ON_PROCESS = 2;

        [DllImport("urlmon.DLL")]
        [return: MarshalAs(UnmanagedType.Error)]
        public static extern int CoInternetSetFeatureEnabled(INTERNETFEATURELIST featureEntry, int dwFlags, bool fEnable);

        [DllImport("urlmon.DLL")]
        [return: MarshalAs(UnmanagedType.Error)]
        public static extern int CoInternetIsFeatureEnabled(INTERNETFEATURELIST featureEntry, int dwFlags);

        /// <summary>
        /// Passed to urlmon as a plain integer, so the members must stay consecutive from zero, in
        /// this order.
        /// </summary>
        public enum INTERNETFEATURELIST
        {
            FEATURE_OBJECT_CACHING = 0,
            FEATURE_ZONE_ELEVATION = (FEATURE_OBJECT_CACHING + 1),
            FEATURE_MIME_HANDLING = (FEATURE_ZONE_ELEVATION + 1),
            FEATURE_MIME_SNIFFING = (FEATURE_MIME_HANDLING + 1),
            FEATURE_WINDOW_RESTRICTIONS = (FEATURE_MIME_SNIFFING + 1),
            FEATURE_WEBOC_POPUPMANAGEMENT = (FEATURE_WINDOW_RESTRICTIONS + 1),
            FEATURE_BEHAVIORS = (FEATURE_WEBOC_POPUPMANAGEMENT + 1),
            FEATURE_DISABLE_MK_PROTOCOL = (FEATURE_BEHAVIORS + 1),
            FEATURE_LOCALMACHINE_LOCKDOWN = (FEATURE_DISABLE_MK_PROTOCOL + 1),
            FEATURE_SECURITYBAND = (FEATURE_LOCALMACHINE_LOCKDOWN + 1),
            FEATURE_RESTRICT_ACTIVEXINSTALL = (FEATURE_SECURITYBAND + 1),
            FEATURE_VALIDATE_NAVIGATE_URL = (FEATURE_RESTRICT_ACTIVEXINSTALL + 1),
            FEATURE_RESTRICT_FILEDOWNLOAD = (FEATURE_VALIDATE_NAVIGATE_URL + 1),
            FEATURE_ADDON_MANAGEMENT = (FEATURE_RESTRICT_FILEDOWNLOAD + 1),
            FEATURE_PROTOCOL_LOCKDOWN = (FEATURE_ADDON_MANAGEMENT + 1),
            FEATURE_HTTP_USERNAME_PASSWORD_DISABLE = (FEATURE_PROTOCOL_LOCKDOWN + 1),
            FEATURE_SAFE_BINDTOOBJECT = (FEATURE_HTTP_USERNAME_PASSWORD_DISABLE + 1),
            FEATURE_UNC_SAVEDFILECHECK = (FEATURE_SAFE_BINDTOOBJECT + 1),
            FEATURE_GET_URL_DOM_FILEPATH_UNENCODED = (FEATURE_UNC_SAVEDFILECHECK + 1),
            FEATURE_TABBED_BROWSING = (FEATURE_GET_URL_DOM_FILEPATH_UNENCODED + 1),
            FEATURE_SSLUX = (FEATURE_TABBED_BROWSING + 1),
            FEATURE_DISABLE_NAVIGATION_SOUNDS = (FEATURE_SSLUX + 1),
            FEATURE_DISABLE_LEGACY_COMPRESSION = (FEATURE_DISABLE_NAVIGATION_SOUNDS + 1),
            FEATURE_FORCE_ADDR_AND_STATUS = (FEATURE_DISABLE_LEGACY_COMPRESSION + 1),
            FEATURE_XMLHTTP = (FEATURE_FORCE_ADDR_AND_STATUS + 1),
            FEATURE_DISABLE_TELNET_PROTOCOL = (FEATURE_XMLHTTP + 1),
            FEATURE_FEEDS = (FEATURE_DISABLE_TELNET_PROTOCOL + 1),
            FEATURE_BLOCK_INPUT_PROMPTS = (FEATURE_FEEDS + 1),
            FEATURE_ENTRY_COUNT = (FEATURE_BLOCK_INPUT_PROMPTS + 1)
        }
        public static bool EnableNavigationSounds
        {
            get
            {
                // S_OK (0) means the disabling feature is on, so sounds are enabled only otherwise.
                return CoInternetIsFeatureEnabled(INTERNETFEATURELIST.FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS) != 0;
            }
            set
            {
                // The feature turns sounds off, so the wanted value is inverted before the call. A
                // failing HRESULT becomes an exception.
                Marshal.ThrowExceptionForHR(CoInternetSetFeatureEnabled(INTERNETFEATURELIST.FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS, !value));
            }
        }

        public static bool EnablePopupManagement
        {
            get
            {
                // S_OK (0) means the feature is on. S_FALSE and error codes both read as false.
                return (CoInternetIsFeatureEnabled(INTERNETFEATURELIST.FEATURE_WEBOC_POPUPMANAGEMENT, SET_FEATURE_ON_PROCESS) == 0);
            }
            set
            {
                Marshal.ThrowExceptionForHR(CoInternetSetFeatureEnabled(INTERNETFEATURELIST.FEATURE_WEBOC_POPUPMANAGEMENT, SET_FEATURE_ON_PROCESS, value));
            }
        }

        /// <summary>
        /// Cleared by the back, forward, stop and reload commands, by Navigate, and whenever
        /// Navigated reports a new address. While it is empty, OnNavigating raises
        /// NavigatingNewDocument.
        /// </summary>
        private List<Uri> loadUrls = new List<Uri>();

        #region  Constructors
        public LiveWebBrowser()
        {
            CanGoBackChanged += LiveWebBrowser_CanGoBackChanged;
            CanGoForwardChanged += LiveWebBrowser_CanGoForwardChanged;
            Navigating += LiveWebBrowser_Navigating;
            Navigated += LiveWebBrowser_Navigated;
            DocumentCompleted += LiveWebBrowser_DocumentCompleted;
            // Building the commands reads CanGoBack, CanGoForward, IsBusy and CurrentUrl, which
            // creates each live value from the browser's state at construction time.
            cmd_back = new Command(this);
            cmd_back.Dependencies.Add("CanGoBack", CanGoBack);
            cmd_back.EvaluateMethod = delegate(LiveDictionary<string, ILiveObject> inputs)
            {
                // The command is enabled exactly while the live back flag holds true.
                return (LiveBoolean)inputs["CanGoBack"];
            };
            cmd_back.ExecuteMethod = delegate(object target)
            {
                LiveWebBrowser lwb = (LiveWebBrowser)target;
                lwb.loadUrls.Clear();
                lwb.GoBack();
            };
            cmd_forward = new Command(this);
            cmd_forward.Dependencies.Add("CanGoForward", CanGoForward);
            cmd_forward.EvaluateMethod = delegate(LiveDictionary<string, ILiveObject> inputs)
            {
                return (LiveBoolean)inputs["CanGoForward"];
            };
            cmd_forward.ExecuteMethod = delegate(object target)
            {
                LiveWebBrowser lwb = (LiveWebBrowser)target;
                lwb.loadUrls.Clear();
                lwb.GoForward();
            };
            cmd_Stop = new Command(this);
            cmd_Stop.Dependencies.Add("IsBusy", IsBusy);
            cmd_Stop.EvaluateMethod = delegate(LiveDictionary<string, ILiveObject> inputs)
            {
                return ((Live<bool>)inputs["IsBusy"]).State;
            };
            cmd_Stop.ExecuteMethod = delegate(object target)
            {
                LiveWebBrowser lwb = (LiveWebBrowser)target;
                lwb.Stop();
                lwb.loadUrls.Clear();
                // IsBusy is this command's only dependency, and clearing it is what its evaluator
                // reads.
                lwb.IsBusy.State = false;
            };
            cmd_Reload = new Command(this);
            cmd_Reload.Dependencies.Add("CurrentUrl", CurrentUrl);
            cmd_Reload.EvaluateMethod = delegate(LiveDictionary<string, ILiveObject> inputs)
            {
                // The command is enabled once any non-empty address has been recorded. The null
                // state that CurrentUrl's catch produces keeps it off.
                String url = ((Live<string>)inputs["CurrentUrl"]).State;
                return (url != null && url.Length > 0);
            };
            cmd_Reload.ExecuteMethod = delegate(object target)
            {
                LiveWebBrowser lwb = (LiveWebBrowser)target;
                lwb.loadUrls.Clear();
                // The browser is marked busy before the refresh, so Stop can become enabled during
                // it.
                lwb.IsBusy.State = true;
                lwb.Refresh(WebBrowserRefreshOption.Completely);
            };
            cmd_Print = new Command(this);
            cmd_Print.ExecuteMethod = delegate(Object target)
            {
                LiveWebBrowser lwb = (LiveWebBrowser)target;
                lwb.Print();
            };
            cmd_PrintPreview = new Command(this);
            cmd_PrintPreview.ExecuteMethod = delegate(Object target)
            {
                // Both the print document and the dialog are disposed once the modal dialog
                // closes.
                using (System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument())
                using (PrintPreviewDialog ppd = new PrintPreviewDialog())
                {
                    ppd.Document = pd;
                    ppd.ShowDialog();
                }
            };
        }
#endregion

        #region LiveWebBrowser logic
        /// <summary>
        /// Hides only the base method that takes a string. Other Navigate overloads, and calls made
        /// through a WebBrowser reference, skip the clearing.
        /// </summary>
        public new void Navigate(string url)
        {
            loadUrls.Clear();
            base.Navigate(url);
        }

        void LiveWebBrowser_CanGoBackChanged(object sender, EventArgs e)
        {
            this.CanGoBack.State = base.CanGoBack;
        }

        void LiveWebBrowser_CanGoForwardChanged(object sender, EventArgs e)
        {
            CanGoForward.State = base.CanGoForward;
        }

        void LiveWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            IsBusy.State = true;
        }

        void LiveWebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Writing the state signals url_SignalUpdate, which finds the same address and does
            // not navigate again.
            CurrentUrl.State = this.Url.AbsoluteUri;
        }

        void LiveWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        protected override void OnNavigating(WebBrowserNavigatingEventArgs e)
        {
            if (loadUrls.Count == 0 && NavigatingNewDocument != null)
            {
                NavigatingNewDocument(this, e);
            }
            // Cancel is tested after the NavigatingNewDocument handlers have run. When one has
            // cancelled, base.OnNavigating is skipped, so Navigating subscribers,
            // LiveWebBrowser_Navigating among them, never see the navigation; IsBusy is cleared
            // and DocumentActuallyCompleted is raised with the cancelled address instead.
            if (e.Cancel)
            {
                IsBusy.State = false;
                if (DocumentActuallyCompleted != null)
                {
                    DocumentActuallyCompleted(this, new WebBrowserDocumentCompletedEventArgs(e.Url));
                }
            }
            else
            {
                base.OnNavigating(e);
            }
        }

        protected override void OnNavigated(WebBrowserNavigatedEventArgs e)
        {
            // Uri's == operator compares addresses by value, so only a real change of address
            // clears loadUrls and moves baseUrl.
            if (Url != baseUrl)
            {
                loadUrls.Clear();
                baseUrl = Url;
            }
            base.OnNavigated(e);
        }

        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            // DocumentCompleted fires for each frame as well as for the page, and comparing with
            // Url lets only the top-level document through. IsBusy is still cleared on every
            // completion, frames included.
            if (e.Url == Url && DocumentActuallyCompleted != null)
            {
                DocumentActuallyCompleted(this, e);
            }
            IsBusy.State = false;
        }
        #endregion

        #region ILiveObject Members
        public event UpdateDelegate SignalUpdate;

        #endregion
    }
}
