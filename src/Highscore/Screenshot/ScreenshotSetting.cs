using System;
using System.Collections.Generic;
using UnityEngine;

namespace Highscore.Screenshot
{
    /// <summary>
    /// Screenshot target resolution and image output source setting files
    /// </summary>
    public class ScreenshotSetting : ScriptableObject
    {
        [Serializable]
        public class Setting
        {
            [SerializeField] private List<Screenshotinfo> _resolutionList;
            /// <summary>
            /// This goes through Get(), so it fails with a null reference when the asset can't be
            /// loaded.
            /// </summary>
            public static List<Screenshotinfo> resolutionList { get { return Get().GetSetting._resolutionList; } }
        }

        /// <summary>Save path</summary>
        public const string DirName = "Editor";
        public const string AssetDir = "Assets/Editor/Resources/";

        /// <summary>Load file instance for editor</summary>
        protected static ScreenshotSetting _Settings;

        /// <summary>Setting content body</summary>
        [SerializeField] private Setting _Setting = new Setting();

        /// <summary>Get class file</summary>
        /// <returns>Setting class</returns>
        public static ScreenshotSetting Get()
        {
            if (_Settings == null)
            {
                // Loads by class name, so the asset must be named ScreenshotSetting inside a
                // Resources folder. A null result is not cached, so each call tries again.
                _Settings = Resources.Load<ScreenshotSetting>(typeof(ScreenshotSetting).Name);
            }
            return _Settings;
        }

        /// <summary>Get setting value</summary>
        public Setting GetSetting
        {
            get
            {
                return _Setting;
            }
        }
    }
}
