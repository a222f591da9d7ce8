/*
 * Shows a pop-up for task progress and for finished tasks or achievements, and closes it after
 * three seconds or on any tap. Only the latest progress notice is kept, and it is shown ahead of
 * finished notices. Finished notices are queued, and showTaskView takes one from the front per
 * call. Nothing is shown while the battle-finish screen is up, so queued notices wait for a later
 * call. Task icons are loaded from resources once and then cached by id.
 */
using UnityEngine;
using System.Collections.Generic;
namespace VelteLix
{
    public class NotifyModule : MonoModuleInterface
    {
        public Dispatcher.Method yesCallPointer;
		public Dispatcher.Method noCallPointer;
        Events _event;
		NotifyView _root;
        NotifyData m_sNotityData;
        private float m_fProcessBeginTime = float.MaxValue;
        List<FinishNotify> m_vFinishNotify = new List<FinishNotify>();
        /// <summary>
        /// Cache of task icon textures keyed by icon id; only textures that loaded are stored.
        /// </summary>
        Dictionary<int, Texture> taskIconMap = new Dictionary<int, Texture>();

        private static NotifyModule _instance = null;
		
		/// <summary>
		/// Fetches the module from ModuleManager and runs init on first access only.
		/// </summary>
		public static NotifyModule instance
		{
			get
			{
				if (_instance == null)
				{
                    _instance = ModuleManager.getModule("NotifyView", true) as NotifyModule;
					_instance.init();
				}
				return _instance;
			}
		}
		
		private static int instanceCount = 0;
		private AudioPlayer _audioPlayer;
		
        void Start()
        {
			init();

        }

        protected override bool init()
        {
            if (!base.init()) return false;
			
            initWindow("NotifyView");
			_root = view as NotifyView ;

            _root.layer = MonoUIInterface.MiddleLayer + 5;
			instanceCount ++;
			
			// This may be null when the object has no AudioPlayer; show checks for that before
			// playing.
			_audioPlayer = gameObject.GetComponent<AudioPlayer>();
			
			return true;
        }

        public override void show()
        {
            base.show();

            Debug.Log("show notify module");

            if (_audioPlayer != null)
            {
                _audioPlayer.play();
            }
			
            // The tap listener is added here and removed in hide, so any click while the pop-up is
            // visible closes it.
            TouchControl.instance.addEventListener(Events.TOUCH_CLICK, mouseDown);
        }

        public override void hide()
        {
            base.hide();

			TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, mouseDown);
        }

        void mouseDown(Events evt)
        {
            hide();
        }
        //任务进度通知
        public void TaskProcessNotify(NotifyData task)
        {
            Debug.Log("TaskProcessNotify:" + task.TaskName);
            // Replaces any earlier progress notice, so only the most recent one is ever displayed.
            m_fProcessBeginTime = Time.realtimeSinceStartup;
            m_sNotityData = task;
            Debug.Log("NotifyData cur Count" + task.CurCount);
            showTaskView();
        }
		/// <summary>
		/// 领取任务奖励通知
		/// </summary>
		/// <param name="task"></param>
        public void TaskFinishNotify(NotifyData task)
        {
            // Clearing the progress notice lets showTaskView reach the finished queue, because
            // progress would otherwise take precedence.
            m_sNotityData = null;
            FinishNotify notify = new FinishNotify();
            notify.StartTime = float.MaxValue;
            notify.Task = task;
            m_vFinishNotify.Add(notify);
            Debug.Log("Add TaskFinishNotify");
            showTaskView();
        }
		/// <summary>
		/// 获取任务头像
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
        private Texture GetTaskIcon(int id)
        {
            // A missing texture is not cached, so each later request for that id tries the load
            // again and returns null. For example, id 3 loads "Texture/Task/bg_mission_3".
            if (!taskIconMap.ContainsKey(id))
            {
                Texture tex = SceneTools.LoadResources("Texture/Task/bg_mission_" + id) as Texture;
                if (tex != null)
                {
                    taskIconMap.Add(id, tex);
                }
                else
                {
                    return null ; 
                }
            }
            return taskIconMap[id];
        }
        //显示任务
        private void showTaskView()
        {
            if (m_vFinishNotify == null)
            {
                Debug.Log("m_vFinishNotify is null, " + m_vFinishNotify);
                return;
            }

            // Returning here leaves any queued finished notices in the list for a later call.
            if (BattleFinishMonoModule.instance.isShow || BattleFinishMonoModule.instance.isFinishBattle)
            {
                Debug.LogWarning("BattleFinishMonoModule is show");
                return;
            }

            if (!isShow)
            {
                show();
            }

            // Every label and both containers are reset first, so nothing from the previous notice
            // shows through.
            _root.MoneyCount.text = string.Empty;
            _root.Title.text = string.Empty;
			_root.Info.text = string.Empty;
			
            _root.FinishNotifyContainer.SetActive(false);
            _root.NotityDataContainer.SetActive(false);
            _root.FinishInfo.text = string.Empty;

            // Progress wins over finished notices; a finished notice can show only after
            // TaskFinishNotify has cleared m_sNotityData.
            if (m_sNotityData != null)
            {
                _root.NotityDataContainer.SetActive(true);
				_root.Info.text = m_sNotityData.TaskName + "\t" + m_sNotityData.CurCount + "/" + m_sNotityData.ObjectCount;
            }
            else if (m_vFinishNotify.Count > 0)
            {
                _root.FinishNotifyContainer.SetActive(true);
                FinishNotify finishTask = m_vFinishNotify[0];
                // Only the front notice is consumed per call; with three queued, it takes three
                // calls to show them all.
                m_vFinishNotify.RemoveAt(0);

                // Plain tasks get the task title and the gold icon, and any other type gets the
                // achievement title and the diamond icon. The amount shown comes from Task.Gold in
                // both cases.
                if (finishTask.Task.Type == TaskType.Task)
                {
                    _root.Title.text = StaticGameScripts.GetSceneScript("AchievePanel").GetScript("TaskNotify");
                }
                else
                {
                    _root.Title.text = StaticGameScripts.GetSceneScript("AchievePanel").GetScript("AchieveNotify");
                }
                if (finishTask.Task.Type == TaskType.Task)
                {
                    _root.MoneyIcon.spriteName = "bg_gold";
                }
                else
                {
                    _root.MoneyIcon.spriteName = "bg_diamond";
                }
				
				_root.MoneyIcon.MakePixelPerfect();
                _root.TaskIcon.mainTexture = GetTaskIcon(finishTask.Task.TaskIcon);
                _root.FinishInfo.text = finishTask.Task.TaskName;
                _root.MoneyCount.text = string.Empty + finishTask.Task.Gold;
            }
			
			// Every call schedules a hide after 3 seconds, and a tap also hides the pop-up.
			// The earlier timer is cancelled, so each notice stays its full 3 seconds.
			BatchManager.instance.removeTask(delayHide);
			BatchManager.instance.addTask(null, delayHide, 3f, true);
        }
		
		void delayHide(Events evt)
		{
			hide();
		}
    }

}
