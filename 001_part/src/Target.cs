/*
 * Shows a lane target whose active or inactive mesh reflects whether it can be shot, and hides it
 * with a particle burst per arrow type when hit. InRange reads true only while the base Active
 * flag is also set. Hit and Miss clear both flags, so TargetManager skips the target afterwards.
 */
using UnityEngine;

public class Target : LevelObject 
{
    public enum TargetDirection
    {
        LEFT,
        MIDDLE,
        RIGHT
    }

    public Renderer meshActive;
    public Renderer meshInactive;
    public TargetDirection direction;
    public ParticleSystem targetVFX1;
    public ParticleSystem targetVFX2;
    public ParticleSystem targetVFX3;
    public ParticleSystem targetVFX4;

    private static Target _instance = null;
    public static Target Instance { get { return _instance; } }

    private bool _inRange;
    public bool InRange
    {
        get { return Active && _inRange; }
        set 
        { 
            _inRange = value;
            meshActive.enabled = value;
            meshInactive.enabled = !value;
        }
    }

    public void Hit( TargetManager.ArrowType type )
    {
        _inRange = false;
        Active = false;

        switch (type)
        {
            case TargetManager.ArrowType.Basic:
                targetVFX1.Play(); break;
            case TargetManager.ArrowType.Rue:
                targetVFX2.Play(); break;
            case TargetManager.ArrowType.Primrose:
                targetVFX3.Play(); break;
            case TargetManager.ArrowType.Katniss:
                targetVFX4.Play(); break;
        }
        // After a hit both meshes are hidden, leaving only the particle effect visible.
        meshActive.enabled = false;
        meshInactive.enabled = false;
    }

    public void Miss()
    {
        _inRange = false;
        Active = false;
        meshActive.enabled = false;
        meshInactive.enabled = false;
    }

    public override void Reset()
    {
        // Clears the in-range flag without going through the setter, so the meshes stay hidden;
        // Active is not changed here.
        meshInactive.enabled = false;
        meshActive.enabled = false;
        _inRange = false;
    }
}
