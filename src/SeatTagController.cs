/*
 * Keeps a seat facing negative Z, drives its child model's Animator through the integer parameter
 * Action and tracks the ring position the seat holds. Each fixed step resets Action to 0, and when
 * a random 5 to 15 second timer runs out it sets Action to 1. Clicks cycle Action through 11, 12
 * and 13.
 */
using UnityEngine;

public class SeatTagController : MonoBehaviour
{
    private Transform mTrans;
    public int SeatIndex;
    private Animator mChildModelAnimator;
    private int action;
    Vector3 forward = new Vector3(0, 0, -1);

    private float m_timer = 0;
	// Use this for initialization
	void Start () 
    {
        mTrans = this.transform;
        action = 11;
        m_timer = GetRandomIdleTime();
	}

    public void GetChildModelAnimator()
    {
        mChildModelAnimator = this.GetComponentInChildren<Animator>();
    }
    
	void FixedUpdate () 
    {
        mTrans.rotation = Quaternion.LookRotation(forward);

        if (null != mChildModelAnimator)
        {
            mChildModelAnimator.SetInteger("Action", 0);
        }

        m_timer -= Time.deltaTime;
            if (m_timer <= 0.0f)
            {
                m_timer = GetRandomIdleTime();

                // If the animator is still missing, it is looked up again here.
                if(mChildModelAnimator == null)
                    GetChildModelAnimator();

                if (mChildModelAnimator != null)
                {
                    mChildModelAnimator.SetInteger("Action", 1);
                }
            }
	}

    float GetRandomIdleTime()
    {
        // Values below 5 are raised to 5, so about one roll in three gives exactly 5. For example,
        // 0.2 gives 5 and 0.8 gives 12.
        float v = Random.value * 15; 
        if (v < 5)
            v = 5; 
        return v; 
    }

    public void OnBoxClick()
    {
        mChildModelAnimator.SetInteger("Action", action);
        action++;
        if (action == 14)
        {
            action = 11;
        }
    }

    public void ChangeSeatIndex(int dir, int times)
    {
        bool clockWise = dir==1?true:false;

        // Clockwise moves 0 to 1 to 3 to 4 to 2 to 0, and counter-clockwise goes the reverse way.
        // For example, seat 3 with dir 1 and times 2 ends at 2.
        switch (this.SeatIndex)
        {
        case 0:
            {
                this.SeatIndex = clockWise?1:2;
            }
            break;
        case 1:
            {
                this.SeatIndex = clockWise?3:0;
            }
            break;
        case 2:
            {
                this.SeatIndex = clockWise?0:4;
            }
            break;
        case 3:
            {
                this.SeatIndex = clockWise?4:1;
            }
            break;
        case 4:
            {
                this.SeatIndex = clockWise?2:3;
            }
            break;
        }

        if (times > 1)
        {
            ChangeSeatIndex(dir,--times);
        }
    }
}
