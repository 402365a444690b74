/*
 * Turns Unity's Shadow into a vertex-list hook. ModifyMesh copies the mesh into a triangle list,
 * passes it to ModifyVertices (empty here, overridden by CircleOutline), rebuilds the mesh from
 * the result and returns the list to ListPool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///阴影
public class ModifiedShadow : Shadow
{
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var output = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(output);

        ModifyVertices(output);

        vh.Clear();
        vh.AddUIVertexTriangleStream(output);
        ListPool<UIVertex>.Release(output);
    }

    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
}
