/*
 * Code-behind for the window control strip. It sets a new ControlPanelModel as DataContext to
 * supply the minimize and close commands, and lets the user drag the hosting window.
 */
using Soltatra.App.ViewModels;
using Soltatra.App.Views;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soltatra.App.Views.Fragments
{
    /// <summary>
    /// ControlPanel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlPanel : UserControl
    {
        private ControlPanelModel _vm;
        public ControlPanel()
        {
            InitializeComponent();
            _vm = new ControlPanelModel();
            DataContext = _vm;
        }

        private void DragPoint(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, so it is called only in that
            // case.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var window = Window.GetWindow(this);
                window?.DragMove();
            }
        }
    }
}
