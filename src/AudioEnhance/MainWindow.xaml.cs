using AudioEnhance.Helper;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace AudioEnhance
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = ConfigManager.Instance.MainConfig;
            MorePanel.DataContext = ConfigManager.Instance.MoreConfig;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // A second instance sends WM_SHOWMAINWND to this window, found by its title.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == App.WM_SHOWMAINWND)
            {
                // As the tray's Open does.
                ConfigManager.Instance.MainConfig.MainWindowVisibility = Visibility.Visible;
                WindowState = WindowState.Normal;
                handled = true;
            }
            return IntPtr.Zero;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing the window only hides it: the tray's Exit is the exit that saves the
            // settings and removes the icon.
            if (!App.Exiting)
            {
                e.Cancel = true;
                ConfigManager.Instance.MainConfig.MainWindowVisibility = Visibility.Collapsed;
            }
            base.OnClosing(e);
        }
    }
}
