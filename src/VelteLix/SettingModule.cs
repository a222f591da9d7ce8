/*
 * Runs the settings window, which switches between a sound page and an about page. The singleton
 * comes from ModuleManager. init fills labels from the Setting script table, registers the about,
 * close, music and sound buttons, and opens on the sound page. The music and sound buttons toggle
 * volumes in GlobalPlayerInfo between 0 and 1, and closing saves player data. A second group of
 * handlers, not registered in init, either starts an Android SDK login or goes through
 * ClickEventDelayActive, which loads the SelectHero scene or shows a message once the end date has
 * passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Dispatcher = com.obvevex.utils.Dispatcher;

namespace VelteLix
{
    public class SettingModule : MonoModuleInterface
    {

        private Events _event;
        private SettingMonoView _root;
        /// <summary>
        /// True while the sound page is shown. aboutClick flips it and draws the matching page.
        /// </summary>
        bool _isSetPanel = true;
        private static SettingModule _instance = null;

        /// <summary>
        /// Fetched by view name and initialised on first access. OnDestroy clears the field.
        /// </summary>
        public static SettingModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("SettingMonoView", true) as SettingModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
        }

        /// <summary>
        /// The sliders start at the stored volumes, but setPanel and aboutPanel both keep them
        /// hidden. The on/off buttons are the visible controls.
        /// </summary>
        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }

            initWindow("SettingMonoView");
            _root = (SettingMonoView)view;
            _root.layer = MonoUIInterface.MiddleLayer;

            _root.Label_mousic.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Music");
            _root.Label_yinxiao.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Sound");
            float musicVol = GlobalPlayerInfo.instance.MusicVol;
            float soundVol = GlobalPlayerInfo.instance.SoundVol;
            _root.Music_Slider.sliderValue = musicVol;
            _root.Sound_Slider.sliderValue = soundVol;


            // Filled only when aboutPanel reads the channel from Android.
            _root.ChannelLabel.text = string.Empty;
           
            // The company label is looked up in the MainMenu table using GameData.companyName as
            // the key.
            _root.companyNameLabel.text = StaticGameScripts.GetSceneScript("MainMenu").GetScript(GameData.companyName);
            _root.VersionLabel.text = "V" + GameData.Version;


            _root.Lab_info0.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info0");
            _root.Lab_info1.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info1");
            _root.Lab_info2.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info2");
            _root.Lab_info3.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info3");
            _root.Lab_info4.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info4");
            _root.Lab_info5.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info5");
            _root.Lab_info6.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Lab_info6");
            _root.Lab_Egame.text = StaticGameScripts.GetSceneScript("Setting").GetScript("egameMsg");

            _root.addEvent(_root.btnAbout, Events.MOUSE_CLICK, aboutClick);
            _root.addEvent(_root.btnClose, Events.MOUSE_CLICK, closeClick);
            _root.addEvent(_root.btnMusic, Events.MOUSE_CLICK, musicClick);
            _root.addEvent(_root.btnSound, Events.MOUSE_CLICK, soundClick);

            setPanel();
            UnityEngine.Debug.Log("SettingModule start");
            return true;
        }

        /// <summary>
        /// Hides the window, saves the stored player data, then turns hero rotation back on.
        /// </summary>
        private void closeClick(Events evt)
        {
            hide();
            PlayerStoreData.Instance.SaveData();
            GameData.eventHandleFunction.SetActiveRotate(true);
        }

        private void aboutClick(Events evt)
        {
            if (_isSetPanel)
            {
                _isSetPanel = false;
                aboutPanel();
            }
            else
            {
                _isSetPanel = true;
                setPanel();
            }
        }

        /// <summary>
        /// Any nonzero volume counts as on, so a volume of 0.4 is set to 0. A volume of 0 is set to
        /// 1.
        /// </summary>
        private void musicClick(Events evt)
        {
            if (GlobalPlayerInfo.instance.MusicVol == 0)
            {
                GlobalPlayerInfo.instance.MusicVol = 1;
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "ON");
            }
            else {
                GlobalPlayerInfo.instance.MusicVol = 0;
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "OFF");
            }
        }

        private void soundClick(Events evt)
        {
            if (GlobalPlayerInfo.instance.SoundVol == 0)
            {
                GlobalPlayerInfo.instance.SoundVol = 1;
                CommonFunction.ChangeButtonStatus(_root.btnSound,"ON");
            }
            else
            {
                GlobalPlayerInfo.instance.SoundVol = 0;
                CommonFunction.ChangeButtonStatus(_root.btnSound, "OFF");
            }
        }

        /// <summary>
        /// Sound page: shows the two labels and the on/off buttons, with each button's sprite
        /// chosen from its current volume. It hides all about content and sets the toggle button's
        /// text to the About entry.
        /// </summary>
        private void setPanel()
        {
            _root.Label_mousic.gameObject.SetActive(true);
            _root.Label_yinxiao.gameObject.SetActive(true);
            _root.Music_Slider.gameObject.SetActive(false);
            _root.Sound_Slider.gameObject.SetActive(false);

            _root.Lab_info0.gameObject.SetActive(false);
            _root.Lab_info1.gameObject.SetActive(false);
            _root.Lab_info2.gameObject.SetActive(false);
            _root.Lab_info3.gameObject.SetActive(false);
            _root.Lab_info4.gameObject.SetActive(false);
            _root.Lab_info5.gameObject.SetActive(false);
            _root.Lab_info6.gameObject.SetActive(false);
            _root.Lab_Egame.gameObject.SetActive(false);

            _root.companyNameLabel.gameObject.SetActive(false);
            _root.VersionLabel.gameObject.SetActive(false);
            _root.ChannelLabel.gameObject.SetActive(false);

            _root.btnMusic.gameObject.SetActive(true);
            if (GlobalPlayerInfo.instance.MusicVol == 0)
            {
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "OFF");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(_root.btnMusic, "ON");
            }

            _root.btnSound.gameObject.SetActive(true);
            if (GlobalPlayerInfo.instance.SoundVol == 0)
            {
                CommonFunction.ChangeButtonStatus(_root.btnSound, "OFF");
            }
            else {
                CommonFunction.ChangeButtonStatus(_root.btnSound, "ON");
            }

            _root.QieHuanLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("About");
        }

        /// <summary>
        /// About page: hides the sound controls and shows the info lines, company, version and
        /// channel. Lab_Egame appears only for the two Egame pay channels, and setPanel hides it
        /// again. The channel text joins the results of getMMChannelCN and getMMChannelID with " -
        /// ".
        /// </summary>
        private void aboutPanel()
        {
            _root.Label_mousic.gameObject.SetActive(false);
            _root.Label_yinxiao.gameObject.SetActive(false);
            _root.Music_Slider.gameObject.SetActive(false);
            _root.Sound_Slider.gameObject.SetActive(false);

            _root.Lab_info0.gameObject.SetActive(true);
            _root.Lab_info1.gameObject.SetActive(true);
            _root.Lab_info2.gameObject.SetActive(true);
            _root.Lab_info3.gameObject.SetActive(true);
            _root.Lab_info4.gameObject.SetActive(true);
            _root.Lab_info5.gameObject.SetActive(true);
            _root.Lab_info6.gameObject.SetActive(true);
            if (GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.EgamePay ||
                GlobalPlayerInfo.instance.payChannelOnlyPay == IAPPlugin.Egame3Pay)
            {
                _root.Lab_Egame.gameObject.SetActive(true);
            }

            _root.companyNameLabel.gameObject.SetActive(true);
            _root.VersionLabel.gameObject.SetActive(true);
            _root.ChannelLabel.gameObject.SetActive(true);
            _root.btnMusic.gameObject.SetActive(false);
            _root.btnSound.gameObject.SetActive(false);
            _root.QieHuanLabel.text = StaticGameScripts.GetSceneScript("Setting").GetScript("Setting");
            string channelCn = CommonFunction.CallAndroidMethod("getMMChannelCN");
            channelCn = channelCn + " - " + CommonFunction.CallAndroidMethod("getMMChannelID");
            _root.ChannelLabel.text = channelCn;
        }

        #region Open And Off
        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }
        #endregion

        #region login
        private void touchClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());
        }

        /// <summary>
        /// Calls doSdkLogin with "0" on the current Android activity. The using blocks release both
        /// Java object references.
        /// </summary>
        private void threeSixtyLoginClick(Events evt)
        {
            UnityEngine.Debug.Log("threeSixtyLoginClick");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    jo.Call("doSdkLogin", "0");
                }
            }
        }
        private void youKeLoginClick(Events evt)
        {
            StartCoroutine(ClickEventDelayActive());         
        }

        private void bgImageClick(Events evt) {
            StartCoroutine(ClickEventDelayActive());
        }
        #endregion


        /// <summary>
        /// Does anything only when firstPlayGameGoBattle returns false. Play then continues if the
        /// current time is before GameConstants.GameEndDate or the build is a release. Otherwise it
        /// logs and pushes an upgrade message that includes that date. DateTime.Parse throws if the
        /// constant is not a valid date.
        /// </summary>
        IEnumerator ClickEventDelayActive()
        {
            var globalPlayer = GlobalPlayerInfo.instance;

            if (!CommonFunction.firstPlayGameGoBattle())
            {
                DateTime EndData = DateTime.Parse(GameConstants.GameEndDate);
                if (DateTime.Now < EndData || GameData.isRelease)
                {
                    // GlobalPlayerInfo is kept alive across the scene load, and the loading view
                    // is shown before the async load starts.
                    globalPlayer.currentGameMode = GameMode.SingleMission;
                    DontDestroyOnLoad(GlobalPlayerInfo.instance.gameObject);
                    yield return StartCoroutine(ShowLoadingState());
                    SceneTools.LoadLevelAsync("SelectHero");
                }
                else
                {
                    UnityEngine.Debug.Log("Game Over Time : " + GameConstants.GameEndDate);
                    CommonFunction.pushMessage("有新版本的游戏，请升级游戏! " + GameConstants.GameEndDate, true, false, true);
                }
            }
        }

        /// <summary>
        /// Shows the loading view and waits half a second. If the module is missing it ends at
        /// once, and the caller goes straight to loading the scene.
        /// </summary>
        private IEnumerator ShowLoadingState()
        {
            var module = ModuleManager.getModule("LoadingMonoView", true);
            if (module == null)
            {
                UnityEngine.Debug.Log("LoadingMonoView is null");
                yield break;
            }

            module.show();
            yield return new WaitForSeconds(0.5f);

        }

    }
}
