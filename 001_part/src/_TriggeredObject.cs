using UnityEngine;

/// <summary>
/// Base of the hazards the player runs into: the trigger calls ActivateObject, and ResetObject
/// readies the hazard to fire again.
/// </summary>
public abstract class _TriggeredObject : MonoBehaviour
{
    public bool Activated { get; protected set; }

    public abstract void ActivateObject( PlayerPhysics player );

    public abstract void ResetObject();
}
