using Soltatra.App.Views;

using System.Windows.Controls;

namespace Soltatra.App.Navigation
{
    public static class PageFactory
    {
        /// <summary>
        /// The page a signed-in user starts on: a new service list.
        /// </summary>
        public static UserControl CreateServiceEntry() => new ServiceView();
    }
}
