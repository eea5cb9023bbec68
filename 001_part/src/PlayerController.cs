/*
 * Exposes the scene's PlayerPhysics through Instance, which the last PlayerController to wake
 * sets.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerPhysics playerPhysics;

    private static PlayerController _instance = null;
    public static PlayerController Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }
}
