// Stand-in for Unity's event system (UnityEngine.EventSystems: UIBehaviour, EventSystem and the
// event data handed to the UI controls' pointer and selection methods). Own code, written from the
// project's callers: the event system keeps the selected object; it reads no pointer itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: lifecycle methods that subclasses override.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
    }

    /// <summary>Keeps the selected object. The first enabled event system is the current one.</summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> enabled_ = new List<EventSystem>();
        private GameObject currentSelectedGameObject_;

        /// <summary>The current event system, or null while none is enabled.</summary>
        public static EventSystem current
        {
            get { return enabled_.FirstOrDefault(e => e != null); }
        }

        public GameObject currentSelectedGameObject
        {
            get { return currentSelectedGameObject_; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject_ = selected;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            enabled_.Add(this);
        }

        protected override void OnDisable()
        {
            enabled_.Remove(this);
            base.OnDisable();
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>The number of clicks in a row: 2 for a double click.</summary>
        public int clickCount { get; set; }

        /// <summary>The pointer's movement since the last event, in screen units.</summary>
        public Vector2 delta { get; set; }
    }
}
