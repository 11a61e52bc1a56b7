/*
 * Drives the log window through its GUI. UnityHost.GUITexts holds the texts the GUI drew, so each
 * gui or type command is followed by a Frame before asserting. The tests cover listing, filtering,
 * export to the persistent data path, and a fullscreen choice kept in PlayerPrefs.
 */
using System.IO;
using System.Linq;
using LionStudios.Runtime.Debugging;
using UnityEngine;
using Xunit;

public class LoggerTests : Play
{
    [Fact]
    public void WindowListsFiltersAndExportsTheLog()
    {
        Start();
        Debug.Log("alpha line");
        Debug.LogWarning("beta line");
        LionLogger.Show();
        UnityHost.Frame();
        Assert.Contains("Lion Logger", UnityHost.GUITexts);

        Run("gui Lion Logger");
        UnityHost.Frame();
        Assert.Contains("[Log] alpha line\r", UnityHost.GUITexts);
        Assert.Contains("[Warning] beta line\r", UnityHost.GUITexts);

        // Filtering ignores case: BETA and [warning each match only the warning line, and text
        // that matches nothing hides the warning line as well.
        Run("type BETA");
        UnityHost.Frame();
        Assert.DoesNotContain("[Log] alpha line\r", UnityHost.GUITexts);
        Assert.Contains("[Warning] beta line\r", UnityHost.GUITexts);

        Run("type [warning");
        UnityHost.Frame();
        Assert.DoesNotContain("[Log] alpha line\r", UnityHost.GUITexts);
        Assert.Contains("[Warning] beta line\r", UnityHost.GUITexts);

        Run("type nothing-matches-this");
        UnityHost.Frame();
        Assert.DoesNotContain(UnityHost.GUITexts, t => t.StartsWith("[Warning] beta"));

        // After CLEAR the alpha line is listed again.
        Run("gui CLEAR");
        UnityHost.Frame();
        Assert.Contains("[Log] alpha line\r", UnityHost.GUITexts);

        Run("gui EXPORT");
        // Single fails unless exactly one export file exists.
        var file = Directory.GetFiles(Application.persistentDataPath, "logExport_*").Single();
        Assert.Contains("[Warning] beta line", File.ReadAllText(file));

        Assert.Contains("IndexOutOfRangeException", Run("gui CRASH"));

        Run("gui CLOSE");
        UnityHost.Frame();
        Assert.Null(Object.FindObjectOfType<LionLogger>());
    }

    [Fact]
    public void FullscreenChoiceIsKeptForTheNextShow()
    {
        Start();
        LionLogger.Show();
        Run("gui Lion Logger");
        UnityHost.Frame();
        Assert.Contains("+", UnityHost.GUITexts); // the fullscreen window's height buttons
        // Pressing Fullscreen stores 1 under log_switch_size. After Hide and Show the window opens
        // without the + height buttons, so the stored choice was read back.
        Run("gui Fullscreen");
        Assert.Equal(1, PlayerPrefs.GetInt("log_switch_size", 0));
        LionLogger.Hide();
        UnityHost.Frame();
        LionLogger.Show();
        Run("gui Lion Logger");
        UnityHost.Frame();
        Assert.DoesNotContain("+", UnityHost.GUITexts);
    }
}
