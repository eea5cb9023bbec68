/*
 * Places a run of shooting targets across three lanes, switches each one to its in-range look as
 * the player approaches, and resolves shots by lane. InitializeTargets spawns targets and stands
 * and files each target under its lane. EnableTargets(true) starts a polling coroutine that runs
 * until EnableTargets(false) clears shootingActive and starts despawning. ShootTarget takes a lane
 * index, inspects that lane's list and consumes the current special arrow. The arrow type is
 * recomputed from saved counts on each call, in the order Katniss, Primrose, Rue, then Basic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robomodo.Util;

public class TargetManager : MonoBehaviour
{
    /// <summary>
    /// Compared against squared distance: 800 is about 28.3 units and 50 about 7.1 units from the
    /// player.
    /// </summary>
    private const float DIST_ACTIVE = 800f;
    private const float DIST_INACTIVE = 50f;

    private const float HEIGHT_OFFSET = 2.5f;
    private const float HEIGHT_OFFSET_MIDDLE = 3.5f;

    private const float TIME_START = 0.2f;
    private const float TIME_END = 0.8f;
    private const int TARGET_AMOUNT = 10;
    private const int TARGET_AMOUNT_TUTORIAL = 5;

	public enum ArrowType
	{
		Basic = 1,
		Katniss = 2,
		Primrose = 4,
		Rue = 8,
	}

    /// <summary>
    /// One list per lane, in spawn order, which is also order of increasing spline time.
    /// </summary>
    private List<Target>[] targets;
    private List<TargetStand> targetStands;

    private bool shootingActive;

    private int maxUncommonMats = 1;
    private int maxCommonMats = 3;
    private float matUncommonWeight = 0.25f;

    private static TargetManager _instance = null;
    public static TargetManager Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        targets = new List<Target>[3];
        targetStands = new List<TargetStand>();

        for (int i = 0; i < 3; i++)
        {
            targets[i] = new List<Target>();
        }
    }

    public void InitializeTargets( Spline[] splines )
    {
        ObjectManager objectManager = ObjectManager.Instance;
		int targetAmount = TARGET_AMOUNT;

        if (GameManager.SaveData.TutorialShooting)
        {
            targetAmount = TARGET_AMOUNT_TUTORIAL;
        }

		float start = TIME_START;
		// With 10 targets the step is 0.08, giving times 0.2 to 0.92; the tutorial's 5 targets
		// step by 0.16, from 0.2 to 0.84.
		float increaseAmount = TIME_END / targetAmount;

        // Initialize target arrows - throughout lanes
		for (int i = 0; i < targetAmount; i++)
        {
            // The lane index selects both the spline and the per-lane target list, and lane 1 gets
            // the higher height offset.
            int lane = RoboRandom.Range(0, 3);
            Vector3 spawnPos;

            if (lane == 1)
            {
                spawnPos = splines[lane].GetPositionOnSpline(start) + new Vector3(0, HEIGHT_OFFSET_MIDDLE, 0);
            }
            else
            {
                spawnPos = splines[lane].GetPositionOnSpline(start) + new Vector3(0, HEIGHT_OFFSET, 0);
            }

            LevelObject target = objectManager.SpawnTarget(spawnPos);

            // Target Stand
            Vector3 standPos = new Vector3(splines[1].GetPositionOnSpline(start).x, splines[1].GetPositionOnSpline(start).y, spawnPos.z + 0.5f);

            // Every stand sits at the middle spline's point for this time, half a unit further
            // along Z than its target, whichever lane the target uses.
            LevelObject targetStandObject = objectManager.SpawnTargetStand(standPos);

            // Null spawns are skipped, so the lists can hold fewer than targetAmount entries.
            if (targetStandObject != null)
            {
                targetStands.Add(targetStandObject.GetComponent<TargetStand>());
            }

            if(target != null)
            {
                targets[lane].Add(target.GetComponent<Target>());
            }


			start += increaseAmount;
		}

        // Turn off all targets in scene
        for (int i = 0; i < targets.Length; i++ )
        {
            for (int j = 0; j < targets[i].Count; j++ )
            {
                // Setting false through the property shows the inactive mesh and hides the active
                // one.
                targets[i][j].InRange = false;
            }
        }
    }

    public void EnableTargets( bool enable )
    {
        // Clearing this flag is what ends a running TargetUpdate loop.
        shootingActive = enable;

        if (enable)
        {
            StartCoroutine("TargetUpdate");
        }
        else
        {
            StartCoroutine("DelayedDisable");
        }
    }

    IEnumerator DelayedDisable()
    {
        // Disable targets one by one - spawn/despawn will wait one frame before continuing to next
        for (int i = 0; i < targets.Length; i++ )
        {
            for (int j = 0; j < targets[i].Count; j++ )
            {
                targets[i][j].Despawn();
            }

            targets[i].Clear();

            // Waits a frame after each lane, so the three lanes are cleared over three frames and
            // the stands go in the frame after the last lane.
            yield return 0;
        }

        for (int i = 0; i < targetStands.Count; i++ )
        {
            targetStands[i].Despawn();
        }

        targetStands.Clear();
    }

    IEnumerator TargetUpdate()
    {
        PlayerPhysics player = PlayerController.Instance.playerPhysics;

        // Update on frame
        while (shootingActive)
        {
            // Sampled once per pass, so lanes checked in later frames use a position up to two
            // frames old.
            Vector3 pos = player.position;

            for (int i = 0; i < targets.Length; i++)
            {
                List<Target> laneTargets = targets[i];

                for (int j = 0; j < laneTargets.Count; j++ )
                {
                    // Hit or missed targets are inactive and skipped, though they stay in the
                    // list.
                    if (laneTargets[j].Active)
                    {
                        float dist = (laneTargets[j].transform.position - pos).sqrMagnitude;

                        // Entering the band between the two squared distances switches a target on
                        // once. In the tutorial, the gesture cue depends on the lane: 0 is left, 1
                        // is up, anything else is right.
                        if (dist < DIST_ACTIVE && dist > DIST_INACTIVE && !laneTargets[j].InRange)
                        {
                            laneTargets[j].InRange = true;
                            if (GameManager.SaveData.TutorialShooting) {
                                if (i == 0) {
                                    AudioManager.Instance.PlayAudio(AudioManager.SourceType.USERINTERFACETRANSITION, "gestureanim");
                                    EffectsManager.Instance.PlayTutorialEffect("VFX_TutorialSwipeLeft", new Vector3(0.375f, 0f, 1.575f));
                                } else if (i == 1) {
                                    AudioManager.Instance.PlayAudio(AudioManager.SourceType.USERINTERFACETRANSITION, "gestureanim");
                                    EffectsManager.Instance.PlayTutorialEffect("VFX_TutorialSwipeUp", new Vector3(0f, -0.7f, 1.575f));
                                } else {
                                    AudioManager.Instance.PlayAudio(AudioManager.SourceType.USERINTERFACETRANSITION, "gestureanim");
                                    EffectsManager.Instance.PlayTutorialEffect("VFX_TutorialSwipeRight", new Vector3(-0.375f, 0f, 1.575f));
                                }
                            }
                        }
                        else if (dist < DIST_INACTIVE && laneTargets[j].InRange)
                        {
                            // A target still in range once the player is inside the inner distance
                            // counts as missed and resets the player's consecutive-target count.
                            laneTargets[j].Miss();
                            player.ConsecutiveTargets = 0;
                        }
                    }
                }

                // One frame per lane plus one per pass, so each target is checked every four
                // frames.
                yield return 0;
            }

            yield return 0;
        }

        // Reached only after the loop exits, so the tutorial flag is cleared once shooting is
        // disabled.
        if (GameManager.SaveData.TutorialShooting)
        {
            GameManager.SaveData.TutorialShooting = false;
        }
    }

    // Attempts to shoot target - if not valid, it returns -1
    public int ShootTarget(int lane)
    {
        int hit = -1;
        List<Target> laneTargets = targets[lane];
        ObjectManager om = ObjectManager.Instance;

        // Scans in spawn order; the first target that is in range or still active decides the
        // outcome.
        for (int i = 0; i < laneTargets.Count; i++)
        {
            if (laneTargets[i].InRange)
            {
                // Returns 3, 2 and 1 for the special arrow types and 0 for Basic. Special arrows
                // are spent and their new count is broadcast; Basic arrows are not spent.
                switch(getArrowType())
                {
                    case ArrowType.Katniss:
                        GameManager.SaveData.SpendArrow(ArrowType.Katniss, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        laneTargets[i].Hit(ArrowType.Katniss);
                        return 3;
                    case ArrowType.Primrose:
                        GameManager.SaveData.SpendArrow(ArrowType.Primrose, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        laneTargets[i].Hit(ArrowType.Primrose);
                        return 2;
                    case ArrowType.Rue:
                        GameManager.SaveData.SpendArrow(ArrowType.Rue, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        laneTargets[i].Hit(ArrowType.Rue);
                        return 1;
                    default:
                        laneTargets[i].Hit(ArrowType.Basic);
                        return 0;
                }
            }

            // An active target that is not yet in range, ahead of any in-range one, blocks the
            // shot: the special arrow is still spent and -1 is returned.
            if (laneTargets[i].Active)
            {
                switch(getArrowType())
                {
                    case ArrowType.Katniss:
                        GameManager.SaveData.SpendArrow(ArrowType.Katniss, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        break;
                    case ArrowType.Primrose:
                        GameManager.SaveData.SpendArrow(ArrowType.Primrose, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        break;
                    case ArrowType.Rue:
                        GameManager.SaveData.SpendArrow(ArrowType.Rue, 1);
                        MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
                        break;
                }
                return -1;
            }
        }

		// Reached when the lane has no active target; the special arrow is spent in this case too.
		if (hit == -1)
		{
			switch(getArrowType())
			{
				case ArrowType.Katniss:
					GameManager.SaveData.SpendArrow(ArrowType.Katniss, 1);
					MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
					break;
				case ArrowType.Primrose:
					GameManager.SaveData.SpendArrow(ArrowType.Primrose, 1);
					MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
					break;
				case ArrowType.Rue:
					GameManager.SaveData.SpendArrow(ArrowType.Rue, 1);
					MessageRouter.Instance.SendMessage(new PlayerPhysics.UpdateArrowMessage(new Robomodo.Util.Message.Header(), getArrowType(), GameManager.SaveData.GetArrowCount(getArrowType())));
					break;
			}
		}

        return hit;
    }

    /// <summary>
    /// Count for the type that the next shot will use, including Basic.
    /// </summary>
    public int getNumArrows(){
	    ArrowType type = getArrowType ();
		return GameManager.SaveData.GetArrowCount (type);
	}

    /// <summary>
    /// Picks the highest-priority type with a positive saved count; Basic is the fallback, and its
    /// count is not checked.
    /// </summary>
    public static ArrowType getArrowType(){
	    if (GameManager.SaveData.GetArrowCount(ArrowType.Katniss) > 0)
		    return ArrowType.Katniss;
	    if (GameManager.SaveData.GetArrowCount(ArrowType.Primrose) > 0)
		    return ArrowType.Primrose;
		if(GameManager.SaveData.GetArrowCount(ArrowType.Rue) > 0)
		    return ArrowType.Rue;
		return ArrowType.Basic;
	}
}
