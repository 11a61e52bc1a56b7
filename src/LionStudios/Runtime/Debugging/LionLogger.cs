/*
 * Collects Unity log messages from any thread into one shared static string and shows them in an
 * on-screen IMGUI window. A load-time hook subscribes the log handler before the first scene
 * loads. Show creates a persistent GameObject that hosts the component. Its OnGUI draws only a
 * launcher button at first; once that button is pressed, it builds the styles and draws a window
 * with a header, a filtered log list and a footer. The window size mode is kept in PlayerPrefs,
 * and Show reads it back.
 */
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

namespace LionStudios.Runtime.Debugging
{
    public class LionLogger : MonoBehaviour
    {
        /// <summary>
        /// Holds the component most recently created by Show, so that static Hide can reach its
        /// GameObject.
        /// </summary>
        static LionLogger inst;
        /// <summary>
        /// Every entry is appended as "[Type] message\r\n" and the buffer is never trimmed. The
        /// lock guards appends, because the handler can run on any thread.
        /// </summary>
        static string _logs = "";
        static readonly object _logsLock = new object();

        /// <summary>
        /// Stays false until the launcher button is pressed, and OnGUI branches on it.
        /// </summary>
        bool _isShowing;
        string _searchQuery;
        Rect _loggerWindow;
        Vector2 _scrollPosition;
        GUIStyle _logStyleDefault, _logStyleInvert, _logStyleScrollView;

        /// <summary>
        /// These sizes apply when fullscreen is switched on in the header. While fullscreen, OnGUI
        /// replaces them with the screen size on its next pass.
        /// </summary>
        float _designWidth = 1080f;
        float _designHeight = 1920f;
        bool _isFullscreen;

        /// <summary>
        /// The current tick count gives each export its own file name, which has no extension.
        /// </summary>
        private string LogExportPath => $"{Application.persistentDataPath}/logExport_{System.DateTime.Now.Ticks}";

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void OnAppStart()
        {
            // The threaded event also reports messages raised off the main thread. Subscribing
            // before the first scene loads means messages from that load are captured too.
            Application.logMessageReceivedThreaded += OnLogRecieved;
        }

        public static void Show(bool ignoreInstallMode = false)
        {
            var go = new GameObject("LionLogger", typeof(LionLogger));
            DontDestroyOnLoad(go);

            inst = go.GetComponent<LionLogger>();
            // A stored 0, or no stored value, means fullscreen. With ignoreInstallMode set, the
            // field keeps its default of false, so the window opens windowed.
            if (!ignoreInstallMode) inst._isFullscreen = PlayerPrefs.GetInt("log_switch_size", 0) == 0;
        }

        public static void Hide()
        {
            // Does nothing when nothing has been shown. Destroy takes effect at the end of the
            // frame.
            if (inst == null) return;
            Destroy(inst.gameObject);
        }

        public static void ExportLog(string path)
        {
            // An empty buffer writes no file.
            if (_logs == null || _logs.Length == 0) return;
            try
            {
                File.WriteAllText(path, _logs);
                // These two messages pass through the handler, so they are appended to the buffer
                // as well.
                Debug.Log("ReportExportPath");
                Debug.Log(path);
            }
            catch (System.Exception) { }
        }

        static void OnLogRecieved(string message, string stackTrace, LogType type)
        {
            // Only the message is kept, not the stack trace. For example, a warning "x" becomes
            // "[Warning] x\r\n".
            lock (_logsLock) _logs += $"[{type}] {message}\r\n";
        }

        private void OnGUI()
        {
            if (!_isShowing)
            {
                // These skin settings are global. The large launcher font is cut to 15 once the
                // window opens, which also changes other IMGUI drawn with the default skin.
                GUI.skin.button.padding = new RectOffset(15, 15, 25, 25);
                GUI.skin.label.fontSize = 30;
                GUI.skin.toggle.fontSize = 30;
                if (GUI.Button(new Rect(0, 0, 200, 100), "Lion Logger"))
                {
                    _isShowing = true;
                    // Windowed width is capped at 600. For a 1080x1920 screen this gives min(864,
                    // 600) = 600 wide and 0.8 × 1920 = 1536 high.
                    _loggerWindow = new Rect(0, 0, _isFullscreen ? Screen.width : Mathf.Min(Screen.width * 0.8f, 600), _isFullscreen ? Screen.height : Screen.height * 0.8f);

                    _logStyleDefault = new GUIStyle(GUI.skin.label);
                    _logStyleDefault.stretchWidth = false;
                    _logStyleDefault.wordWrap = true;
                    _logStyleInvert = new GUIStyle(_logStyleDefault);
                    // Odd rows get this faint white background, so rows alternate.
                    _logStyleInvert.normal.background = MakeTex(2, 2, new Color(1, 1, 1, 0.1f));
                    _logStyleScrollView = new GUIStyle(GUI.skin.box);
                    _logStyleScrollView.margin = new RectOffset(20, 20, 20, 20);

                    GUI.skin.button.padding = new RectOffset(10, 10, 10, 10);
                    GUI.skin.label.fontSize = 15;
                    GUI.skin.toggle.fontSize = 15;
                }

                // The window is first drawn on the next OnGUI call after the press.
                return;
            }

            if (_isFullscreen)
                _loggerWindow = new Rect(0, 0, Screen.width, Screen.height);

            _loggerWindow = GUI.Window(0, _loggerWindow, DoLoggerWindow, "Lion Logger");
        }

        /// <summary>
        /// Fills a width×height texture with a single colour; Apply uploads the pixels.
        /// </summary>
        Texture2D MakeTex(int width, int height, Color col)
        {
            var pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; ++i)
                pixels[i] = col;
            var result = new Texture2D(width, height);
            result.SetPixels(pixels);
            result.Apply();
            return result;
        }

        void DoLoggerWindow(int windowId)
        {
            // Leaves room below the window title bar.
            GUILayout.Space(40);

            DrawHeader();
            DrawLog();
            DrawFooter();
        }

        void DrawHeader()
        {
            using (new GUILayout.HorizontalScope())
            {
                var isFullscreen = GUILayout.Toggle(_isFullscreen, "Fullscreen");
                // Toggle returns the new state every frame, so a difference from the field means
                // it was clicked.
                if (isFullscreen != _isFullscreen)
                {
                    PlayerPrefs.SetInt("log_switch_size", _isFullscreen ? 1 : 0);
                    _isFullscreen = isFullscreen;

                    // Rebuilds the styles the same way OnGUI does when the window opens.
                    _loggerWindow = new Rect(0, 0, _isFullscreen ? _designWidth : Mathf.Min(Screen.width * 0.8f, 600), _isFullscreen ? _designHeight : Screen.height * 0.8f);
                    _logStyleDefault = new GUIStyle(GUI.skin.label);
                    _logStyleDefault.stretchWidth = false;
                    _logStyleDefault.wordWrap = true;
                    _logStyleInvert = new GUIStyle(_logStyleDefault);
                    _logStyleInvert.normal.background = MakeTex(2, 2, new Color(1, 1, 1, 0.1f));
                    _logStyleScrollView = new GUIStyle(GUI.skin.box);
                    _logStyleScrollView.margin = new RectOffset(20, 20, 20, 20);
                }

                if (_isFullscreen)
                {
                    if (GUILayout.Button("-"))
                        _loggerWindow.min = new Vector2(_loggerWindow.min.x, _loggerWindow.min.y * 2);
                    else if (GUILayout.Button("+"))
                        _loggerWindow.min = new Vector2(_loggerWindow.min.x, _loggerWindow.min.y / 2);
                }
            }

            GUILayout.Space(40);

            using (new GUILayout.HorizontalScope())
            {
                GUILayout.Label("FILTER:");
                // TextField returns the edited text, which becomes the filter for DrawLog.
                string newQuery = GUILayout.TextField(_searchQuery, GUILayout.ExpandWidth(true));

                if (_searchQuery != newQuery)
                {
                    _searchQuery = newQuery;
                }

                if (GUILayout.Button("CLEAR"))
                {
                    _searchQuery = "";
                }
            }
        }

        void DrawLog()
        {
            using (var scrollView = new GUILayout.ScrollViewScope(_scrollPosition, _logStyleScrollView))
            {
                _scrollPosition = scrollView.scrollPosition;

                // Sets the fixed width of each row.
                var screenWidth = _isFullscreen ? Screen.width : Mathf.Min(Screen.width * 0.8f, 500);

                // A filter that is no valid regular expression is matched as plain text.
                var query = _searchQuery;
                try
                {
                    // The Regex is built only to check the pattern; invalid syntax throws
                    // ArgumentException.
                    if (!string.IsNullOrEmpty(query)) new Regex(query);
                }
                catch (System.ArgumentException)
                {
                    // Escaping makes the text literal. For example, "a(b" becomes "a\(b".
                    query = Regex.Escape(query);
                }

                int count = 0;
                // Splitting on '\n' leaves a trailing '\r' on each entry and an empty final piece,
                // which the next line skips.
                foreach (var log in _logs.Split('\n'))
                {
                    if (string.IsNullOrEmpty(log)) continue;

                    // Tests the raw query, so an empty or null filter shows every entry. Matching
                    // ignores case.
                    if (string.IsNullOrEmpty(_searchQuery) || Regex.IsMatch(log, query, RegexOptions.IgnoreCase))
                    {
                        // count only advances for shown rows, so the stripes alternate among the
                        // visible entries.
                        var style = (count % 2 == 0) ? _logStyleDefault : _logStyleInvert;

                        GUILayout.BeginHorizontal(GUILayout.Width(screenWidth));
                        // A TextField lets the text be selected. Its return value is discarded, so
                        // edits never reach the buffer.
                        GUILayout.TextField(log, style);
                        GUILayout.EndHorizontal();

                        count++;
                    }
                }
            }
        }

        void DrawFooter()
        {
            // The colour is restored at the end so the red and grey tints don't spill into later
            // GUI.
            Color previousColor = GUI.color;

            using (new GUILayout.VerticalScope())
            {
                GUI.color = Color.red;

                if (GUILayout.Button("CRASH"))
                {
                    // Writing index 1 of an empty array throws IndexOutOfRangeException when CRASH
                    // is pressed.
                    new int[] { }[1] = 0;
                }

                GUI.color = Color.grey;

                if (GUILayout.Button("EXPORT"))
                {
                    ExportLog(LogExportPath);
                }

                if (GUILayout.Button("CLOSE"))
                {
                    // Destroys this component's own GameObject.
                    Hide();
                }
            }

            GUI.color = previousColor;
        }
    }
}
