/*
 * Routes ad requests from gameplay to the SDK singleton. Requests are gated by the IsOpen switch,
 * by availability flags queried from MarReceive, and by two integer flags kept in PlayerPrefs.
 * GetInstance finds or creates a persistent instance. Interstitial and flag-checked video calls
 * return early when closed or when their stored flag is 1; when the ad is unavailable they reset
 * the flag to -1 and count the failure. Video results come back through VideoSuccess or VideoFail,
 * which broadcast on VIDEO_INFO and invoke the one-shot callback stored by ShowVideo(callback).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;




namespace Ad  //Adsystem
{
    public class AdsSystem : MonoBehaviour
    {

        #region 公共参数
        public bool IsOpen = true;     //开关   true：开启    false:关闭
        public int Interval = 3;      // 展示插屏广告间隔时间
        public int Inter_index = 3;   // 切位置展示插屏

        protected static AdsSystem Instance;
        private System.Action<string> Callback;

        public enum DeadAdsType
        {
            Inter,
            Video
        }
        private DeadAdsType currDeadAdsType;     // 当前死亡播放广告类型
        public static readonly string PAY_INFO = "Pay_INFO";
        public static readonly string VIDEO_INFO = "VIDEO_INFO";
        #endregion
        #region 计数参数
        int InterNum = 0;
        int VideoNum = 0;
        int SplashNum = 0;

        private int DeadCount;                  // 死亡次数
        private int InterFailCount;             // 插屏失败次数
        private int videoFailCount;             // 视频失败次数

        #endregion


        /// <summary>
        /// Reuses an instance already in the scene, returning early when several exist. Otherwise
        /// it adds a new component to a GameObject named AdsSystem, found or created, and keeps
        /// that object across scene loads.
        /// </summary>
        public static AdsSystem GetInstance()
        {
            if (Instance == null)
            {
                Instance = FindObjectOfType<AdsSystem>();
                if (FindObjectsOfType<AdsSystem>().Length > 1)
                {
                    return Instance;
                }

                if (Instance == null)
                {

                    string goName = typeof(AdsSystem).Name;

                    var go = GameObject.Find(goName);
                    if (go == null)
                        go = new GameObject(goName);

                    Instance = go.AddComponent<AdsSystem>();
                    DontDestroyOnLoad(go);

                }
            }

            return Instance;
        }


        /// <summary>
        /// False whenever IsOpen is off; otherwise defers to the interstitial flag reported by
        /// MarReceive.
        /// </summary>
        public bool IsInterFlag
        {
            get
            {
                if (IsOpen)
                {
                    return MarReceive.GetInstance().getIntersFlag();
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsVideoFlag
        {
            get
            {
                if (IsOpen)
                {
                    return MarReceive.GetInstance().getVideoFlag();
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsRateFlag
        {
            get
            {
                return false;
            }
        }

        #region 生命周期
        /// <summary>
        /// Clears the stored switch_terrain preference and the static reference, so the next
        /// GetInstance searches or creates again.
        /// </summary>
        protected virtual void OnDestroy()
        {
            PlayerPrefs.SetInt("switch_terrain", 0);
            Instance = null;
        }

        void Start()
        {
            if (IsOpen)
            {
                InitAdsSystem();
            }
        }
        #endregion

        #region 初始化
        public void InitAdsSystem()
        {
            Debug.Log("InitAds...");
        }
        public void InitAds()
        {
        }

        public void GameOver()
        {
            // Counted only in memory, so the tally starts again at zero with each new instance.
            DeadCount++;
            Debug.Log(string.Format("dead count :{0}", DeadCount));
        }
        #endregion

        //点击Esc退出游戏
        void Update()
        {
            // Exits through MarReceive when it supports exit, otherwise quits the application.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (MarReceive.GetInstance().isSupportExit())
                {
                    MarReceive.GetInstance().Exit();
                }
                else
                {
                    Application.Quit();
                }

            }
        }
        #region 死亡广告
        // 显示游戏死亡广告
        private void ShowDeadAds(bool _switch = false)
        {
            // With _switch set, picks video when the video flag allows it and interstitial
            // otherwise. It then resets both stored flags to -1 so neither show call is blocked.
            // Without _switch, the previously chosen type is reused, starting at Inter as the enum
            // default.
            if (_switch)
            {
                if (IsVideoFlag)
                {
                    currDeadAdsType = DeadAdsType.Video;
                }
                else
                {
                    currDeadAdsType = DeadAdsType.Inter;
                }
                ASCSDKLog(string.Format("switch ads type: {0}", currDeadAdsType.ToString()));

                SetInterFlag(-1);
                SetVideoFlag(-1);
            }

            switch (currDeadAdsType)
            {
                case DeadAdsType.Inter:
                    {
                        ShowInter();
                    }
                    break;
                case DeadAdsType.Video:
                    {
                        ShowVideo();
                    }
                    break;
            }
        }


        #endregion

        public void InitBanner()
        {
        }

        public void OnBannerClick(bool isOn)
        {
            if (isOn)
            {
                SDK.instance.ShowBanner();
            }
            else
            {
                SDK.instance.HideBanner();
            }
        }

        #region 插屏广告
        public void ShowInter(int _level = 0)
        {
            if (!IsOpen)
                return;

            // A stored InterFlag of 1 blocks showing; an unset flag reads as -1 and does not.
            if (GetInterFlag() == 1)
                return;

            if (IsInterFlag)
            {
                SDK.instance.Inters();
            }
            else
            {
                // Resetting to -1 means this failure does not block later attempts.
                SetInterFlag(-1);
                ASCSDKLog(string.Format("show inter fail，count：{0}", ++InterFailCount));
            }
        }


        #endregion
        #region 开屏广告
        public void ShowSplash()
        {
        }
        #endregion


        /// <summary>
        /// Broadcasts SUCCEED on VIDEO_INFO and invokes the pending callback once; clearing it
        /// afterwards keeps a later result from reaching an old caller.
        /// </summary>
        public void VideoSuccess()
        {
            string result = "SUCCEED";
            EventManager.Instance.DispatchEvent(VIDEO_INFO, result);
            if (Callback != null) Callback(result);

            Callback = null;
        }

        public void VideoFail()
        {
            string result = "FAILURE";
            EventManager.Instance.DispatchEvent(VIDEO_INFO, result);
            if (Callback != null) Callback(result);

            Callback = null;
        }

        /// <summary>
        /// Bypasses the stored VideoFlag and the MarReceive check, and does nothing in the Windows
        /// editor. A null callback leaves any earlier pending callback in place.
        /// </summary>
        public void ShowVideo(System.Action<string> _callback = null)
        {
            if (!IsOpen || Application.platform == RuntimePlatform.WindowsEditor)
                return;


            if (_callback != null)
                Callback = _callback;
            SDK.instance.ShowVideo();
        }

        /// <summary>
        /// Flag-checked variant used by ShowDeadAds; it does not set Callback, so only VIDEO_INFO
        /// listeners are told the result.
        /// </summary>
        public void ShowVideo()
        {

            if (!IsOpen)
                return;

            if (GetVideoFlag() == 1)
                return;

            if (IsVideoFlag)
            {
                ASCSDKLog("show video success");
                SDK.instance.ShowVideo();
            }
            else
            {
                SetVideoFlag(-1);
                ASCSDKLog(string.Format("show video fail, count: {0}", ++videoFailCount));
            }
        }

        #region 计数相关
        private void SubmitGameData(int _type)
        {
        }
        #endregion

        public void ASCSDKLog(string _str)
        {
            Debug.Log(_str);
        }

        #region 时间戳
        public string GetTimeStampSeconds()
        {
            // Seconds elapsed since a fixed local-time reference moment, as a string that can
            // carry a fractional part.
            return (DateTime.Now - new DateTime(1997, 1, 1)).TotalSeconds.ToString();
        }
        #endregion


        #region 标记
        /// <summary>
        /// These flags live in PlayerPrefs, so they outlive the instance; both getters return -1
        /// when unset.
        /// </summary>
        public void SetInterFlag(int _flag)
        {
            PlayerPrefs.SetInt("InterFlag", _flag);
        }

        public int GetInterFlag()
        {
            return PlayerPrefs.GetInt("InterFlag", -1);
        }

        public void SetVideoFlag(int _flag)
        {
            PlayerPrefs.SetInt("VideoFlag", _flag);
        }

        public int GetVideoFlag()
        {
            return PlayerPrefs.GetInt("VideoFlag", -1);
        }
        #endregion
    }
}
