/*
 * Bootstraps the game on a persistent object: it caps the frame rate at 25 with vsync off, keeps
 * the screen awake, survives scene loads and forwards every Unity callback to the MainGame
 * singleton. In fixed steps it also watches Escape and raises a quit confirmation.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 25;
        QualitySettings.vSyncCount = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameObject.DontDestroyOnLoad(this.gameObject);
    }
        
    void Start()
    {
        CalvotorManager.Instance.EnablePaymentBroadcast();
        MainGame.Instance.OnStart(this.gameObject, this);
    }

    // Update is called once per frame
    void Update()
    {
        MainGame.Instance.Update();
    }

    void LateUpdate()
    {
        MainGame.Instance.LateUpdate();
    }

    void FixedUpdate()
    {
        // GetKey is true on every fixed step while Escape is held, so the window is shown and
        // initialised again on each of those steps.
        if (Input.GetKey(KeyCode.Escape))
        {
            UIMessageOkCancel window = UIManager.Instance.ShowWindow("UIMessageOkCancel") as UIMessageOkCancel;
            if (window != null)
            {
                GameObject quitCamera = GameObject.Find("QuitGameCamera");
                Camera cameraCom = quitCamera.GetComponent("Camera") as Camera;
                // The quit camera renders only layer 10. The window moves onto that layer with
                // panel depth 1000, so it draws alone above other panels.
                cameraCom.cullingMask = 1 << 10;

                window.Window.layer = 10;
                UIPanel panel = window.Window.GetComponent("UIPanel") as UIPanel;
                if (null != panel)
                {
                    panel.depth = 1000;
                }

                window.Init(OnEnterQuit, OnCancelEnterQuit, "Do you want to quit the game?");
            }
        }

        MainGame.Instance.FixedUpdate();
    }

    public void OnEnterQuit(GameObject obj)
    {
        CalvotorDLL.exit_game();
        Application.Quit();
    }

    public void OnCancelEnterQuit(GameObject obj)
    {
        Debug.Log("OnCancelEnterQuit Click");
        UIManager.Instance.HideWindow("UIMessageOkCancel");
    }

    void OnGUI()
    {
        MainGame.Instance.OnGUI();
    }

    void OnApplicationQuit()
    {
        MainGame.Instance.OnApplicationQuit();
    }

    void OnApplicationPause(bool pause)
    {
        MainGame.Instance.OnApplicationPause(pause);
    }
}
