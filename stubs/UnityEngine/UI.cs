// Stand-in for the Unity engine (not Unity's code): UnityEngine.UI Text and Button, UnityEvent, and the event
// system's part of a click.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    // A left button released over a Button's collider (hit as Unity's Physics2DRaycaster hits it) clicks it.
    public class EventSystem : MonoBehaviour
    {
        void Update()
        {
            if (!Input.GetMouseButtonUp(0) || !Camera.main) return;
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            UI.Button button = hit ? hit.collider.GetComponent<UI.Button>() : null;
            if (button && button.enabled) button.onClick.Invoke();
        }
    }
}
