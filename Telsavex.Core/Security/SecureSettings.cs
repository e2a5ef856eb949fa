/*
 * Holds the user's sign-in choices, tokens and server addresses in one shared SettingOptions
 * object, which is read from JSON when SecureSettings is first used and saved back whole after
 * each change. Callers read Options directly and change it through Update, which applies the
 * change and rewrites the file.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Telsavex.Core.Security
{
    public class SettingOptions
    {
        public string UserId { get; set; } = string.Empty;
        public bool IsRememberId { get; set; }
        public bool IsAutoLogin { get; set; }
        public string AutoLoginId { get; set; } = string.Empty;
        public string AccessToken { get; set; } = string.Empty;
        public string RefreshToken { get; set; } = string.Empty;
        public string MemberType { get; set; } = string.Empty;
        /// <summary>
        /// ApiHttp trims any trailing slash from ApiURL and adds one, so request paths resolve
        /// below "/api".
        /// </summary>
        public string HomeURL { get; set; } = "http://localhost:5080";
        public string ApiURL { get; set; } = "http://localhost:5080/api";
    }

    /// <summary>
    /// The user's settings, loaded once from Soltatra/settings.json under the local application
    /// data folder (defaults when the file is missing) and written back on each Update.
    /// </summary>
    public static class SecureSettings
    {
        internal static readonly string Folder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Soltatra");
        private static readonly string FilePath = Path.Combine(Folder, "settings.json");
        private static readonly object _lock = new object();

        /// <summary>
        /// A file holding JSON null gives the defaults; a malformed file makes this initializer
        /// throw, and then every use of SecureSettings fails.
        /// </summary>
        public static SettingOptions Options { get; } = File.Exists(FilePath)
            ? JsonSerializer.Deserialize<SettingOptions>(File.ReadAllText(FilePath)) ?? new SettingOptions()
            : new SettingOptions();

        public static void Update(Action<SettingOptions> change)
        {
            lock (_lock)
            {
                // The lock orders Updates against each other; plain reads of Options do not take
                // it.
                change(Options);
                Directory.CreateDirectory(Folder);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Options));
            }
        }
    }
}
