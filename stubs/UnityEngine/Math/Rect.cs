// Part of the Unity engine stand-in: UnityEngine.Rect (x, y, width, height; min/max move one edge, as in Unity).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        float m_XMin;
        float m_YMin;
        float m_Width;
        float m_Height;

        public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

        public float width => m_Width;

        /// <summary>Setting an edge keeps the opposite edge where it was.</summary>
        public float xMin { get => m_XMin; set { float oldXMax = xMax; m_XMin = value; m_Width = oldXMax - m_XMin; } }
        public float yMin { get => m_YMin; set { float oldYMax = yMax; m_YMin = value; m_Height = oldYMax - m_YMin; } }
        public float xMax => m_Width + m_XMin;
        public float yMax => m_Height + m_YMin;

        public Vector2 min { get => new Vector2(xMin, yMin); set { xMin = value.x; yMin = value.y; } }
    }
}
