/*
 * Starts the tray application as a single instance. A named mutex detects a copy that is already
 * running; that copy's window is brought forward by a window message, and this process exits.
 * After the core library check and registration, it loads the configuration, moves the stored
 * output device off the ID reported as the render device, and applies the power state to the
 * playback device. The tray icon reopens the main window, and its Exit item sets Exiting so that
 * OnExit removes the icon and saves the configuration. OnExit and OnSessionEnding both hand the
 * playback device back through DealwithRenderDeviceExit.
 */
using AudioEnhance.Helper;
using Common.Helper;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Resources;

namespace AudioEnhance
{
    public partial class App : System.Windows.Application
    {
        #region -----字段------
        /// <summary>
        /// Every copy of the program uses this name, so only the process that creates the mutex
        /// keeps running.
        /// </summary>
        private const string MUTEX_NAME = "_AE_Mutex_";
        /// <summary>
        /// Serves as the tray tooltip and as the title FindWindow searches for, so a second launch
        /// reaches the running copy only if its main window has this title.
        /// </summary>
        private const string WINDOW_NAME = "iSurround";
        /// <summary>
        /// Message value sent to the running copy's window; it has an effect only if that window
        /// handles the same number.
        /// </summary>
        public const int WM_SHOWMAINWND = 0x7000;
        public static NotifyIcon APPIcon;
        /// <summary>
        /// Held for the life of the process and disposed in OnExit. The reference keeps the mutex
        /// from being collected and released early.
        /// </summary>
        private Mutex mutex;
        #endregion

        #region -----Property---
        /// <summary>
        /// Tells OnExit whether the exit came from the tray Exit item; only then is the tray icon
        /// removed and the config saved.
        /// </summary>
        public static bool Exiting { get; set; }
        #endregion

        #region -----重载-----
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                App.Exiting = false;
                //根据互斥量判断程序是否已启动
                if (!CheckMultiInstance())
                {
                    // A second launch finds the running copy's window by title, asks it to show
                    // itself, brings it forward, then ends this process.
                    IntPtr wnd = Common.Helper.Win32Helper.FindWindow(null, WINDOW_NAME);
                    Common.Helper.Win32Helper.SendMessage(wnd, WM_SHOWMAINWND,
                                                          IntPtr.Zero, IntPtr.Zero);
                    Common.Helper.Win32Helper.SetForegroundWindow(wnd);
                    System.Environment.Exit(0);
                    return;
                }

                // Checked before Register, so a wrong core library stops startup before anything
                // is registered.
                if (!Streaming.CheckLibrary())
                {
                    System.Windows.MessageBox.Show("iSurround核心库版本错误，请重新安装iSurround。",
                                    "iSurround - 致命错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                    System.Environment.Exit(0);
                    return;
                }
                Streaming.Register();
                AddTrayIcon();
            }
            catch (AEDllException)
            {
                // Core library errors end the process after a message box; any other exception is
                // only traced before exiting.
                System.Windows.MessageBox.Show("操作系统错误，请稍后重试。",
                   "iSurround - 致命错误",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                System.Environment.Exit(0);
                return;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                System.Environment.Exit(0);
            }

            // 初始化配置管理模块
            ConfigManager.Instance.LoadConfig();

            // GetRenderDeviceID(false) is the ID the settings model treats as the virtual device.
            // If the stored output device equals it, the output moves to a neighbouring index:
            // stored 3 becomes 2, and stored 0 becomes 1, so the output never stays on that ID.
            int nDeviceID = MoreSettingsModel.nOutputDeviceID;

            if (nDeviceID == Streaming.GetRenderDeviceID(false))
            {

                if (nDeviceID <= 0)
                {
                    nDeviceID = 1;
                }
                else
                {
                    nDeviceID--;
                }
            }

            MoreSettingsModel.nOutputDeviceID = nDeviceID;

            // With power on, the render device becomes the system default; with power off, the
            // stored device is restored, resolved by name.
            MoreSettingsModel.DealwithRenderDevice(ConfigManager.Instance.MainConfig.IsPowerOn);
            base.OnStartup(e);
        }

        /// <summary>
        /// 检查多实例
        /// </summary>
        private bool CheckMultiInstance()
        {
            bool createdNew = true;
            // initiallyOwned is true, and createdNew comes back false when another process has
            // already created this named mutex; that is how a running copy is detected.
            mutex = new Mutex(true, MUTEX_NAME, out createdNew);
            return createdNew;
        }

        // 添加主视图的托盘图标
        private void AddTrayIcon()
        {
            try
            {
                // Guard so that a second call never adds a second icon.
                if (APPIcon != null)
                {
                    return;
                }
                StreamResourceInfo sri = GetResourceStream(
                    new Uri(@"/AudioEnhance;component/Resources/app.ico", UriKind.Relative));

                APPIcon = new NotifyIcon { Icon = new System.Drawing.Icon(sri.Stream), Text = WINDOW_NAME };
                APPIcon.Visible = true;
                // Double-click and the Open item do the same thing: they show the window through
                // the config's visibility and restore it from minimized.
                APPIcon.MouseDoubleClick += (sender, arg) =>
                {
                    ConfigManager.Instance.MainConfig.MainWindowVisibility = Visibility.Visible;
                    Current.MainWindow.WindowState = WindowState.Normal;
                };
                var menu = new ContextMenu();
                var miOpen = new System.Windows.Forms.MenuItem();

                miOpen.Text = "打开iSurround";
                miOpen.Click += (sender, arg) =>
                {
                    ConfigManager.Instance.MainConfig.MainWindowVisibility = Visibility.Visible;
                    Current.MainWindow.WindowState = WindowState.Normal;
                };
                var miExit = new System.Windows.Forms.MenuItem();
                miExit.Text = "退出";
                miExit.Click += (sender, arg) =>
                {
                    // Exiting is set before Shutdown so that OnExit, which runs during shutdown,
                    // sees it.
                    ConfigManager.Instance.MainConfig.MainWindowVisibility = Visibility.Collapsed;
                    App.Exiting = true;
                    Shutdown();
                };
                menu.MenuItems.Add(miOpen);
                menu.MenuItems.Add(miExit);

                APPIcon.ContextMenu = menu;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
            }
        }

        // 移除主视图的托盘图标
        private void RemoveTrayIcon()
        {
            if (APPIcon != null)
            {
                APPIcon.Visible = false;
                APPIcon.Dispose();
                APPIcon = null;
            }
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            MoreSettingsModel.DealwithRenderDeviceExit(ConfigManager.Instance.MainConfig.IsPowerOn);
            base.OnSessionEnding(e);
        }

        /// <summary>
        /// The playback device is handed back on every exit, but the icon and config are handled
        /// only on the tray Exit path.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            MoreSettingsModel.DealwithRenderDeviceExit(ConfigManager.Instance.MainConfig.IsPowerOn);
            if (App.Exiting)
            {
                RemoveTrayIcon();
                ConfigManager.Instance.SaveConfig();
            }
            mutex.Dispose();
            base.OnExit(e);   
        }
        #endregion
    }
}
