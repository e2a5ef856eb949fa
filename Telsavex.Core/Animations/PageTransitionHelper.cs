using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telsavex.Core.Animations
{
    public static class PageTransitionHelper
    {
        /// <summary>
        /// Puts page into host and slides it in from the right, or from the left when isBackward;
        /// completes when the slide ends.
        /// </summary>
        public static Task SlideTransitionAsync(ContentControl host, UserControl page, bool isBackward)
        {
            var done = new TaskCompletionSource();
            var slide = new TranslateTransform();
            page.RenderTransform = slide;
            host.Content = page;

            var width = Math.Max(host.ActualWidth, 1);
            var animation = new DoubleAnimation(isBackward ? -width : width, 0, TimeSpan.FromMilliseconds(250))
            {
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            };
            animation.Completed += (_, _) => done.TrySetResult();
            slide.BeginAnimation(TranslateTransform.XProperty, animation);
            return done.Task;
        }
    }
}
