/*
 * Outlines text by stamping shifted copies of the glyph mesh in rings around the original. Ring i
 * (from 1) holds firstSample + (i-1)*sampleIncrement copies, spaced evenly around an ellipse whose
 * radii are i/circleCount of effectDistance. Odd rings are turned half a step so their copies fall
 * between those of the even rings. Each setter clamps its value and marks the vertices dirty, so
 * the mesh rebuilds with the new shape.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

///文字描边
public class CircleOutline : ModifiedShadow
{
    [SerializeField]
    private int m_circleCount = 2;
    public int circleCount
    {
        get { return m_circleCount; }
        set
        {
            m_circleCount = Mathf.Max(value, 1);
            if (graphic != null) graphic.SetVerticesDirty();
        }
    }

    [SerializeField]
    private int m_firstSample = 4;
    public int firstSample
    {
        get { return m_firstSample; }
        set
        {
            m_firstSample = Mathf.Max(value, 2);
            if (graphic != null) graphic.SetVerticesDirty();
        }
    }

    [SerializeField]
    private int m_sampleIncrement = 2;
    public int sampleIncrement
    {
        get { return m_sampleIncrement; }
        set
        {
            m_sampleIncrement = Mathf.Max(value, 1);
            if (graphic != null) graphic.SetVerticesDirty();
        }
    }

    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        //标准的等差数列求和公式 sn=(2*a1+(n-1)*d)*n/2; n为项数；a1为第1项；d为等差；sn为前n项之和
        int preShadowVertCount = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
        // Reserves room for every copy plus the original glyphs, e.g. 10 + 1 = 11 times the vertex
        // count, so the list grows only once.
        int expectedCapacity = verts.Count * (preShadowVertCount + 1);
        if (verts.Capacity < expectedCapacity)
            verts.Capacity = expectedCapacity;

        var vertCount = verts.Count;
        int startIndex = 0;
        int normalSample = m_firstSample;

        // Ring steps are even fractions of effectDistance, so the outer ring reaches it in full,
        // e.g. distance (2, 2) with 2 circles puts ring 1 at 1 and ring 2 at 2.
        float shadowWidthInc = effectDistance.x / circleCount;
        float shadowHeightInc = effectDistance.y / circleCount;

        for (int i = 1; i <= m_circleCount; ++i)
        {
            float effectiveShadowWidth = shadowWidthInc * i;
            float effectiveShadowHeight = shadowHeightInc * i;

            float angle = (Mathf.PI * 2) / normalSample;
            // For ring 1 with 4 samples the step is π/2 and the start is π/4, so its copies sit on
            // the diagonals.
            float startAngle = (i % 2) * angle * 0.5f;
            for (int j = 0; j < normalSample; ++j)
            {
                // Each pass works on the next block of vertCount vertices, so the copies take up
                // consecutive blocks of the list.
                int endIndex = startIndex + vertCount;
                ApplyShadow(verts, effectColor, startIndex, endIndex, effectiveShadowWidth * Mathf.Cos(startAngle), effectiveShadowHeight * Mathf.Sin(startAngle));
                startIndex = endIndex;
                startAngle += angle;
            }
            normalSample += m_sampleIncrement;
        }
    }
}
