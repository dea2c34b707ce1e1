/*
 * Draws bar graphs for GraphData series behind NGUI widgets using raw GL quads. SetData supplies
 * the list, ShowData and HideData flip visibility by index, and OnPostRender redraws the visible
 * series every frame. It uses the container's width and height, scaled by the UI root's y scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class GLGraph : MonoBehaviour
{
	public Transform uiRoot;

	private float uiScale;

	public Color[] Colors;

	private Vector3[] Points;

	private Material lineMaterial;

	private List<GraphData> data;

	public UIWidget graphContainer;

	private float graphclipx = 54f;

	private float graphclipy = 127f;

	public Vector3 origin;

	private FrontEndControl FC;

	private void Start()
	{
		uiScale = uiRoot.localScale.y;
		FC = GameObject.Find("Front End Controller").GetComponent<FrontEndControl>();
	}

	public void SetData(List<GraphData> d)
	{
		data = d;
	}

	/// <summary>
	/// SetData must come first, since data is null until then and the index is not range-checked.
	/// </summary>
	public void ShowData(int dataIndex)
	{
		data[dataIndex].Show();
	}

	public void HideData(int dataIndex)
	{
		data[dataIndex].Hide();
	}

	private void OnPostRender()
	{
		if (data == null || data.Count == 0)
		{
			return;
		}
		for (int i = 0; i < data.Count; i++)
		{
			if (data[i].data.Length == 0 || !data[i].IsVisible())
			{
				continue;
			}
			// The origin is recomputed per series from the container position, moved left by half
			// its scaled width. The bar bottoms sit at the origin's y.
			origin = graphContainer.cachedTransform.position;
			origin.x -= graphContainer.width * 0.5f * uiScale;
			CreateLineMaterial();
			lineMaterial.SetPass(0);
			Color colour = data[i].colour;
			// Half alpha lets overlapping series show through the blended material.
			colour.a = 0.5f;
			GL.Begin(GL.QUADS);
			GL.Color(colour);
			uiScale = uiRoot.localScale.y;
			float gap = 4f;
			// Denser series get narrower gaps: over 32 points gives 3, over 64 gives 2 and over
			// 100 gives 1.
			if (data[i].data.Length > 32)
			{
				gap = 3f;
			}
			if (data[i].data.Length > 64)
			{
				gap = 2f;
			}
			if (data[i].data.Length > 100)
			{
				gap = 1f;
			}
			for (int j = 0; j < data[i].data.Length; j++)
			{
				Vector3 topLeft = data[i].data[j];
				Vector3 topRight = data[i].data[j];
				Vector3 bottomLeft = data[i].data[j];
				Vector3 bottomRight = data[i].data[j];
				bottomLeft.y = 0f;
				bottomRight.y = 0f;
				topRight.x += 1f / data[i].data.Length;
				bottomRight.x += 1f / data[i].data.Length;
				topLeft.x *= graphContainer.width * uiScale;
				topLeft.y *= graphContainer.height * uiScale;
				topRight.x *= graphContainer.width * uiScale;
				topRight.y *= graphContainer.height * uiScale;
				bottomLeft.x *= graphContainer.width * uiScale;
				bottomLeft.y *= graphContainer.height * uiScale;
				bottomRight.x *= graphContainer.width * uiScale;
				bottomRight.y *= graphContainer.height * uiScale;
				topRight.x -= gap * uiScale;
				// This clamp keeps a bar from inverting when the gap is wider than the bar itself.
				if (topRight.x < topLeft.x)
				{
					topRight.x = topLeft.x;
				}
				bottomRight.x -= gap * uiScale;
				if (bottomRight.x < bottomLeft.x)
				{
					bottomRight.x = bottomLeft.x;
				}
				GL.Vertex(origin + topLeft);
				GL.Vertex(origin + topRight);
				GL.Vertex(origin + bottomRight);
				GL.Vertex(origin + bottomLeft);
			}
			GL.End();
		}
	}

	private void CreateLineMaterial()
	{
		// The material is built once from inline shader source, with alpha blending, no depth
		// writes and no culling. It is hidden and not saved with the scene.
		if (!lineMaterial)
		{
			lineMaterial = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
}
