using CommunityToolkit.Mvvm.ComponentModel;

using Soltatra.App.Services.Interface;

using Telsavex.Core.Security;

namespace Soltatra.App.ViewModels
{
    /// <summary>
    /// The two sign-in choices, written to SecureSettings as soon as one changes; as at sign-in, a
    /// choice that is on keeps the signed-in ID and one that is off clears it.
    /// </summary>
    public class SettingViewModel : ObservableObject
    {
        private readonly IDialogService _dialogService;

        public SettingViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        public bool IsRememberId
        {
            get => SecureSettings.Options.IsRememberId;
            set
            {
                SecureSettings.Update(s =>
                {
                    s.IsRememberId = value;
                    s.UserId = value ? App.State.CurrentUserId ?? string.Empty : string.Empty;
                });
                OnPropertyChanged();
            }
        }

        public bool IsAutoLogin
        {
            get => SecureSettings.Options.IsAutoLogin;
            set
            {
                SecureSettings.Update(s =>
                {
                    s.IsAutoLogin = value;
                    s.AutoLoginId = value ? App.State.CurrentUserId ?? string.Empty : string.Empty;
                });
                OnPropertyChanged();
            }
        }
    }
}
