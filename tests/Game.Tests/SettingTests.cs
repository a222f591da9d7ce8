/*
 * Drives the settings panel from the main menu and from boot, checking that each toggle changes
 * the stored volume, the sound controller and the button sprite together. It also checks that
 * closing the panel writes these values so they survive a reload. The second test mutes, saves,
 * and reboots on the MobileJDPay channel to see the mute undone.
 */
using System.Linq;
using UnityEngine;
using VelteLix;
using Xunit;

public class SettingTests : MenuTest
{
    [Fact]
    public void MusicAndSoundToggleAboutShowsVersionAndChannelAndCloseSaves()
    {
        ToMainMenu();
        Menu("SettingPanelClick");
        Assert.Equal("音乐", Shown("SettingMonoView", "Label_mousic"));

        // One click mutes music: MusicVol, the SoundFXController volume and the OFF sprite must
        // all agree.
        Click("btnMusic");
        Assert.Equal(0, GlobalPlayerInfo.instance.MusicVol);
        Assert.Equal(0, GameObject.Find("GlobalPlayerInfo").GetComponent<SoundFXController>().Volume);
        Assert.Equal("OFF", GameObject.Find("btnMusic").GetComponent<UIButton>().normalSprite);
        // Two clicks toggle sound off and back on, so it ends at 1 with the ON sprite.
        Click("btnSound");
        Click("btnSound");
        Assert.Equal(1, GlobalPlayerInfo.instance.SoundVol);
        Assert.Equal("ON", GameObject.Find("btnSound").GetComponent<UIButton>().normalSprite);

        // About replaces the toggle buttons while shown; a second click on it brings them back.
        Click("btnAbout");
        Assert.Equal("V1.8.8", Shown("SettingMonoView", "VersionLabel"));
        // The channel's name and id come from the phone, which knows none here.
        Assert.Equal(" - ", Shown("SettingMonoView", "ChannelLabel"));
        Assert.Contains("getMMChannelCN()", AndroidDevice.Calls);
        Assert.Null(GameObject.Find("btnMusic"));
        Click("btnAbout");
        Assert.NotNull(GameObject.Find("btnMusic"));

        Click("btnClose");
        Assert.Null(GameObject.Find("SettingMonoView"));
        // After the close, the game runs for a while and the save is dropped from memory, so the
        // asserts read back what was written: music 0, sound 1.
        Run(3);
        ForgetSave();
        Assert.Equal(0, PlayerStoreData.Instance.settings.music);
        Assert.Equal(1, PlayerStoreData.Instance.settings.sound);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void MusicOnThePhoneUndoesAMuteAtStartAndPlaysAtTheDefaultVolume()
    {
        Boot();
        // The first boot saves a full mute, and the player is then reset so that the second boot
        // starts from that save.
        PlayerStoreData.Instance.settings.setVoiceZero();
        PlayerStoreData.Instance.SaveData();
        Run(3);
        Player.Reset();
        ForgetSave();

        Boot(IAPPlugin.MobileJDPay);
        Assert.Equal(1, PlayerStoreData.Instance.settings.music);
        Assert.Equal(1, GameObject.Find("GlobalPlayerInfo").GetComponent<SoundFXController>().Volume);
        Assert.Empty(Player.Exceptions);
    }
}
