// Stands in for UnityEngine.Object: the base of engine objects (name, id, Instantiate, Destroy); a destroyed one equals null.
namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() => _id;
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => _id;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a && b ? ReferenceEquals(a, b) : !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        /// <summary>
        /// Destroy acts at once here, while Unity waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) { if (obj) obj.DestroyNow(); }
        public static void DontDestroyOnLoad(Object target) { if (target is GameObject || target is Component) Cloner.TransformOf(target).root.gameObject.kept = true; }

        internal virtual void DestroyNow() => destroyed = true;
    }
}
