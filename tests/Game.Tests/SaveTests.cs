/*
 * Checks the save: changes made through PlayerStoreData are written when the save timer runs (3 s
 * of frames here), the file is encrypted with GameDES keyed by the device, and ForgetSave makes
 * the next Instance read it back as a new process would. The other tests write a corrupt file
 * before boot, and save a negative diamond count to see how loading repairs it.
 */
using System.IO;
using UnityEngine;
using VelteLix;
using Xunit;

public class SaveTests : MenuTest
{
    /// <summary>
    /// The save file's name carries the game version, V1.8.8 in the About panel.
    /// </summary>
    string SaveFile { get { return Path.Combine(dataDir, "PlayerData1.8.8.xml"); } }

    [Fact]
    public void ChangesAreSavedEncryptedAndLoadBack()
    {
        Boot();
        PlayerStoreData data = PlayerStoreData.Instance;
        Assert.Equal(CommonFunction.GetInitDiamond(), data.Diamond);
        Assert.Equal(CommonFunction.GetInitGold(), data.Gold);

        // Spending and rewards take a consumption type and a name; both reach the phone in the
        // calls checked below.
        data.setDiamond(-300, PlayerStoreData.ConsumptionType.BuyWeapon, "步枪");
        data.setGold(500, PlayerStoreData.ConsumptionType.DailyTask, "每日任务");
        data.BuyGun(21);
        // AddExp returns true here; after reload 260 experience shows as level 3 with 10 left.
        Assert.True(data.AddExp(260));
        Assert.Equal(102, data.UnlockMap(102));
        // Spending and rewards are reported to the phone.
        Assert.Contains("consume(300,步枪_钻石)", AndroidDevice.Calls);
        Assert.Contains("give(500,每日任务_金币)", AndroidDevice.Calls);

        // The write waits for the save timer.
        Assert.False(File.Exists(SaveFile));
        Run(3);
        string file = File.ReadAllText(SaveFile);
        // The class name is not in the file as plain text; decrypting with the device key gives
        // the XML, where 9700 is the initial diamonds less 300, so the initial count is 10000 in
        // this setup.
        Assert.DoesNotContain("PlayerStoreData", file);
        Assert.Contains("diamond=\"9700\"", new GameDES { Key = CommonFunction.getDesDeviceID() }.Decrypt(file));

        ForgetSave();
        data = PlayerStoreData.Instance;
        Assert.Equal(CommonFunction.GetInitDiamond() - 300, data.Diamond);
        Assert.Equal(CommonFunction.GetInitGold() + 500, data.Gold);
        Assert.True(data.HasGun(21));
        Assert.Equal(3, data.Level);
        Assert.Equal(10, data.Exp);
        Assert.True(data.IsMapAccessable(102));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ACorruptSaveStartsAFreshGame()
    {
        // The unreadable file is on disk before boot, and the game starts fresh from the story
        // instead of failing.
        File.WriteAllText(SaveFile, "not a save");
        Boot();
        Assert.Equal(CommonFunction.GetInitDiamond(), PlayerStoreData.Instance.Diamond);
        Assert.True(PlayerStoreData.Instance.firstPlayGame);
        Assert.Equal("一场神秘的病毒在一夜之间席卷了整座城市。", Text("StoryLabels"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void SpendingBelowZeroIsKeptUntilTheNextLoadRepairsIt()
    {
        Boot();
        PlayerStoreData data = PlayerStoreData.Instance;
        // Spending 50 more than is held leaves -50 in memory, e.g. 10000 held and 10050 spent.
        data.setDiamond(-(data.Diamond + 50), PlayerStoreData.ConsumptionType.Born, "复活");
        Assert.Equal(-50, data.Diamond);
        Run(3);

        ForgetSave();
        // Loading the saved -50 gives 0, and gold is untouched.
        Assert.Equal(0, PlayerStoreData.Instance.Diamond);
        Assert.Equal(CommonFunction.GetInitGold(), PlayerStoreData.Instance.Gold);
    }
}
