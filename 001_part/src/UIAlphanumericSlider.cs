/*
 * Drives a vertical index slider over 27 fixed sections, the letters A to Z followed by "#". Start
 * creates the state arrays and calls Redraw, which builds one label per section in a grid the
 * first time only. It then sizes and places the slider so that its steps line up with the label
 * cells. The focus property converts between the slider's 0-1 value and a section index, and
 * SetSectionActive dims the labels of sections marked inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAlphanumericSlider : MonoBehaviour
{
	public const string WILDCARD = "#";
	private static List<string> _sections = new List<string> {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "#"};

	public UILabel ItemPrefab = null;
	public UIGrid Grid = null;
	public UISlider Slider = null;

	public UISprite BaseSprite = null;
	public UISprite Background = null;

	public static int SectionCount
	{
		get { return _sections.Count; }
	}

	public bool isPressed
	{
		get { return Slider.isPressed; }
	}

	public int focus
	{
		// Rounds to the nearest step, e.g. sliderValue 0.5 gives round(0.5 × 26) = 13, which is
		// "N"; Max keeps the divisor at least 1.
		get { return Mathf.RoundToInt(Slider.sliderValue * Mathf.Max(_sections.Count - 1, 1)); }

		set
		{
			float fill = 0;
			if (value == 0)
			{
				fill = 0;
			}
			else if (value == _sections.Count - 1)
			{
				fill = 1;
			}
			else
			{
				// Inverse of the getter, e.g. 13 / 26 = 0.5.
				fill = (float) value/(float) Mathf.Max(_sections.Count - 1, 1);
			}
			
			Slider.SetSilent(fill);
		}
	}
	
	private List<UILabel> _items = null;
	private float _height = 0;
	
	private bool[] _sectionActive = null;

	private void Start()
	{
		_items = new List<UILabel>();
		_sectionActive = new bool[_sections.Count];
		Redraw();
	}
	
	public static int GetSection(string s)
	{
		int i = -1;
		
		if (!string.IsNullOrEmpty(s))
		{
			// Matching is exact and case-sensitive, so "a" or an unlisted string returns -1, as
			// does null or empty.
			i = _sections.IndexOf(s);
		}
		
		return i;
	}

	public static string GetSection(int i)
	{
		string s = null;

		if (i < _sections.Count)
		{
			s = _sections[i];
		}

		return s;
	}
	
	/// <summary>
	/// Relies on Start having created _sectionActive and _items; an inactive label is drawn at half
	/// alpha.
	/// </summary>
	public void SetSectionActive(int section, bool isActive = true)
	{
		if (section < _sectionActive.Length)
		{
			_sectionActive[section] = isActive;
		}
		
		if (section < _items.Count)
		{
			_items[section].alpha = isActive ? 1 : 0.5f;
		}
	}

	public bool IsSectionActive(int section)
	{
		return section < _sectionActive.Length  &&  _sectionActive[section];
	}

	public void Redraw()
	{
		_height = BaseSprite.transform.localScale.y;
		// Labels are created only on the first call; later calls keep the existing labels and cell
		// height.
		if (!_postInit)
		{
			drawSections();
		}

		Slider.numberOfSteps = _sections.Count;

		Vector3 pos = Slider.transform.localPosition;
		// Places the slider half a cell below the grid origin, at the first label's centre.
		pos.y = Grid.transform.localPosition.y - Grid.cellHeight * 0.5f;
		Slider.transform.localPosition = pos;

		Vector3 scale = Slider.foreground.localScale;
		// One cell shorter than the full height, so the ends sit on the first and last label
		// centres. For example, height 270 gives 10-unit cells and a 260-unit track.
		scale.y = _height - Grid.cellHeight;
		Slider.foreground.localScale = scale;

		BoxCollider col = Slider.GetComponent<BoxCollider>();
		col.size = scale;
		// The collider matches the track and is shifted up by half its height to cover it.
		col.center = new Vector3(0, scale.y * 0.5f, -1);

		Slider.ForceUpdate();
	}

	private bool _postInit = false;

	private void drawSections()
	{
		// Splits the base height evenly among all sections.
		float cellHeight = _height/_sections.Count;
		Grid.cellHeight = cellHeight;
		
		// Here i holds the count and len is the running index.
		for (int i = _sections.Count, len = 0; len < i; len++)
		{
			GameObject item = NGUITools.AddChild(Grid.gameObject, ItemPrefab.gameObject);
			UILabel label = item.GetComponent<UILabel>();
			label.text = _sections[len];
			label.transform.localScale = new Vector3(cellHeight, cellHeight, 1);

			_items.Add(label);
		}
		
		Grid.Reposition();
		_postInit = true;
	}
}
