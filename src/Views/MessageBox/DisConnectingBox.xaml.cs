/*
 * An owned spinner dialog shown while a connection is being disconnected. It has no cancel
 * handler, so callers close it through Close_Box, and it centers over its owner after Loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Soltatra.App.Views.MessageBox
{
    /// <summary>
    /// DisConnectingBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DisConnectingBox : Window
    {
        public DisConnectingBox(Window owner = null)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = owner;
            Loaded += (_, __) =>
            {
                UpdatePosition();
            };
            // The animation starts in the constructor, so the spinner is already turning when the
            // box first appears.
            StartSpinnerAnimation();
        }
        private void UpdatePosition()
        {
            if (Owner == null) return;

            UpdateLayout();
            Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
            Top = Owner.Top + (Owner.ActualHeight - ActualHeight) / 2;
        }

        public void Close_Box()
        {
            Close();
        }

        private void StartSpinnerAnimation()
        {
            try
            {
                // The angle falls from 360 to 0 over two seconds and repeats indefinitely. Any
                // exception is swallowed, so an animation failure never stops the dialog from
                // opening.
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
