/*
 * Plays an animation clip when triggered, after an optional delay, and rewinds it to its first
 * frame on reset. AnimObject disables its collider on first activation and runs EventDelay.
 * EventDelay waits the event's delay plus a per-instance increment, copies the instance speed into
 * the event and fires it. The event then plays the clip and resets its linked hazard objects.
 * ResetObject stops a pending delay, so a reset before the wait ends cancels the play.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public abstract class AnimObjectEvent
{
    public abstract void ActivateEvent(Vector3 pos);

    public virtual void InitializeEvent()
    {
    }

    public virtual void ResetEvent()
    {
    }
}

[System.Serializable]
public class AnimObjectAnim : AnimObjectEvent
{
    public float animDelay;
    public float animSpeed = 1f;
    public string animName;
    public Animation animBase;
    public _TriggeredObject hazardObj;
    public _TriggeredObject hazardObj2;
    public _TriggeredObject hazardObj3;

    public override void ActivateEvent(Vector3 pos)
    {
        animBase[animName].speed = animSpeed;
        animBase.Play(animName);

        hazardObj.ResetObject();

        if (hazardObj2 != null)
        {
            hazardObj2.ResetObject();
        }

        if (hazardObj3 != null)
        {
            hazardObj3.ResetObject();
        }
    }

    public override void ResetEvent()
    {
        animBase.gameObject.SampleAnimation(animBase[animName].clip, 0);
    }
}

public class AnimObject : _TriggeredObject
{
    public AnimObjectAnim objectAnim;

    private float animDelayIncrement = 0f;
    private float animSpeedMax = 1f;
    private float animSpeedMin = 0.5f;
    private float animSpeed = 1f;

    public void SetAnimDelayIncrement(float amount)
    {
        animDelayIncrement = amount;
    }

    public void SetAnimSpeedFactor(float speedFactor)
    {
        // Maps factor 0 to 0.5 and 1 to 1, so 0.5 gives 0.75; values outside 0 to 1 are not
        // clamped.
        animSpeed = animSpeedMin + ((animSpeedMax - animSpeedMin) * speedFactor);
    }

    public override void ActivateObject( PlayerPhysics player )
    {
        if (!Activated)
        {
            Activated = true;

            collider.enabled = false;

            StartCoroutine("EventDelay", objectAnim);
        }
    }

    public override void ResetObject()
    {
        // Cancels an EventDelay that is still waiting, so the animation will not start after the
        // reset.
        StopAllCoroutines();
        objectAnim.ResetEvent();

        collider.enabled = true;
        Activated = false;
    }

    private void Awake()
    {
        objectAnim.ResetEvent();
    }

    IEnumerator EventDelay(AnimObjectAnim r)
    {
        if (r.animDelay + animDelayIncrement > 0f)
        {
            yield return new WaitForSeconds(r.animDelay + (animDelayIncrement));
        }

        r.animSpeed = animSpeed;
        r.ActivateEvent( transform.position );
    }
}
