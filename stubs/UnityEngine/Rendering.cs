// Stand-in for Unity's renderers, materials and cameras: plain objects that store what they are
// given and draw nothing. Own code, written from the project's callers.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions_ = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get { return positions_.Length; }
            set { System.Array.Resize(ref positions_, value); }
        }

        public Vector3 GetPosition(int index)
        {
            return positions_[index];
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions_[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            positions_ = (Vector3[])positions.Clone();
        }
    }
}
