/*
 * Level object with no behaviour beyond its LevelObject base.
 */
using UnityEngine;

public class TargetStand : LevelObject 
{
    public TargetStand()
    {

    }
}
