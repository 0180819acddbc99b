/*
 * Sets this renderer's shared material render queue, using the panel's starting queue plus
 * DependOffset when Depend is set and the fixed value otherwise, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIEffect : MonoBehaviour 
{
    public UIPanel Depend;
    public int DependOffset;

    public bool runOnlyOnce;

    public int renderQueue = 3500;
    #region Unity lifecycle

    void Start()
    {
        Update();
    }

    // Update is called once per frame
    void Update() 
    {
        if (null != Depend)
        {
            renderQueue = Depend.startingRenderQueue + DependOffset;
        }
	    if (this.renderer != null && this.renderer.sharedMaterial != null)
        {
            // Every renderer that uses this shared material gets the same queue.
            this.renderer.sharedMaterial.renderQueue = renderQueue;
        }
        if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        }
	}

    #endregion
}
