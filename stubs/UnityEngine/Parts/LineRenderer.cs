// Part of the Unity engine stand-in: UnityEngine.LineRenderer. Nothing is drawn: it keeps its points and widths.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];


        /// <summary>Growing keeps the old points (new ones are zero); shrinking drops the last ones.</summary>
        public int positionCount
        {
            get => positions.Length;
            set
            {
                var copy = new Vector3[value < 0 ? 0 : value];
                System.Array.Copy(positions, copy, System.Math.Min(positions.Length, copy.Length));
                positions = copy;
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            var copy = (Vector3[])positions.Clone();
            copy[index] = position;
            positions = copy;
        }

        public Vector3 GetPosition(int index) => positions[index];
    }
}
