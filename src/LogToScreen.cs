/*
 * Shows every Unity log message in an IMGUI window on the device. HandleLog is registered in Awake
 * and appends each message to an in-memory list. OnGUI draws that list in a scrollable window with
 * Clear, Close and Collapse controls. Closing hides the window, but any later error or exception
 * reopens it.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于在手机上显示控制台的相关信息
/// </summary>
/// 
public class LogToScreen : MonoBehaviour
{
    /// <summary>
    /// Every LogType value is a key here, because DrawLogsList indexes this map directly by
    /// log.type.
    /// </summary>
    private Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color>()
    {
      { LogType.Assert, Color.white },
      { LogType.Error, Color.red },
      { LogType.Exception, Color.red },
      { LogType.Log, Color.white },
      { LogType.Warning, Color.yellow },
     };

    struct Log
    {
        public string message;
        public string stackTrace;
        public LogType type;
    }

    /// <summary>
    /// Only Clear empties this list; it keeps growing while the window is hidden.
    /// </summary>
    private List<Log> logs = new List<Log>();
    private Vector2 scrollPosition;
    private bool collapse;


    /// <summary>
    /// This static rect is reset in Awake to the full screen width and a quarter of its height.
    /// </summary>
    static private Rect windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    static private readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
    static private readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");
    static private readonly GUIContent closeLabel = new GUIContent("Close", "Hide Consolo.");

    public bool m_DrawWindow = true;

    void Awake()
    {
        Application.RegisterLogCallback(HandleLog);
        windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    }

    void OnGUI()
    {
        //parameter
        GUI.skin.label.fontSize = 30;
        // The skin sizes are set on every OnGUI call, before the window is laid out.
        GUI.skin.toggle.fontSize = GUI.skin.button.fontSize = 40;
        GUI.skin.verticalScrollbar.fixedWidth = GUI.skin.verticalScrollbarThumb.fixedWidth = GUI.skin.horizontalScrollbar.fixedHeight = GUI.skin.horizontalScrollbarThumb.fixedHeight = 50;
        GUI.skin.toggle.fixedWidth = 200;

        if (m_DrawWindow)
            windowRect = GUILayout.Window(1, windowRect, DrawConsoleWindow, "Console");
    }

    void DrawConsoleWindow(int windowID)
    {
        DrawLogsList();
        DrawToolbar();
    }

    void DrawLogsList()
    {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        for (int i = 0; i < logs.Count; i++)
        {
            Log log = logs[i];

            //potential optimization  reference http://answers.unity3d.com/questions/398756/unity-gui-optimizing-hundreds-of-buttons.html
            if (collapse && i > 0)
            {
                string previousMessage = logs[i - 1].message;
                if (log.message == previousMessage)
                    continue;
            }

            // The label color is set for each entry before it is drawn, so each line gets the
            // color of its own type.
            GUI.skin.label.normal.textColor = logTypeColors[log.type];
            if (log.type == LogType.Exception)
                GUILayout.Label(log.message + "\n" + log.stackTrace);
            else
                GUILayout.Label(log.message);
        }
        GUILayout.EndScrollView();
    }

    void DrawToolbar()
    {
        //toolbar
        GUILayout.BeginHorizontal();
        if (GUILayout.Button(clearLabel))
        {
            logs.Clear();
        }
        if (GUILayout.Button(closeLabel))
        {
            m_DrawWindow = false;
        }
        collapse = GUILayout.Toggle(collapse, collapseLabel);
        GUILayout.EndHorizontal();
    }

    void HandleLog(string message, string stackTrace, LogType type)
    {
        // A closed window stays closed for plain logs and warnings, and reopens only for Error or
        // Exception.
        if (!m_DrawWindow)
            m_DrawWindow = (type == LogType.Exception || type == LogType.Error);
        logs.Add(new Log
        {
            message = message,
            stackTrace = stackTrace,
            type = type
        });
    }
}
