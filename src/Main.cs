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
        if (Input.GetKey(KeyCode.Escape))
        {
            UIMessageOkCancel param0 = UIManager.Instance.ShowWindow("UIMessageOkCancel") as UIMessageOkCancel;
            if (param0 != null)
            {
                GameObject mainCamera0 = GameObject.Find("QuitGameCamera");
                Camera cameraCom = mainCamera0.GetComponent("Camera") as Camera;
                cameraCom.cullingMask = 1 << 10;

                param0.Window.layer = 10;
                UIPanel panel = param0.Window.GetComponent("UIPanel") as UIPanel;
                if (null != panel)
                {
                    panel.depth = 1000;
                }

                param0.Init(OnEnterQuit, OnCancelEnterQuit, "Do you want to quit the game?");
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
