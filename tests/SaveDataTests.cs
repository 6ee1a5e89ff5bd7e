using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
    static void Boot()
    {
        Engine.Reset();
        Engine.RegisterScene("Boot", () => {
            var go = new GameObject("SaveData");
            go.AddComponent<EventManager>();
            go.AddComponent<SaveData>().data = new SaveData.GameData();
        });
        Engine.LoadScene("Boot");
    }

    [Fact]
    public void SettingsSavedByOneRunAreReadByTheNext()
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        Boot();
        SaveData.Instance.data.isVibrateOn = false;
        SaveData.Instance.Save();

        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Boot();
        Assert.False(SaveData.Instance.data.isVibrateOn);
        Assert.True(SaveData.Instance.data.isMusicOn);
    }
}
