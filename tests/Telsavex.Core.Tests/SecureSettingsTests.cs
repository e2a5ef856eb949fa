/*
 * Checks that SecureSettings.Update saves the settings as JSON that SettingOptions can read back.
 */
using System.Text.Json;

using Telsavex.Core.Security;

namespace Telsavex.Core.Tests;

public class SecureSettingsTests
{
    [Fact]
    public void Update_writes_the_choices_where_the_next_start_reads_them()
    {
        SecureSettings.Update(s =>
        {
            s.IsRememberId = true;
            s.UserId = "user1";
        });

        // The fixture's module initializer sets XDG_DATA_HOME to a temporary folder, so on Linux
        // this path resolves there.
        var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Soltatra", "settings.json");
        var saved = JsonSerializer.Deserialize<SettingOptions>(File.ReadAllText(file))!;
        Assert.True(saved.IsRememberId);
        Assert.Equal("user1", saved.UserId);
    }
}
