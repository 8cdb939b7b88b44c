// Stand-in for the Unity engine (not Unity's code): Component, Behaviour, MonoBehaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        internal override bool Alive => !destroyed && go != null;
        internal override string GetName() => go?.name;
        internal override void SetName(string value) { if (go != null) go.name = value; }

        internal void Check()
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public GameObject gameObject { get { Check(); return go; } }
        public Transform transform { get { Check(); return go?.tr; } }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        /// <summary>
        /// Setting enabled only stores the flag in this stub, whereas Unity also calls OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;

        public static void print(object message) => Debug.Log(message);
    }
}
