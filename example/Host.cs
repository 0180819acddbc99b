// The Unity host's part of starting the game under the engine stand-in: it builds the scene
// objects the code finds by name, adds Main, runs the frame loop and turns standard-input lines
// into key presses ("Escape") and UI clicks ("click NAME").
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Host
{
    static readonly ConcurrentQueue<string> m_lines = new ConcurrentQueue<string>();
    static KeyCode m_pressed = KeyCode.None;

    public static Main CreateScene()
    {
        // NGUI's UI camera: orthographic, size 1, at UI Root's origin.
        GameObject uiCamera = new GameObject("UICamera");
        Camera camera = uiCamera.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 1f;
        uiCamera.AddComponent<UICamera>();
        uiCamera.transform.parent = new GameObject("UI Root").transform;
        new GameObject("QuitGameCamera").AddComponent<Camera>();
        new GameObject("Main Camera").AddComponent<Camera>();
        return new GameObject("Main").AddComponent<Main>();
    }

    // Runs once before each frame: releases the key pressed last frame and takes one input line.
    public static void BeforeFrame()
    {
        if (m_pressed != KeyCode.None)
        {
            Input.SetKey(m_pressed, false);
            m_pressed = KeyCode.None;
        }
        string line;
        if (m_lines.TryDequeue(out line))
        {
            Apply(line.Trim());
        }
    }

    public static void Apply(string line)
    {
        if (line.StartsWith("click "))
        {
            GameObject go = GameObject.Find(line.Substring(6).Trim());
            UIEventListener listener = go != null ? go.GetComponent<UIEventListener>() : null;
            if (listener != null && listener.onClick != null)
            {
                listener.onClick(go);
            }
            else
            {
                Debug.LogWarning("Nothing to click: " + line);
            }
            return;
        }
        KeyCode key;
        if (Enum.TryParse(line, true, out key))
        {
            Input.SetKey(key, true);
            m_pressed = key;
        }
    }

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 60f;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                m_lines.Enqueue(line);
            }
        });
        reader.IsBackground = true;
        reader.Start();

        CreateScene();
        Engine.Run(seconds, BeforeFrame);
        return 0;
    }
}
