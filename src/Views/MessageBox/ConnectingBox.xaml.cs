/*
 * An owned progress dialog with a spinning indicator that is shown while a VPN connection is made.
 * Its cancel button asks the shared VpnConnection to disconnect, and callers close the box through
 * Close_Box. The box centers itself over its owner after Loaded.
 */
using Telsavex.Core.Services;

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// ConnectingBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ConnectingBox : Window
    {
        public ConnectingBox(Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };
            // Started in the constructor, right after InitializeComponent has created
            // SpinnerRotate.
            StartSpinnerAnimation();
        }

        private void UpdatePosition()
        {
            if (Owner == null) return;

            UpdateLayout();
            Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
            Top = Owner.Top + (Owner.ActualHeight - ActualHeight) / 2;
        }
        private async void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The disconnect runs as a thread-pool task and its result is discarded; the box stays
            // open until Close_Box is called.
            await Task.Run(async () =>
            {
                return await VpnConnection.Instance.DisconnectAsync();
            });
        }
        public void Close_Box()
        {
            Close();
        }

        private void StartSpinnerAnimation()
        {
            try
            {
                // The angle falls from 360 to 0 every two seconds, turning counter-clockwise, and
                // repeats indefinitely.
                var anim = new DoubleAnimation
                {
                    From = 360,
                    To = 0,
                    Duration = new Duration(TimeSpan.FromSeconds(2.0)),
                    RepeatBehavior = RepeatBehavior.Forever
                };
                SpinnerRotate.BeginAnimation(RotateTransform.AngleProperty, anim);
            }
            catch { }
        }
    }

}
