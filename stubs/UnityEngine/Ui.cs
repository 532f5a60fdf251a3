// Stands in for the Unity engine: its UI components, scene loading and pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        /// <summary>The Image on the button's object.</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builders the host registers, by build index.</summary>
        public static readonly List<Action> scenes = new List<Action>();

        /// <summary>Destroys the scene's objects and builds the scene; statics and PlayerPrefs live on.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Load(scenes[sceneBuildIndex]);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, delta;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
