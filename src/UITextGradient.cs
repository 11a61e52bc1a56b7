using System;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/UI Text Gradient", 14)]
public class UITextGradient : BaseMeshEffect
{
	public override void ModifyMesh(VertexHelper vh)
	{
		// Each vertex is placed along the m_angle direction: the first one there gets m_color1,
		// the last m_color2, the ones between a blend.
		double rad = m_angle * Math.PI / 180.0;
		Vector2 dir = new Vector2((float)Math.Cos(rad), (float)Math.Sin(rad));
		UIVertex vertex = new UIVertex();
		float min = float.MaxValue, max = float.MinValue;
		for (int i = 0; i < vh.currentVertCount; i++)
		{
			vh.PopulateUIVertex(ref vertex, i);
			float d = vertex.position.x * dir.x + vertex.position.y * dir.y;
			min = Mathf.Min(min, d);
			max = Mathf.Max(max, d);
		}
		for (int i = 0; i < vh.currentVertCount; i++)
		{
			vh.PopulateUIVertex(ref vertex, i);
			float d = vertex.position.x * dir.x + vertex.position.y * dir.y;
			vertex.color = Color.Lerp(m_color1, m_color2, max > min ? (d - min) / (max - min) : 0f);
			vh.SetUIVertex(vertex, i);
		}
	}

	public Color m_color1;

	public Color m_color2;

	/// <summary>
	/// Angle in degrees; the inspector limits it to -360 through 360.
	/// </summary>
	[Range(-360f, 360f)]
	public float m_angle;
}
