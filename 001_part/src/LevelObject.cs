using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of everything ObjectManager spawns. Despawn hides the object and hands it back to the pool
/// it was spawned from.
/// </summary>
public class LevelObject : MonoBehaviour
{
    internal List<LevelObject> pool;

    public bool Active { get; set; }

    /// <summary>
    /// Called on every spawn; puts the hazards that the object holds back in their untriggered
    /// state.
    /// </summary>
    public virtual void Reset()
    {
        foreach (_TriggeredObject hazard in GetComponentsInChildren<_TriggeredObject>())
        {
            hazard.ResetObject();
        }
    }

    public void Despawn()
    {
        Active = false;
        gameObject.SetActive(false);
        pool.Add(this);
    }
}
