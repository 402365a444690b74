/*
 * Replaces the Image's quad with a filled sector: a centre vertex and a ring of rim vertices that
 * start on the +x axis and run counterclockwise, each slice a triangle sharing the centre. UVs map
 * each vertex's offset from the centre into the sprite's outer UV rectangle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("UI/CircleImage", 12)]
public class CircleImage : Image
{
    /// <summary>
    /// 扇形的片段集数量
    /// 值越大扇形越是圆
    /// </summary>
    public int segements = 100;

    /// <summary>
    /// 扇形最后要显示的百分比
    /// 用来控制扇形的大小
    /// </summary>
    public float showPercent = 0.5F;

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        toFill.Clear();

        //控制圆形的 宽高和[比例]
        float width = rectTransform.rect.width;
        float height = rectTransform.rect.height;

        // The slice count is truncated: 0.5 × 100 gives 50 slices of 3.6° each, a half disc, and
        // 0.255 × 100 gives 25.
        int currentSides = (int)(showPercent * segements);

        //所以我们就会得到一个Sprite的外边框（通常是一个矩形）的UV
        Vector4 uvVec4 = (overrideSprite != null) ? UnityEngine.Sprites.DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;

        float uvWidth = uvVec4.z - uvVec4.x;
        float uvHeight = uvVec4.w - uvVec4.y;

        Vector2 uvCenter = new Vector2(uvVec4.x + uvWidth * 0.5F, uvVec4.y + uvHeight * 0.5F);
        // UV per rect unit: a 0–1 UV span over width 200 gives 0.005, so a rim point at x = 100
        // lands on u = 1.
        Vector2 uvGap = new Vector2(uvWidth / width, uvHeight / height);

        float preAngle = (360.0F / segements) * Mathf.Deg2Rad;//将角度转为弧度
        // The radius comes from width alone; height only sets the vertical UV scale.
        float radius = width * 0.5F;


        //轴心点的中心区域,说白了就是图形中心所在的位置
        //这个vector2的pos是随着图片轴心的移动而移动，
        Vector2 Originaltra = new Vector2(
            (0.5f - rectTransform.pivot.x) * width,
            (0.5f - rectTransform.pivot.y) * height);
        Vector2 pos = Vector2.zero;

        UIVertex uiVertex = new UIVertex();
        uiVertex.color = color;
        uiVertex.position = Originaltra;
        //我们的轴心创建的定点存放在索引为0的地方；
        uiVertex.uv0 = new Vector2(
            (pos.x * uvGap.x) + uvCenter.x,
            (pos.y * uvGap.y) + uvCenter.y
            );

        toFill.AddVert(uiVertex);

        // n slices need n + 1 edge points, so 50 slices put rim vertices at indices 1 to 51.
        int rimVertexCount = currentSides + 1;

        for (int i = 0; i < rimVertexCount; i++)
        {
            float recordCos = Mathf.Cos(preAngle * i) * radius;
            //记录一下圆沿着Y轴偏移的高度，也就是正弦的值
            float recordSin = Mathf.Sin(preAngle * i) * radius;
            pos = new Vector2(recordCos, recordSin);

            UIVertex _uiVertex = new UIVertex();
            _uiVertex.color = color;

            _uiVertex.position = Originaltra + pos;
            _uiVertex.uv0 = new Vector2(pos.x * uvGap.x + uvCenter.x, pos.y * uvGap.y + uvCenter.y);

            toFill.AddVert(_uiVertex);
        }

        int triIndex = 1;
        for (int i = 0; i < currentSides; i++)
        {
            // Slice i joins rim i+1, centre 0 and rim i+2, e.g. (1, 0, 2); with zero slices
            // nothing is drawn.
            toFill.AddTriangle(triIndex, 0, triIndex + 1);
            triIndex++;
        }
    }
}
