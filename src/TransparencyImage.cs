/*
 * Clearing the mesh leaves an Image that draws no geometry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransparencyImage : Image
{
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        toFill.Clear(); // 不绘制任何网格
    }

}
