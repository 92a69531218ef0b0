// Stand-in for Unity's event system: the current one and its selected object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void OnEnable() => current = this;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public override string ToString() => $"EventSystem selected {currentSelectedGameObject?.name}";
    }
}
