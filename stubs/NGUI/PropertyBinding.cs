// Replaces NGUI's PropertyBinding: keeps two PropertyReferences in step, copying the source's
// value to the target, the target's to the source, or whichever side changed, at the moment of
// the frame loop that update names. editMode is kept for the editor, which the stand-in has not.
using UnityEngine;

public class PropertyBinding : MonoBehaviour
{
    public enum UpdateCondition
    {
        OnStart,
        OnUpdate,
        OnLateUpdate,
        OnFixedUpdate,
    }

    public enum Direction
    {
        SourceUpdatesTarget,
        TargetUpdatesSource,
        BiDirectional,
    }

    public PropertyReference source = new PropertyReference();
    public PropertyReference target = new PropertyReference();
    public Direction direction = Direction.SourceUpdatesTarget;
    public UpdateCondition update = UpdateCondition.OnUpdate;
    public bool editMode;

    object mLastSource;
    object mLastTarget;

    void Start()
    {
        UpdateOn(UpdateCondition.OnStart);
    }

    void Update()
    {
        UpdateOn(UpdateCondition.OnUpdate);
    }

    void LateUpdate()
    {
        UpdateOn(UpdateCondition.OnLateUpdate);
    }

    void FixedUpdate()
    {
        UpdateOn(UpdateCondition.OnFixedUpdate);
    }

    void UpdateOn(UpdateCondition condition)
    {
        if (update == condition)
        {
            UpdateTarget();
        }
    }

    /// <summary>
    /// Copies in the binding's direction. Both ways, the source wins when it changed since the
    /// last copy; otherwise a changed target is copied back to the source.
    /// </summary>
    public void UpdateTarget()
    {
        if (source == null || target == null || !source.isValid || !target.isValid)
        {
            return;
        }
        switch (direction)
        {
            case Direction.SourceUpdatesTarget:
                target.Set(source.Get());
                break;
            case Direction.TargetUpdatesSource:
                source.Set(target.Get());
                break;
            case Direction.BiDirectional:
                if (!Equals(source.Get(), mLastSource))
                {
                    target.Set(source.Get());
                }
                else if (!Equals(target.Get(), mLastTarget))
                {
                    source.Set(target.Get());
                }
                mLastSource = source.Get();
                mLastTarget = target.Get();
                break;
        }
    }
}
