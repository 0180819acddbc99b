/*
 * Places a UI prefab under "UI Root" and keeps it at the screen position of a world object. Init
 * loads and instantiates the prefab, and OnUpdate then repositions it on each call or, when
 * IsNeedFollow is false, once before dropping Follow. A failed load or a lost Follow sets IsEnable
 * to false, which BillboardManager treats as a request to destroy it.
 */
using UnityEngine;

public class Billboard
{
	public Camera Target
	{
		get;
		protected set;
	}

	public GameObject Board
	{
		get;
		protected set;
	}

	public GameObject Follow
	{
		get;
		protected set;
	}

	public bool IsEnable
	{
		get;
		protected set;
	}

	public bool IsNeedFollow
	{
		get;
		set;
	}

	public string m_prefabName
	{
		get;
		set;
	}

	public bool m_random
	{
		get;
		set;
	}

	public Billboard()
	{
		IsEnable = true;
		IsNeedFollow = true;
	}

	public void Disable()
	{
		IsEnable = false;
	}

	public void Init(GameObject followObj, Camera target, string prefabName, bool random)
	{
		m_random = random;
		m_prefabName = prefabName;
		Follow = followObj;
		Target = target;
		GameObject prefab = ResMgr.LoadUI(prefabName);
		if (null == prefab)
		{
			IsEnable = false;
			return;
		}
		Board = Object.Instantiate(prefab) as GameObject;
		Board.transform.parent = GameObject.Find("UI Root").transform;
		Board.transform.localScale = Vector3.one;
		Reposition();
	}

	private void Reposition()
	{
		if (null == Follow)
		{
			IsEnable = false;
			return;
		}
		Vector3 position = Vector3.one;
		// Integer Random.Range(-1, 1) excludes the upper bound, so the offset is -1 or 0. It is
		// applied when m_random is true.
		position = ((m_random) ? new Vector3(Follow.transform.position.x, Follow.transform.position.y + Random.Range(-1, 1), Follow.transform.position.z) : Follow.transform.position);
		// Projects the world point to the screen through the main camera, then back into world
		// space through the UI camera; z is flattened to 0.
		position = Camera.main.WorldToScreenPoint(position);
		position = UICamera.currentCamera.ScreenToWorldPoint(position);
		position.z = 0f;
		Board.transform.position = position;
	}

	public void OnUpdate()
	{
		if (IsNeedFollow)
		{
			Reposition();
		}
		else
		{
			if (null != Follow)
			{
				Reposition();
			}
			// Follow is cleared after one placement, so later calls leave the board where it is.
			Follow = null;
		}
	}

	public void Destroy()
	{
		IsEnable = false;
		if (null != Board)
		{
			Object.Destroy(Board);
			Board = null;
		}
	}
}
