/*
 * An Image that accepts a raycast only where the screen point, projected onto the rect's plane,
 * lies inside the PolygonCollider2D on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreciseImage : Image
{
    private PolygonCollider2D polygon;

    public PolygonCollider2D Polygon
    {
        get
        {
            // Fetched once, on first use.
            if (polygon == null)
                polygon = GetComponent<PolygonCollider2D>();
            return polygon;
        }
        set
        {
            polygon = value;
        }
    }

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {

        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPoint, eventCamera, out Vector3 vec);
        return Polygon.OverlapPoint(vec);
    }
}
