// Stands in for the engine's sprites, line renderer and animator: Sprite is a blank placeholder known by name,
// LineRenderer keeps its points, Animator keeps the name of its current state (no animation plays).
namespace UnityEngine
{
    public class Sprite : Object { }

    public class LineRenderer : Component
    {
        Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < _positions.Length && i < positions.Length; i++) _positions[i] = positions[i];
        }

    }

    public class Animator : Behaviour
    {
        string _state = "";

        public void Play(string stateName) { _state = stateName; }
        public void SetTrigger(string name) { _state = name; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(_state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;
        internal AnimatorStateInfo(string name) { _name = name; }
        public bool IsName(string name) { return _name == name; }
    }
}
