// Stand-in for the Unity engine (not Unity's code): the Object base class, Debug, attributes and exceptions.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id;
        internal bool destroyed;
        string objectName;

        public Object() { id = ++lastId; }

        internal void EnsureId() { if (id == 0) id = ++lastId; }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value;

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object exists) => !(exists is null) && exists.Alive;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null, yNull = y is null;
            if (xNull && yNull) return true;
            if (xNull) return !y.Alive;
            if (yNull) return !x.Alive;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() => id;

        public override string ToString() => Alive ? name + " (" + GetType().FullName + ")" : "null";

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
            => (T)Cloner.Clone(original, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, true, position, rotation);

        public static void Destroy(Object obj) => EngineLoop.QueueDestroy(obj);
    }

    public static class Debug
    {
        public static void Log(object message) => EngineLoop.AddLog(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
