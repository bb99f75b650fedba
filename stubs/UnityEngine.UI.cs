// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the members the
// game calls. A raycast finds every shown graphic whose rect holds the point.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color { a = 1 };
        public bool raycastTarget = true;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
        /// <summary>
        /// A fixed 20 per character here; Unity measures the font.
        /// </summary>
        public float preferredWidth => text.Length * 20;
    }

    public class Button : MonoBehaviour { }

    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (Component c in Host.All)
            {
                RectTransform rect = (RectTransform)c.transform;
                Vector2 p = eventData.position;
                if (c is Graphic g && g.raycastTarget && g.enabled && g.gameObject.activeInHierarchy
                    && Math.Abs(p.x - rect.position.x) * 2 < rect.sizeDelta.x * rect.localScale.x
                    && Math.Abs(p.y - rect.position.y) * 2 < rect.sizeDelta.y * rect.localScale.y)
                {
                    // Hits keep scene order here; Unity sorts them front to back.
                    resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
