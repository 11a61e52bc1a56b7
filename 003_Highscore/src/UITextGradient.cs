using System;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/UI Text Gradient", 14)]
public class UITextGradient : BaseMeshEffect
{
	public override void ModifyMesh(VertexHelper vh)
	{
	}

	public Color m_color1;

	public Color m_color2;

	/// <summary>
	/// Angle in degrees; the inspector limits it to -360 through 360.
	/// </summary>
	[Range(-360f, 360f)]
	public float m_angle;
}
