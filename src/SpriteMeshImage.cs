/*
 * Draws the sprite's own mesh instead of a quad, scaled so the sprite's bounds fill the area of
 * the quad the base Image builds; with no sprite the base mesh is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SpriteMeshImage : Image
{
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);

        if (sprite == null)
        {
            return;
        }

        //拿到原始的网格信息
        List<UIVertex> originVertexList = new List<UIVertex>();
        toFill.GetUIVertexStream(originVertexList);
        //检测缩放情况（以左下角与右上角顶点的长度和为基准）
        var originMinPos = originVertexList[0].position;
        var originMaxPos = originVertexList[2].position;
        //保存原始图像分割的坐标范围
        var originVertexSize = new Vector2(
            originMaxPos.x - originMinPos.x,//源网格宽度
            originMaxPos.y - originMinPos.y);//源网格高度
        // Rect units per sprite unit: a quad 200 wide over a sprite 2 units wide gives 100.
        var scale = new Vector2(
            originVertexSize.x / sprite.bounds.size.x,//源网格宽 / 纹理宽
            originVertexSize.y / sprite.bounds.size.y);//源网格高 / 纹理高

        //创建新的顶点集合
        originVertexList.Clear();

        //制作顶点
        for (int i = 0; i < sprite.vertices.Length; i++)
        {
            UIVertex vertex = new UIVertex();
            vertex.position = new Vector3(sprite.vertices[i].x * scale.x, sprite.vertices[i].y * scale.y);
            vertex.uv0 = sprite.uv[i];
            vertex.color = color;
            //添加顶点到列表
            originVertexList.Add(vertex);
        }

        //制作新的三角形
        var indexList = new List<int>();
        foreach (var i in sprite.triangles)
        {
            indexList.Add(i);
        }
        //转移数据到VertexHelper中
        toFill.Clear();
        // Vertices were added in sprite.vertices order, so sprite.triangles indexes them
        // unchanged.
        toFill.AddUIVertexStream(originVertexList, indexList);
    }
}
