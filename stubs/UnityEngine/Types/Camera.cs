// Stand-in for the Unity engine: Camera (plain linear screen maps), Canvas, CanvasGroup.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Camera : Behaviour
    {
        static Camera created;

        /// <summary>The first active and enabled Camera in the scene; else one created on demand.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled) return c;
                if (created == null) created = new GameObject("Main Camera").AddComponent<Camera>();
                return created;
            }
        }

        public bool orthographic { get; set; } = true;
        // World units equal screen pixels by default: the view is the screen's height tall.
        public float orthographicSize { get; set; } = Screen.height / 2f;

        float PixelsPerUnit => Screen.height / (2f * orthographicSize);

        // World (camera x, y) sits at the centre of the screen.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
    }

    public class Canvas : Behaviour
    {
        int order;

        /// <summary>A nested canvas without overrideSorting takes its order from the canvas above it.</summary>
        public int sortingOrder
        {
            get
            {
                for (Transform t = overrideSorting ? null : transform.parent; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() is Canvas above) return above.sortingOrder;
                return order;
            }
            set { order = value; }
        }
        public bool overrideSorting { get; set; }
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
