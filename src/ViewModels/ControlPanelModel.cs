/*
 * Exposes minimize and close commands for the window control strip. Each command acts on the
 * application's main window and logs any exception rather than letting it escape the command.
 */
using Telsavex.Core.Utils;

using System;
using System.Windows;
using System.Windows.Input;

namespace Soltatra.App.ViewModels
{
    public class ControlPanelModel
    {
        public ICommand MiniMizeWindowCommand { get; }
        public ICommand CloseWindowCommand { get; }
        public ControlPanelModel()
        {
            MiniMizeWindowCommand = new RelayCommand(_ => MiniMizeWindow());
            CloseWindowCommand = new RelayCommand(_ => CloseWindow());
        }

        private void MiniMizeWindow()
        {
            try
            {
                if (Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Minimized;
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"ExecuteMinimize 오류: {ex.Message}");
            }
        }
        /// <summary>
        /// Close only hides the main window, so the process keeps running and the window can be
        /// shown again, for example by the tray menu's show command.
        /// </summary>
        private void CloseWindow()
        {
            try
            {
                Application.Current.MainWindow?.Hide();
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"ExecuteClose 오류: {ex.Message}");
            }
        }
    }
}
