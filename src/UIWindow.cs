/*
 * Wraps one UI prefab together with a Lua table that drives its behaviour. Show loads the prefab
 * on first use, runs the Lua script named after it, calls that script's OnLoad once, and caches
 * its OnShow, OnHide, OnFixedUpdate and OnDestroy functions; later calls forward to them with the
 * table as the first argument and this window as the second. Hide deactivates the window, and
 * while IsDestroyWhenHide is set, OnFixedUpdate counts hidden calls and asks UIManager to remove
 * the window. Destroy runs the Lua OnDestroy and then releases every cached Lua reference. The
 * Create helpers adapt Lua functions into UI event delegates.
 */
using UnityEngine;
using System;
using LuaInterface;

public class UIWindow
{

    public int Weight;

    public string PrefabName { get; private set; }
    public GameObject Window { get; private set; } //所有Window根节点
    LuaTable LuaObj;

    /// <summary>
    /// When true, OnFixedUpdate asks UIManager to remove this window once it has stayed hidden long
    /// enough, or once Window is null.
    /// </summary>
    public bool IsDestroyWhenHide = true;
    /// <summary>
    /// Load sets this back to true each time the prefab is instantiated, so any earlier value is
    /// overwritten.
    /// </summary>
    public bool IsHideParent = true;

    /// <summary>
    /// Counts OnFixedUpdate calls made while hidden, and Show resets it. Ten hidden calls raise it
    /// from 0 to 10. The eleventh call, and each hidden call after it, calls RemoveWindow.
    /// </summary>
    int m_destroyCount = 0;

    //缓存
    LuaFunction onShow;
    LuaFunction onHide;
    LuaFunction onFixedUpdate;
    LuaFunction onDestroy;

    public LuaTable GetLuaObj()
    {
        return LuaObj;
    }

    public void Init(string prefabName)
    {
        PrefabName = prefabName;
    }


    /// <summary>
    /// If ResMgr returns nothing, Load returns and leaves Window null. Show then checks for that
    /// null.
    /// </summary>
    void Load()
    {
        IsHideParent = true;

        GameObject tResource = ResMgr.LoadUI(PrefabName);
        if (null == tResource)
        {
            return;
        }
        Window = GameObject.Instantiate(tResource) as GameObject; //加载出来默认激活
        if (null != Window)
        {
            Window.transform.parent = GameObject.Find("UI Root").transform;
            Window.transform.position = Vector3.zero;
            Window.transform.localScale = Vector3.one;

            // OnLoad runs while the new instance is still active. Deactivating it afterwards lets
            // Show's activeSelf check pass, so the first Show activates it and calls OnShow.
            OnLoad();
            Window.SetActive(false);
        }
    }

    protected virtual void OnLoad()
    {
        // Runs the chunk at "UI/" plus the prefab name. Its first return value is taken as the
        // window's Lua table.
        object[] objs = LuaScriptMgr.Instance.DoString(ResMgr.LoadLua("UI/" + PrefabName));
        if (objs == null)
        {
            Debug.LogError(PrefabName + " load lua failed!");
            return;
        }
        LuaObj = objs[0] as LuaTable;

        // OnLoad is released straight after its single call. The four handlers below are held
        // until Destroy releases them.
        LuaFunction func = LuaObj.rawgetFunction("OnLoad") as LuaFunction;
        if (func != null)
        {
            func.Call(LuaObj, this);
            func.Release();
        }
        else
        {
            Debug.LogWarning("Call OnLoad failed!");
        }

        onShow = LuaObj.rawgetFunction("OnShow") as LuaFunction;
        onHide = LuaObj.rawgetFunction("OnHide") as LuaFunction;
        onFixedUpdate = LuaObj.rawgetFunction("OnFixedUpdate") as LuaFunction;
        onDestroy = LuaObj.rawgetFunction("OnDestroy") as LuaFunction;
    }

    public void Show()
    {
        if (null == Window)
        {
            Load();
        }

        if (null == Window)
        {
            Debug.LogError(PrefabName + " prefab loaded failed!");
            return;
        }
        // Showing a visible window only warns. OnShow does not run again, and the hidden counter
        // is not reset.
        if (Window.activeSelf)
        {
            Debug.LogWarning(PrefabName + " already shown!");
            return;
        }
        Window.SetActive(true);
        OnShow();
        // Restarts the hidden countdown, so a window shown and hidden again gets a full ten calls.
        m_destroyCount = 0;
    }

    protected virtual void OnShow()
    {
        if (onShow != null)
        {
            onShow.Call(LuaObj, this);
        }
    }

    public void Hide()
    {
        if (null == Window)
        {
            return;
        }
        // Mirrors Show, so OnHide runs once per visible-to-hidden change.
        if (!Window.activeSelf)
        {
            Debug.LogWarning(PrefabName + " already hidden!");
            return;
        }

        Window.SetActive(false);
        OnHide();
    }

    protected virtual void OnHide()
    {
        if (onHide != null)
        {
            onHide.Call(LuaObj, this);
        }
    }



    public virtual void OnFixedUpdate()
    {
        if (onFixedUpdate != null)
        {
            onFixedUpdate.Call(LuaObj, this);
        }

        if (IsDestroyWhenHide)
        {
            // Window is null after Destroy or after a failed load. Either way the manager is asked
            // to drop this entry on every call.
            if (null == Window)
            {
                Debug.LogWarning(PrefabName + " Window object Destroyed");
                UIManager.Instance.RemoveWindow(PrefabName);
            }
            else if (!Window.activeSelf)
            {
                if (m_destroyCount < 10)
                {
                    m_destroyCount++;
                }
                else
                {
                    UIManager.Instance.RemoveWindow(PrefabName);
                }
            }
        }
    }

    public void Destroy()
    {
        if (null == Window)
        {
            Debug.LogWarning(PrefabName + " Redestroyed!!!");
            return;
        }
        // The Lua OnDestroy runs before anything is released, so it still receives a live table
        // and can reach the window.
        OnDestroy();
        GameObject.Destroy(Window);
        Window = null;

        if (LuaObj != null)
        {
            LuaObj.Release();
            LuaObj = null;
        }

        if (onShow != null)
        {
            onShow.Release();
            onShow = null;
        }

        if (onHide != null)
        {
            onHide.Release();
            onHide = null;
        }

        if (onFixedUpdate != null)
        {
            onFixedUpdate.Release();
            onFixedUpdate = null;
        }

        if (onDestroy != null)
        {
            onDestroy.Release();
            onDestroy = null;
        }

        // After this, PrefabName no longer names the prefab, so a later Show would load using an
        // empty name.
        PrefabName = string.Empty;
    }

    protected virtual void OnDestroy()
    {
        if (onDestroy != null)
        {
            onDestroy.Call(LuaObj, this);
        }
    }

    #region 工具方法
    /// <summary>
    /// Each helper captures luaFunc and casts it only when the event fires. A non-function argument
    /// gives a delegate that does nothing. LuaObj is read at fire time, so an event fired after
    /// Destroy passes null as the table.
    /// </summary>
    public UIEventListener.VoidDelegate CreateVoidDelegate(object luaFunc)
    {
        return delegate (GameObject obj)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj);
            }
        };
    }

    public UIEventListener.BoolDelegate CreateBoolDelegate(object luaFunc)
    {
        return delegate (GameObject obj, bool state)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj, state);
            }
        };
    }

    public UIEventListener.FloatDelegate CreateFloatDelegate(object luaFunc)
    {
        return delegate (GameObject obj, float delta)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj, delta);
            }
        };
    }

    public UIEventListener.VectorDelegate CreateVectorDelegate(object luaFunc)
    {
        return delegate (GameObject obj, Vector2 delta)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj, delta);
            }
        };
    }

    public UIEventListener.ObjectDelegate CreateObjectDelegate(object luaFunc)
    {
        return delegate (GameObject obj, GameObject gameObject)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj, gameObject);
            }
        };
    }

    public UIEventListener.KeyCodeDelegate CreateKeyCodeDelegate(object luaFunc)
    {
        return delegate (GameObject obj, KeyCode key)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj, obj, key);
            }
        };
    }

    public EventDelegate.Callback CreateVoidCallBackDelegate(object luaFunc)
    {
        return delegate ()
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                f.Call(LuaObj);
            }
        };
    }
    public Comparison<Transform> CreateTableComparison(object luaFunc)
    {
        return delegate (Transform x, Transform y)
        {
            LuaFunction f = luaFunc as LuaFunction;
            if (f != null)
            {
                // The comparer returns the first Lua result parsed as an int; no result, a nil or
                // non-numeric result or a non-function yields 0, treating the pair as equal.
                object[] objects = f.Call(LuaObj, x, y);
                if (null == objects || objects.Length < 1 || null == objects[0])
                {
                    return 0;
                }
                int ret = 0;
                if (int.TryParse(objects[0].ToString(), out ret))
                {
                    return ret;
                }
                return 0;
            }
            return 0;
        };
    }
    #endregion

    /// <summary>
    /// Each child is deactivated at once because GameObject.Destroy only takes effect at the end of
    /// the frame. DetachChildren then empties the hierarchy immediately. The return value counts
    /// the non-null children that were destroyed.
    /// </summary>
    public static int DestroyChildren(Transform trans)
    {
        int nCount = 0;
        foreach (Transform transChild in trans)
        {
            if (null == transChild)
            {
                continue;
            }
            transChild.gameObject.SetActive(false);
            GameObject.Destroy(transChild.gameObject);
            ++nCount;
        }
        trans.DetachChildren();
        return nCount;
    }
    public bool IsVisiable()
    {
        // Unity's object-to-bool conversion treats both null and an already destroyed GameObject
        // as false, so either case reports not visible.
        return Window ? Window.activeSelf : false;
    }
}
