using UnityEngine;

/// <summary>
/// A stop of a Gradient: its colour at a position from 0 to 1.
/// </summary>
public class GradientColor
{
    public readonly Color color;
    public readonly float position;

    public GradientColor(Color color, float position)
    {
        this.color = color;
        this.position = position;
    }
}
