using UnityEngine;

/// <summary>
/// Colours blended between stops given in order of position.
/// </summary>
public class Gradient
{
    private readonly GradientColor[] stops;

    public Gradient(params GradientColor[] stops)
    {
        this.stops = stops;
    }

    /// <summary>
    /// The colour at a position: a stop's own colour on it, the mix of the two stops around it
    /// between them, and the end stop's colour past either end.
    /// </summary>
    public Color Evaluate(float position)
    {
        for (int i = 0; i < stops.Length; i++)
        {
            if (position <= stops[i].position)
            {
                if (i == 0)
                {
                    return stops[0].color;
                }
                GradientColor from = stops[i - 1];
                return Color.Lerp(from.color, stops[i].color, (position - from.position) / (stops[i].position - from.position));
            }
        }
        return stops[stops.Length - 1].color;
    }
}
