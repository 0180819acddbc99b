/*
 * Bridges a battle unit's GameObject and Lua. Lua stores callbacks through the Set… methods and a
 * Lua table through SetLuaObj, and each private On… method passes its event to the stored function
 * with that table as first argument. It also drives NavMeshAgent movement: MoveTo records a start
 * point and target and switches from obstacle to agent, FixedUpdate steers toward the target and
 * fires the arrival callback, and StopMove switches back. Awake collects the skinned-mesh
 * materials of the whole hierarchy once.
 */
using LuaInterface;
using UnityEngine;

public class BattleEventCallback : MonoBehaviour
{
	/// <summary>
	/// Position when the current move began; arrival is measured from here, not from the current
	/// distance to the target.
	/// </summary>
	private Vector3 m_startPos;

	public Vector3 MoveTargetPos;

	public Transform MoveTargetTrans;

	/// <summary>
	/// Stopping margin, already scaled by 0.7 in MoveTo.
	/// </summary>
	private float m_targetTransMinDis;

	public bool IsMoving;

	private NavMeshAgent m_agent;

	private NavMeshObstacle m_obstacle;

	/// <summary>
	/// Filled once in Awake with each distinct material found on SkinnedMeshRenderers in this
	/// object and its descendants.
	/// </summary>
	public Material[] MaterialList
	{
		get;
		private set;
	}

	private LuaFunction m_onArrival;

	/// <summary>
	/// Lua table passed as the first argument to every callback; released by ReleaseLua.
	/// </summary>
	public LuaTable m_luaObj;

	private LuaFunction m_onEffect;

	private LuaFunction m_onLaunch;

	private LuaFunction m_onAttack;

	private LuaFunction m_onAttackFinished;

	private LuaFunction m_onSkillBegin;

	private LuaFunction m_onSkillEnd;

	private LuaFunction m_onSkillFinished;

	private LuaFunction m_onAOELaunch;

	private LuaFunction m_onRush;

	private LuaFunction m_onShake;

	private LuaFunction m_onLink;

	private LuaFunction m_onRadialBlur;

	private LuaFunction m_offRadialBlur;

	public float Distance(Transform otherTrans)
	{
		return Vector3.Distance(base.transform.position, otherTrans.position);
	}

	public void MoveTo(Vector3 targetPos, float distance)
	{
		// Only 70% of the requested distance is kept as the margin. Example: a distance of 5
		// becomes 3.5, so a unit starting 10 units from its target counts as arrived after moving
		// 6.5.
		distance *= 0.7f;
		m_targetTransMinDis = distance;
		m_startPos = base.transform.position;
		IsMoving = true;
		MoveTargetPos = targetPos;
		MoveTargetTrans = null;
		if (null != m_obstacle)
		{
			m_obstacle.enabled = false;
		}
		// The agent is turned on here at once, whereas the Transform overload waits 0.1 s through
		// EnableAgent.
		if (null == m_obstacle || !m_obstacle.enabled)
		{
			m_agent.enabled = true;
		}
	}

	public void MoveTo(Transform trans, float distance)
	{
		distance *= 0.7f;
		m_targetTransMinDis = distance;
		m_startPos = base.transform.position;
		IsMoving = true;
		// A set MoveTargetTrans takes precedence in FixedUpdate, so MoveTargetPos is only read if
		// that transform becomes null.
		MoveTargetPos = Vector3.zero;
		MoveTargetTrans = trans;
		if (null != m_obstacle)
		{
			m_obstacle.enabled = false;
		}
		// EnableAgent runs 0.1 s later and turns the agent on only if the obstacle is still off,
		// so a StopMove in between leaves the agent off.
		Invoke("EnableAgent", 0.1f);
	}

	private void EnableAgent()
	{
		if (null == m_obstacle || !m_obstacle.enabled)
		{
			m_agent.enabled = true;
		}
	}

	public void StopMove()
	{
		IsMoving = false;
		MoveTargetPos = Vector3.zero;
		MoveTargetTrans = null;
		if (null != m_agent)
		{
			// Stop is only called on an enabled agent, before the agent is turned off.
			if (m_agent.enabled)
			{
				m_agent.Stop();
			}
			m_agent.enabled = false;
		}
		if (null != m_obstacle)
		{
			m_obstacle.enabled = true;
		}
		// The obstacle comes back on while the unit stands still and is turned off again 2 s later
		// by DisableObstacle().
		Invoke("DisableObstacle", 2f);
	}

	private void DisableObstacle()
	{
		if (null != m_obstacle && m_obstacle.enabled)
		{
			m_obstacle.enabled = false;
		}
	}

	public void SetOnArrival(LuaFunction func)
	{
		m_onArrival = func;
	}

	private void FixedUpdate()
	{
		if (!IsMoving)
		{
			return;
		}
		// The target is re-read every physics step, so a moving MoveTargetTrans is followed; if
		// that transform becomes null, the zero MoveTargetPos set by its overload is used.
		Vector3 targetPos = ((!(null != MoveTargetTrans)) ? MoveTargetPos : MoveTargetTrans.position);
		// Arrival test: straight-line distance covered from m_startPos plus the margin must reach
		// the start-to-target distance.
		if (Vector3.Distance(base.transform.position, m_startPos) + m_targetTransMinDis >= Vector3.Distance(targetPos, m_startPos))
		{
			// IsMoving is cleared before the callback, so the arrival callback fires once per
			// MoveTo.
			IsMoving = false;
			if (m_onArrival != null)
			{
				m_onArrival.Call(m_luaObj, base.gameObject);
			}
		}
		else if (null != m_agent && m_agent.enabled && base.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("run"))
		{
			// The destination is only refreshed while layer 0 of this object's Animator is in a
			// state named "run", so an Animator is needed here while the agent is enabled during a
			// move.
			m_agent.SetDestination(targetPos);
		}
	}

	private void Awake()
	{
		System.Collections.Generic.List<Material> list = new System.Collections.Generic.List<Material>();
		GetMaterial(base.transform, list);
		MaterialList = list.ToArray();
	}

	private void Start()
	{
		m_agent = GetComponent<NavMeshAgent>();
		m_obstacle = GetComponent<NavMeshObstacle>();
	}

	private static void GetMaterial(Transform parent, System.Collections.Generic.List<Material> materialList)
	{
		SkinnedMeshRenderer skinnedRenderer = parent.GetComponent<SkinnedMeshRenderer>();
		// Reading .material gives the renderer its own material instance; Contains compares
		// references, so a material already listed is not added twice.
		if (null != skinnedRenderer && !materialList.Contains(skinnedRenderer.material))
		{
			materialList.Add(skinnedRenderer.material);
		}
		// Depth-first over every descendant.
		foreach (Transform child in parent)
		{
			GetMaterial(child, materialList);
		}
	}

	public void SetLuaObj(LuaTable obj)
	{
		m_luaObj = obj;
	}

	public void ReleaseLua()
	{
		// Each reference is released and set to null, so a second call to ReleaseLua releases
		// nothing.
		if (m_onArrival != null)
		{
			m_onArrival.Release();
			m_onArrival = null;
		}
		if (m_onEffect != null)
		{
			m_onEffect.Release();
			m_onEffect = null;
		}
		if (m_onLaunch != null)
		{
			m_onLaunch.Release();
			m_onLaunch = null;
		}
		if (m_onAttack != null)
		{
			m_onAttack.Release();
			m_onAttack = null;
		}
		if (m_onAttackFinished != null)
		{
			m_onAttackFinished.Release();
			m_onAttackFinished = null;
		}
		if (m_onSkillBegin != null)
		{
			m_onSkillBegin.Release();
			m_onSkillBegin = null;
		}
		if (m_onSkillEnd != null)
		{
			m_onSkillEnd.Release();
			m_onSkillEnd = null;
		}
		if (m_onSkillFinished != null)
		{
			m_onSkillFinished.Release();
			m_onSkillFinished = null;
		}
		if (m_onAOELaunch != null)
		{
			m_onAOELaunch.Release();
			m_onAOELaunch = null;
		}
		if (m_onRush != null)
		{
			m_onRush.Release();
			m_onRush = null;
		}
		if (m_onShake != null)
		{
			m_onShake.Release();
			m_onShake = null;
		}
		if (m_onLink != null)
		{
			m_onLink.Release();
			m_onLink = null;
		}
		if (m_offRadialBlur != null)
		{
			m_offRadialBlur.Release();
			m_offRadialBlur = null;
		}
		if (m_onRadialBlur != null)
		{
			m_onRadialBlur.Release();
			m_onRadialBlur = null;
		}
		if (m_luaObj != null)
		{
			m_luaObj.Release();
			m_luaObj = null;
		}
	}

	public void SetOnEffect(LuaFunction func)
	{
		m_onEffect = func;
	}

	private void OnEffect(int effectID)
	{
		if (m_onEffect != null)
		{
			m_onEffect.Call(m_luaObj, base.gameObject, effectID);
		}
	}

	private void OnDirectEffect(GameObject effectPrefab)
	{
		// The effect becomes a sibling of this unit: it sits at the parent's origin, not at the
		// unit's position, with the unit's world rotation and a scale of one.
		GameObject effect = Object.Instantiate(effectPrefab) as GameObject;
		effect.transform.parent = base.transform.parent;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.rotation = base.transform.rotation;
		effect.transform.localScale = Vector3.one;
	}

	public void SetOnLaunch(LuaFunction func)
	{
		m_onLaunch = func;
	}

	private void OnLaunch(int bulletID)
	{
		if (m_onLaunch != null)
		{
			m_onLaunch.Call(m_luaObj, base.gameObject, bulletID);
		}
	}

	public void SetOnAttack(LuaFunction func)
	{
		m_onAttack = func;
	}

	private void OnAttack(int skillID)
	{
		// Unlike OnEffect and OnLaunch, the attack and skill callbacks are not passed the
		// GameObject.
		if (m_onAttack != null)
		{
			m_onAttack.Call(m_luaObj, skillID);
		}
	}

	public void SetOnAttackFinished(LuaFunction func)
	{
		m_onAttackFinished = func;
	}

	private void OnAttackFinished()
	{
		if (m_onAttackFinished != null)
		{
			m_onAttackFinished.Call(m_luaObj);
		}
	}

	public void SetOnSkillBegin(LuaFunction func)
	{
		m_onSkillBegin = func;
	}

	private void OnSkillBegin(float time)
	{
		m_onSkillBegin.Call(m_luaObj, time);
	}

	public void SetOnSkillEnd(LuaFunction func)
	{
		m_onSkillEnd = func;
	}

	private void OnSkillEnd()
	{
		m_onSkillEnd.Call(m_luaObj);
	}

	public void SetOnSkillFinished(LuaFunction func)
	{
		m_onSkillFinished = func;
	}

	private void OnSkillFinished()
	{
		m_onSkillFinished.Call(m_luaObj);
	}

	public void SetOnAOELaunch(LuaFunction func)
	{
		m_onAOELaunch = func;
	}

	private void OnAOELaunch(int aoeID)
	{
		m_onAOELaunch.Call(m_luaObj, aoeID);
	}

	public void SetOnRush(LuaFunction func)
	{
		m_onRush = func;
	}

	private void OnRush(int rushID)
	{
		m_onRush.Call(m_luaObj, rushID);
	}

	public void SetOnShake(LuaFunction func)
	{
		m_onShake = func;
	}

	private void OnShake(int shakeID)
	{
		if (m_onShake != null)
		{
			m_onShake.Call(m_luaObj, shakeID);
		}
	}

	public void SetOnLink(LuaFunction func)
	{
		m_onLink = func;
	}

	private void OnLink(int linkID)
	{
		m_onLink.Call(m_luaObj, linkID);
	}

	public void SetonRadialBlur(LuaFunction func)
	{
		m_onRadialBlur = func;
	}

	private void OnRadialBlur()
	{
		if (m_onRadialBlur != null)
		{
			m_onRadialBlur.Call(m_luaObj);
		}
	}

	public void SetOffRadialBlur(LuaFunction func)
	{
		m_offRadialBlur = func;
	}

	private void OffRadialBlur()
	{
		if (m_offRadialBlur != null)
		{
			m_offRadialBlur.Call(m_luaObj);
		}
	}
}
