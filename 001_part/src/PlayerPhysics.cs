using UnityEngine;
using Robomodo.Util;

/// <summary>
/// The running player: moves forward while running, and gives its jump's path from its jump height
/// and gravity.
/// </summary>
public class PlayerPhysics : MonoBehaviour
{
    /// <summary>
    /// Tells the HUD which arrow is up and how many of it are left.
    /// </summary>
    public class UpdateArrowMessage : Message
    {
        public readonly TargetManager.ArrowType arrowType;
        public readonly int count;

        public UpdateArrowMessage(Header header, TargetManager.ArrowType arrowType, int count)
            : base(header)
        {
            this.arrowType = arrowType;
            this.count = count;
        }
    }

    public float runSpeed = 15f;
    public float jumpHeight = 2f;
    public float gravity = 40f;
    public bool running = true;
    /// <summary>
    /// True while the player's break move is on.
    /// </summary>
    public bool breakMove;

    public int ConsecutiveTargets { get; set; }

    public Vector3 position { get { return transform.position; } }

    void Update()
    {
        if (running)
        {
            transform.position += Vector3.forward * (runSpeed * Time.deltaTime);
        }
    }

    public bool ActivateBreakable()
    {
        return breakMove;
    }

    /// <summary>
    /// A jump that rises extraHeight above the player's jump height and lands drop lower than it
    /// took off.
    /// </summary>
    public void CalculateJumpTrajectoryParameters(float extraHeight, float drop, out float jumpSpeed, out float apexHeight, out float apexTime, out float totalTime)
    {
        apexHeight = jumpHeight + extraHeight;
        jumpSpeed = Mathf.Sqrt(2f * gravity * apexHeight);
        apexTime = jumpSpeed / gravity;
        totalTime = apexTime + Mathf.Sqrt(2f * (apexHeight + drop) / gravity);
    }

    /// <summary>
    /// Where the jump is at that time: forwardDistance is covered evenly by totalTime.
    /// </summary>
    public Vector3 GetJumpTrajectoryPositionAtTime(float time, float jumpSpeed, Vector3 start, float forwardDistance, float totalTime)
    {
        float height = jumpSpeed * time - 0.5f * gravity * time * time;
        return start + new Vector3(0f, height, forwardDistance * (time / totalTime));
    }
}
