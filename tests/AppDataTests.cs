/*
 * Checks that App saves AppData's fields when the application loses focus, and that a fresh
 * AppData reads them back. The test points UNITY_STANDIN_DATA at a unique temp folder and fills
 * the fields. It then sends a focus gain, which must not write PlayerPrefs.json, followed by a
 * focus loss. Last it simulates a new process and compares every field. The finally block restores
 * the variable and deletes the folder whatever the outcome.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Job 3: progress saved on focus loss is there again on the next start.
public class AppDataTests
{
    [Fact]
    public void FocusLossSavesProgressThatTheNextStartReadsBack()
    {
        string dir = Path.Combine(Path.GetTempPath(), "appdata-test-" + Guid.NewGuid());
        // Kept so the finally block can put the variable back, including null when it was unset.
        string before = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
        Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", dir);
        try
        {
            TestGame.NewProcess();
            var data = AppData.Instance;
            data.id = "player-7";
            data.coinNum = 345;
            (data.lvIdMax, data.lvId, data.m_lvId) = (7, 6, 26);
            (data.fireGrade, data.rateGrade) = (4, 3);
            (data.firtTimeBool, data.isMusicOn, data.isEffectOn) = (true, false, false);

            var app = new GameObject("App").AddComponent<App>();
            app.SendMessage("OnApplicationFocus", true);
            Assert.False(File.Exists(Path.Combine(dir, "PlayerPrefs.json")));
            app.SendMessage("OnApplicationFocus", false);

            TestGame.NewProcess();
            var back = AppData.Instance;
            // A different instance proves the values came back from the saved file, not from the
            // object set above.
            Assert.NotSame(data, back);
            Assert.Equal("player-7", back.id);
            Assert.Equal((345, 7, 6, 26), (back.coinNum, back.lvIdMax, back.lvId, back.m_lvId));
            Assert.Equal((4, 3), (back.fireGrade, back.rateGrade));
            Assert.Equal((true, false, false), (back.firtTimeBool, back.isMusicOn, back.isEffectOn));
        }
        finally
        {
            // Resets again so the next test does not inherit this test's AppData instance or data
            // folder.
            TestGame.NewProcess();
            Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", before);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
