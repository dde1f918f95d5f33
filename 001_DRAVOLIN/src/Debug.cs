/*
 * Routes log messages by level to the Unity console, an on-screen label and an appended text file
 * under Application.persistentDataPath. The static Log, LogWarning and LogError calls go through
 * Instance, which creates a GameObject carrying this component when none exists. Awake keeps one
 * instance alive across scene loads and destroys later ones. LogMsg filters by the configured
 * level, stores the message level for LogConcole, and then calls each destination whose flag is
 * set in _logPath. Init can be called at any time to change the level, destinations, GUI style and
 * line cap.
 */
using System;
using System.IO;
using UnityEngine;

//可选择打印log的调试类
namespace DRAVOLIN
{
    public class Debug : MonoBehaviour
    {
        /// <summary>
        /// 打印等级
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// With the check in LogMsg, choosing None as _logLevel blocks every message, because
            /// None is below all three levels that the static methods send.
            /// </summary>
            None,
            Debug,
            Warning,
            Error
        }
        /// <summary>
        /// 打印地址标识（位运算组合选项）
        /// </summary>
        public enum LogPath
        {
            // [0000 0010]
            Console = 1<<1,
            // [0000 0100]
            GUI = 1<<2,
            // [0000 1000]
            PerFile = 1<<3,
            /// <summary>
            /// The combinations are bitwise ORs of the single flags, so ALL and CGP both equal 14
            /// (2|4|8).
            /// </summary>
            CG = Console | GUI,
            CP = Console | PerFile,
            GP = GUI | PerFile,
            ALL = Console | GUI | PerFile,
            CGP = Console | GUI | PerFile,
        }

        static Debug _Instance = null;
        /// <summary>
        /// This counts the lines in _strContent, and AddGUIString compares it with _nMaxLine.
        /// </summary>
        int _nCurLine = 0;
        /// <summary>
        /// LogMsg sets this before it calls LogConcole, which reads it to choose the Unity log
        /// method.
        /// </summary>
        LogLevel _curMsgLevel = LogLevel.Debug;
        public LogLevel _logLevel = LogLevel.Debug;
        public LogPath _logPath = LogPath.Console;
        public GUIStyle _style = new GUIStyle();
        string _strContent = "";
        public int _nMaxLine = 30;

        public static DRAVOLIN.Debug Instance
        {
            get
            {
                // A lazily created instance lasts across scene loads, because Awake runs when the
                // component is added and calls DontDestroyOnLoad on it.
                if (_Instance == null)
                {
                    GameObject kkDebugLog = new GameObject();
                    kkDebugLog.name = "KKDebugLog";
                    _Instance = kkDebugLog.AddComponent<DRAVOLIN.Debug>();
                }
                return _Instance;
            }
        }

        private void Awake()
        {
            // Any later copy, for example one placed in a scene that loads after the singleton
            // exists, destroys its whole GameObject and leaves the first instance in place.
            if (_Instance != null && _Instance != this)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            _Instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }

        void AddGUIString(string strContent)
        {
            // The buffer is cleared all at once instead of scrolling: with _nMaxLine 30, the 31st
            // message empties it, so the label shows just that one line.
            if (_nCurLine >= _nMaxLine)
            {
                _nCurLine = 0;
                _strContent = "";
            }
            _strContent = _strContent + strContent + "\n";
            _nCurLine++;
        }

        private void OnGUI()
        {
            GUILayout.Label(_strContent, _style, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
        }

        /// <summary>
        /// 初始化打印等级，打印地址
        /// </summary>
        /// <param name="logLevel">打印等级</param>
        /// <param name="logPath">打印地址</param>
        public virtual void Init(LogLevel logLevel = LogLevel.Debug, LogPath logPath = LogPath.Console, int nFontSizeGUI = 20, int nGUIMaxLine = 30)
        {
            _logLevel = logLevel;
            _logPath = logPath;
            // GUI
            _style.richText = true; // 使用富文本
            // The first overload changes the existing _style, while the second overload swaps in
            // the caller's GUIStyle object.
            _style.fontSize = nFontSizeGUI;
            _style.normal.textColor = Color.white;
            _nMaxLine = nGUIMaxLine;
        }

        public virtual void Init(GUIStyle guiStyle, LogLevel logLevel = LogLevel.Debug, LogPath logPath = LogPath.Console, int nGUIMaxLine = 30)
        {
            _logLevel = logLevel;
            _logPath = logPath;
            _style = guiStyle;
            _nMaxLine = nGUIMaxLine;
        }

        public static void Log(string message, UnityEngine.Object context = null)
        {
            DRAVOLIN.Debug.Instance.LogMsg(LogLevel.Debug, message, context);
        }

        public static void LogWarning(string message, UnityEngine.Object context = null)
        {
            DRAVOLIN.Debug.Instance.LogMsg(LogLevel.Warning, message, context);
        }

        public static void LogError(string message, UnityEngine.Object context = null)
        {
            DRAVOLIN.Debug.Instance.LogMsg(LogLevel.Error, message, context);
        }

        protected virtual void LogMsg(LogLevel checkLv, string message, UnityEngine.Object context)
        {
            // 当前等级低于检查等级时
            if (_logLevel < checkLv)
                return;
            _curMsgLevel = checkLv;
            // 检查这3种打印地址是否包含在打印地址组合中
            if ((_logPath & LogPath.Console) != 0)
            {
                LogConcole(message, context);
            }
            if ((_logPath & LogPath.GUI) != 0)
            {
                LogGUI(message);
            }
            if ((_logPath & LogPath.PerFile) != 0)
            {
                LogPerFile(message);
            }
        }

        protected virtual void LogConcole(string strMsg, UnityEngine.Object context)
        {
            switch (_curMsgLevel)
            {
                case LogLevel.None:
                    break;
                case LogLevel.Debug:
                    UnityEngine.Debug.Log(strMsg, context);
                    break;
                case LogLevel.Warning:
                    UnityEngine.Debug.LogWarning(strMsg, context);
                    break;
                case LogLevel.Error:
                    UnityEngine.Debug.LogError(strMsg, context);
                    break;
                default:
                    break;
            }
        }
        protected virtual void LogGUI(string strMsg)
        {
            AddGUIString(strMsg);
        }
        protected virtual void LogPerFile(string strMsg)
        {
            CreateFile(Application.persistentDataPath, "record.txt", strMsg);
        }

        private void CreateFile(string path, string name, string info)
        {
            StreamWriter sw;
            // The file is opened, written and closed again for every message, so each message
            // becomes one line and is flushed at once.
            FileInfo t = new FileInfo(path + "//" + name);
            if (!t.Exists)
            {
                //如果此文件不存在则创建  
                sw = t.CreateText();
            }
            else
            {
                //如果此文件存在则打开  
                sw = t.AppendText();
            }
            //以行的形式写入信息  
            sw.WriteLine(info);
            //关闭流  
            sw.Close();
            //销毁流  
            sw.Dispose();
        }

        /// <summary>
        /// This can be run from the component's context menu in the Inspector. It empties the text
        /// but leaves _nCurLine as it was.
        /// </summary>
        [ContextMenu("GUI清屏")]
        void ClearGUIInfo()
        {
            _strContent = string.Empty;
        }
    }
}
