// Stand-in for the UI kit (NGUI): the widgets, grid, slider, click listener and AddChild that the
// scripts use, doing their real work on texts, alpha, layout and slider steps; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// Lays the children out one cell apart, rightwards or downwards.
    /// </summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, cellHeight * -i, z);
        }
    }
}

public class UISlider : MonoBehaviour
{
    public Transform foreground;
    public int numberOfSteps;
    /// <summary>
    /// Set by the host while the user holds the slider down.
    /// </summary>
    public bool isPressed;
    [SerializeField] private float rawValue = 1f;

    /// <summary>
    /// The value from 0 to 1, on the nearest step when there are steps.
    /// </summary>
    public float sliderValue
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return Mathf.RoundToInt(rawValue * (numberOfSteps - 1)) / (float)(numberOfSteps - 1);
            }
            return rawValue;
        }
    }

    /// <summary>
    /// Sets the value without telling any listener.
    /// </summary>
    public void SetSilent(float value)
    {
        rawValue = Mathf.Clamp01(value);
    }

    public void ForceUpdate()
    {
        rawValue = sliderValue;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
