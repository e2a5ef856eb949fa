/*
 * The Korean texts the user sees, kept as constants so view models and views pass the same strings
 * to the dialog service.
 */
namespace Soltatra.App.Constants
{
    public static class AppConstants
    {
        /// <summary>
        /// Texts of the dialogs; "\n" starts a new line in the box.
        /// </summary>
        public static class PopupMessages
        {
            public const string LogoutConfirm = "로그아웃 하시겠습니까?";
            public const string IdEmpty = "아이디를 입력해 주세요.";
            public const string PasswordEmpty = "비밀번호를 입력해 주세요.";
            public const string LoginFailed = "아이디 또는 비밀번호가\n올바르지 않습니다.";
            /// <summary>
            /// Shown for any failed list, detail or sign-in request, whatever the cause.
            /// </summary>
            public const string RequestFailed = "요청을 처리하지 못했습니다.\n잠시 후 다시 시도해 주세요.";
            public const string ConnectFailed = "VPN 연결에 실패했습니다.";
            public const string DisconnectConfirm = "VPN 연결을 해제하시겠습니까?";
            /// <summary>
            /// Shown by MainViewModel when a page key needs a signed-in user and there is none.
            /// </summary>
            public const string LoginRequired = "로그인이 필요합니다.";
        }
    }
}
