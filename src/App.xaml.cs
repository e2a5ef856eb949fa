/*
 * Starts the app: creates and shows the main window, then builds the tray menu and a Windows Forms
 * tray icon that opens the menu on right click and runs the menu's show-window command on double
 * click.
 */
using Soltatra.App.ViewModels;
using Soltatra.App.Views;

using System.Windows;

using Forms = System.Windows.Forms;

namespace Soltatra.App
{
    public partial class App : Application
    {
        public static AppState State { get; } = new AppState();
        /// <summary>
        /// Set just before Shutdown, so closing the main window can tell a real exit from
        /// hide-to-tray.
        /// </summary>
        public bool _isExit;
        public TrayMenu TrayMenu { get; private set; }
        public Forms.NotifyIcon TrayIcon { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 다른 창보다 먼저 만들어야 Application.MainWindow가 됩니다.
            MainWindow = new MainWindow();
            MainWindow.Show();

            var trayModel = new TrayMenuModel();
            TrayMenu = new TrayMenu { DataContext = trayModel };
            TrayIcon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = "SoltaTra",
                Visible = true
            };
            TrayIcon.MouseClick += (_, args) =>
            {
                // ShowAt puts the menu's bottom-right corner at the cursor, so it opens above and
                // to the left of the tray icon.
                if (args.Button == Forms.MouseButtons.Right)
                    TrayMenu.ShowAt(Forms.Cursor.Position.X, Forms.Cursor.Position.Y);
            };
            // Double click reuses the tray menu's own command, so both ways of restoring the
            // window do the same thing.
            TrayIcon.MouseDoubleClick += (_, _) => trayModel.ShowMainWindowCommand.Execute(null);
        }
    }
}
