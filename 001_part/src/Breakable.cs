/*
 * Hides up to eight renderers and plays a break effect and a sound when the player triggers the
 * object and the player's ActivateBreakable call allows it; reset shows the renderers again. The
 * first activation disables the collider and sets Activated even when ActivateBreakable returns
 * false. The object then stays visible but can't be triggered again until ResetObject runs.
 */
using UnityEngine;

public class Breakable : _TriggeredObject 
{
    public Renderer mesh;
    public Renderer mesh2;
    public Renderer mesh3;
    public Renderer mesh4;
    public Renderer mesh5;
    public Renderer mesh6;
    public Renderer mesh7;
    public Renderer mesh8;

    /// <summary>
    /// An empty name here suppresses the visual effect while the break sound still plays.
    /// </summary>
    private string vfxName = "VFX_WoodenBreakable";

    public override void ActivateObject( PlayerPhysics player )
    {
        if (!Activated)
        {
            Activated = true;
            collider.enabled = false;

            if (player.ActivateBreakable())
            {
                if (mesh != null)
                {
                    mesh.enabled = false;
                }

                if (mesh2 != null)
                {
                    mesh2.enabled = false;
                }

                if (mesh3 != null)
                {
                    mesh3.enabled = false;
                }

                if (mesh4 != null)
                {
                    mesh4.enabled = false;
                }

                if (mesh5 != null)
                {
                    mesh5.enabled = false;
                }

                if (mesh6 != null)
                {
                    mesh6.enabled = false;
                }

                if (mesh7 != null)
                {
                    mesh7.enabled = false;
                }

                if (mesh8 != null)
                {
                    mesh8.enabled = false;
                }

                // The effect spawns at the player's position, not the object's, and is skipped
                // when the first renderer slot is empty even if other slots are set.
                if (vfxName != string.Empty && mesh != null)
                {
                    EffectsManager.Instance.PlayEffect(vfxName, player.transform.position);
                }

                AudioManager.Instance.PlayAudio(AudioManager.SourceType.ENVIRONMENT_OBJECT, "breakable");
            }
        }
    }

    public override void ResetObject()
    {
        // Restoring the collider lets the object be triggered again; empty renderer slots are
        // skipped, as in activation.
        collider.enabled = true;

        if (mesh != null)
        {
            mesh.enabled = true;
        }

        if (mesh2 != null)
        {
            mesh2.enabled = true;
        }

        if (mesh3 != null)
        {
            mesh3.enabled = true;
        }

        if (mesh4 != null)
        {
            mesh4.enabled = true;
        }

        if (mesh5 != null)
        {
            mesh5.enabled = true;
        }

        if (mesh6 != null)
        {
            mesh6.enabled = true;
        }

        if (mesh7 != null)
        {
            mesh7.enabled = true;
        }

        if (mesh8 != null)
        {
            mesh8.enabled = true;
        }

        Activated = false;
    }
}
