using UnityEngine;
using System.Collections;

/// <summary>
/// The game's button: a background sprite that its width sizes, an icon and a label, centred on
/// the button's position. Hide keeps the object active and only stops its widgets drawing and its
/// collider taking clicks.
/// </summary>
public class RGUIButton : MonoBehaviour
{
    public UISprite Background;
    public UISprite Icon;
    public UILabel Label;

    public string text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }

    public string iconName
    {
        get { return Icon.spriteName; }
        set { Icon.spriteName = value; }
    }

    public float width
    {
        get { return Background.transform.localScale.x; }
        set
        {
            Vector3 scale = Background.transform.localScale;
            scale.x = value;
            Background.transform.localScale = scale;
        }
    }

    public float left
    {
        get { return transform.localPosition.x - width * 0.5f; }
        set { SetX(value + width * 0.5f); }
    }

    public float right
    {
        get { return transform.localPosition.x + width * 0.5f; }
        set { SetX(value - width * 0.5f); }
    }

    public void Show()
    {
        SetVisible(true);
    }

    public void Hide()
    {
        SetVisible(false);
    }

    /// <summary>
    /// Grows the button to the scale and back to 1 over twice the seconds; with no seconds it
    /// takes the scale at once.
    /// </summary>
    public void Pulse(float scale, float seconds)
    {
        StopAllCoroutines();
        if (seconds > 0f)
        {
            StartCoroutine(pulse(scale, seconds));
        }
        else
        {
            transform.localScale = Vector3.one * scale;
        }
    }

    private IEnumerator pulse(float scale, float seconds)
    {
        for (float t = 0f; t < seconds * 2f; t += Time.deltaTime)
        {
            float grown = 1f - System.Math.Abs(t / seconds - 1f);
            transform.localScale = Vector3.one * (1f + (scale - 1f) * grown);
            yield return 0;
        }
        transform.localScale = Vector3.one;
    }

    private void SetX(float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }

    private void SetVisible(bool visible)
    {
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
        {
            widget.enabled = visible;
        }
        if (collider != null)
        {
            collider.enabled = visible;
        }
    }
}
