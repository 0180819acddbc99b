/*
 * Drives the main scene's ring of five seats, found as Tag0 to Tag4 under MainSceneRot. Start must
 * run first, because it fills the seat list, caches the rotation tween and hooks its finish event.
 * Add then places models in seat order. Drag and click input call Spin, which advances the tween
 * in 72-degree steps, renumbers every seat through SeatTagController and calls an optional Lua
 * callback. A flag blocks further drag spins until the tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainSceneController
{
    static MainSceneController m_singleton = null;
    private List<GameObject> listSeats = new List<GameObject>();
    private List<GameObject> listModel = new List<GameObject>();

    private Transform mTrans;
    TweenRotation mTweener;
    UIPlayTween mUIPlayTween;
    /// <summary>
    /// Cleared by Spin and set again by OnFinished. Only a drag checks it.
    /// </summary>
    bool mIsRotating;

    LuaInterface.LuaTable m_luaObj = null;
    LuaInterface.LuaFunction m_onSpin = null;

    private MainSceneController()
    {
    }

    public static MainSceneController Instance
    {
        get
        {
            if (m_singleton == null)
                m_singleton = new MainSceneController();
            return m_singleton;
        }
    }
	
	public void Add(GameObject model, bool bornEffect)
	{
		if(bornEffect)
		{
			GameObject obj = GameObject.Find("MainSceneRot");
			if(obj!=null)
			{
				Transform pVFX = obj.transform.FindChild("ChuSheng");
				if(pVFX!=null)
				{
					NGUITools.SetActive(pVFX.gameObject, true);
				}
			}
		}
		
		this.listModel.Add(model);
		// The nth model goes into the nth seat, so adding more models than Start found seats
		// throws.
		int iIndex = this.listModel.Count - 1;
		// Setting the parent keeps the world rotation, so the local rotation is saved and restored
		// to keep the model's own orientation under the seat.
		Quaternion originRotation = this.listModel[iIndex].transform.localRotation;
		this.listModel[iIndex].transform.parent =this.listSeats[iIndex].transform;
		this.listModel[iIndex].transform.localPosition = Vector3.zero;
		this.listModel[iIndex].transform.localRotation = originRotation;

		BoxCollider collider = this.listSeats[iIndex].GetComponent<BoxCollider>();
		if(collider != null)
		{
			// The enabled collider lets the SeatTag raycast in OnClick hit this seat.
			collider.enabled = true;
		}

		SeatTagController stc = this.listSeats[iIndex].GetComponent<SeatTagController>();
		if(stc != null)
		{
			stc.GetChildModelAnimator();
		}
	}

    public void ClearModel()
    {
        for (var i = 0; i < this.listModel.Count; i++)
            GameObject.Destroy(this.listModel[i]);

        listModel.Clear();
    }

    public void Clear()
    {
        // Unlike ClearModel, this also forgets the seats, so Start must run again before Add.
        listSeats.Clear();

        for (var i = 0; i < this.listModel.Count; i++)
            GameObject.Destroy(this.listModel[i]);

        listModel.Clear();
    }

    public void SetActive(int index, bool state)
    {
        NGUITools.SetActive(this.listSeats[index], state);
    }

    public void Start()
    {
        GameObject obj = GameObject.Find("MainSceneRot");
        if (obj != null)
        {
            mTweener = obj.gameObject.GetComponent<TweenRotation>();
            mUIPlayTween = obj.gameObject.GetComponent<UIPlayTween>();
            if (mUIPlayTween != null)
            {
                EventDelegate.Add(mUIPlayTween.onFinished, OnFinished);
            }
            mIsRotating = true;

            for (int i = 0; i < 5; i++)
            {
                Transform Tag = obj.transform.FindChild("Tag" + i);
                if (Tag != null)
                {
                    this.listSeats.Add(Tag.gameObject);
                }
                else
                {
                    Debug.LogError("Failed to find Tag" + i);
                }
            }
        }
        else
        {
            Debug.LogError("Failed to find MainSceneRot");
        }
    }

    public void OnDrag(Vector2 delta)
    {
        // Stops this drag from also counting as a click.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

        if (mIsRotating)
        {
            // A leftward drag beyond 6 units calls Spin(2), direction +1, and a rightward one
            // calls Spin(1), direction -1.
            if (delta.x < -6.0f)
            {
                Spin(2);
            }
            else if (delta.x > 6.0f)
            {
                Spin(1);
            }
        }
    }

    public void OnClick()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        LayerMask layermask = 1 << LayerMask.NameToLayer("SeatTag");
        if (Physics.Raycast(ray, out hit, 100, layermask))
        {
            SeatTagController stc = hit.transform.GetComponent<SeatTagController>();
            if (stc != null)
            {
                // The front seat (index 0) plays its click animation. Tapping seat 1 or 2 spins
                // one step, which makes that seat index 0.
                if (stc.SeatIndex == 0)
                {
                    stc.OnBoxClick();
                }
                else if (stc.SeatIndex == 1 || stc.SeatIndex == 2)
                {
                    Spin(stc.SeatIndex);
                }
            }
        }
    }

    void Spin(int seatIndex)
    {
        if (mTweener != null && mUIPlayTween != null)
        {
            // Starting from the previous target chains spins without snapping back.
            mTweener.from.y = mTweener.to.y;

            int dir = seatIndex % 2 == 0 ? 1 : -1;
            // Odd indices turn negative and even ones positive, with steps equal to half the index
            // rounded up. Spin(1) gives dir -1, times 1, to.y -72 over 0.3 s. Spin(4) gives dir
            // +1, times 2, +144 over 0.6 s.
            int times = seatIndex / 2 + seatIndex % 2;
            mTweener.to.y += 72 * dir * times;
            mTweener.duration = 0.3f * times;
            mUIPlayTween.Play(true);
            mIsRotating = false;

            OnSpin();

            for (int i = 0; i < listSeats.Count; i++)
            {
                SeatTagController stc = listSeats[i].GetComponent<SeatTagController>();
                if (stc != null)
                {
                    // Every seat is renumbered with the same direction and step count, so indices
                    // keep matching positions after the turn.
                    stc.ChangeSeatIndex(dir, times);
                }
                else
                {
                    Debug.LogError("Failed to GetComponent SeatTagController");
                }
            }
        }
    }

    public void SetLuaObj(LuaInterface.LuaTable obj)
    {
        m_luaObj = obj;
    }

    public void SetOnSpin(LuaInterface.LuaFunction func)
    {
        m_onSpin = func;
    }

    void OnSpin()
    {
        if (m_onSpin != null)
        {
            m_onSpin.Call(m_luaObj);
        }
    }

    public void ReleaseLua()
    {
        if (m_onSpin != null)
        {
            // The references are released and nulled, after which OnSpin does nothing.
            m_onSpin.Release();
            m_onSpin = null;
        }

        if (m_luaObj != null)
        {
            m_luaObj.Release();
            m_luaObj = null;
        }
    }

    public void OnFinished()
    {
        mIsRotating = true;
    }
}
