/*
 * Holds one graph series, with its name, colour, normalized points and a visibility flag that
 * GLGraph checks before drawing.
 */
using System;
using UnityEngine;

[Serializable]
public class GraphData : MonoBehaviour
{
	public Vector3[] data;

	public string gname;

	public Color colour;

	public bool visible;

	/// <summary>
	/// This overload always leaves the series hidden. The four-argument overload sets visibility
	/// explicitly.
	/// </summary>
	public void Set(string gname, Color colour, Vector3[] data)
	{
		this.gname = gname;
		this.data = data;
		this.colour = colour;
		visible = false;
	}

	public void Set(string gname, Color colour, Vector3[] data, bool visible)
	{
		this.gname = gname;
		this.data = data;
		this.colour = colour;
		this.visible = visible;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void Hide()
	{
		visible = false;
	}

	public void Show()
	{
		visible = true;
	}
}
