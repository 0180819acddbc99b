using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainGame
{
    static MainGame m_singleton = null;

    State m_currentState = null;
    State m_nextState = null;
    Dictionary<string, Func<State>> m_factoryMap = new Dictionary<string, Func<State>>();

    public static MainGame Instance
    {
        get { 
            if(m_singleton == null)
            {
                m_singleton = new MainGame();
            }

            return m_singleton;
        }
    }

    public GameObject MainObject { get; private set; }
    public Main MainScript { get; private set; }
    
    public void OnStart( GameObject mainObj, Main main)
    {
        new LuaScriptMgr().Start();

        this.MainObject = mainObj;
        this.MainScript = main;

        CryptoTools.GenerateRC4Key();

        m_factoryMap.Add("StateStart", CreateState<StateStart>);

        this.TranslateTo("StateStart");
    }

    public static State CreateState<T>() where T:State, new ()
    {
        return new T();
    }

    public void Update()
    {
        try
        {
            this.OnUpdate();
        }
        catch(Exception e)
        {
            ExceptionProcessor(e);
        }
    }

    public void LateUpdate()
    {
        try
        {
            this.OnLateUpdate();
        }
        catch(Exception e)
        {
            this.LateExceptionProcessor(e);
        }
    }
        
    public void FixedUpdate()
    {
        try
        {
            this.OnFixedUpdate();
        }
        catch (Exception e)
        {
            this.FixedExceptionProcessor(e);
        }
    }

    public void OnGUI()
    {
        try
        {
            
        }
        catch (Exception e)
        {
            this.GUIExceptionProcessor(e);
        }
    }

    public void OnApplicationQuit()
    {
        if(m_currentState != null)
            m_currentState.OnApplicationQuit();

        ClientNet.Instance.Close();

        #if UNITY_ANDROID
        CalvotorManager.Instance.OnApplicationQuit();
        #endif
    }

    public void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            if(m_currentState != null)
                m_currentState.OnPause();
        }
        else
        {
            if(m_currentState != null)
                m_currentState.OnResume();
        }

        #if UNITY_ANDROID
        CalvotorManager.Instance.OnApplicationPause(pause);
        #endif
    }

    protected virtual void ExceptionProcessor(Exception e)
    {
        Debug.LogError("[Application Update] " + e.Message + " " + e.StackTrace);
    }

    protected virtual void LateExceptionProcessor(Exception e)
    {
        Debug.LogError("[Application LateUpdate] " + e.Message + " " + e.StackTrace);
    }

    protected virtual void FixedExceptionProcessor(Exception e)
    {
        Debug.LogError("[Application FixedUpdate] " + e.Message + " " + e.StackTrace);
    }

    protected virtual void GUIExceptionProcessor(Exception e)
    {
        Debug.LogError("[Application OnGUI] " + e.Message + " " + e.StackTrace);
    }
        
    protected void OnUpdate()
    {
        if(m_currentState != null)
            m_currentState.OnUpdate();
    }

    protected void OnLateUpdate()
    {
        if(m_currentState != null)
            m_currentState.OnLateUpdate();

        BillboardManager.OnLateUpdate();
        CalcCenter.LateUpdate();
    }

    protected void OnFixedUpdate()
    {
        if(m_currentState != null && m_currentState.IsLoaded)
        {
            if(m_currentState.IsEntered == false)
            {
                m_currentState.OnEnter();
                m_currentState.IsEntered = true;
            }

            m_currentState.OnFixedUpdate();
        }

        UIManager.Instance.OnFixedUpdate();

        ClientNet.Instance.OnFixedUpdate();

        if(m_nextState != null)
        {
            if(m_currentState != null)
            {
                m_currentState.OnExit();

                StartCoroutine(ReleaseResources());
            }

            m_currentState = m_nextState;

            m_nextState = null;

            StartCoroutine(m_currentState.StartLoading());
        }

        #if UNITY_ANDROID
        CalvotorManager.Instance.OnFixedUpdate();       
        #endif
    }

    IEnumerator ReleaseResources()
    {
        yield return new WaitForSeconds(1.0f);

        // Have to release all resource manually.
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public State CurrentState { get { return m_currentState; } }

    public State TranslateTo(string stateName)
    {
        Func<State> func = null;
        if(m_factoryMap.TryGetValue(stateName, out func))
        {
            this.TranslateTo(func());
        }
        else
        {
            this.TranslateTo(new State(stateName));
        }

        return m_nextState;
    }

    void TranslateTo(State nextState)
    {
        m_nextState = nextState;
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return MainScript.StartCoroutine(routine);
    }

    public Coroutine StartCoroutine(string methodName)
    {
        return MainScript.StartCoroutine(methodName);
    }

    public Coroutine StartCoroutine(string methodName, object value)
    {
        return MainScript.StartCoroutine(methodName, value);
    }

    public Coroutine StartCoroutine_Auto(IEnumerator routine)
    {
        return MainScript.StartCoroutine_Auto(routine);
    }

    public void StopAllCoroutines()
    {
        MainScript.StopAllCoroutines();
    }

    public void StopCoroutine(string methodName)
    {
        MainScript.StopCoroutine(methodName);
    }
}
