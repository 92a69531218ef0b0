// Stand-in for the visual scripting package's extension that gives a component's game object.
using UnityEngine;

namespace Unity.VisualScripting
{
    public static class ComponentExtensions
    {
        public static GameObject GameObject(this Component component) => component.gameObject;
    }
}
