// Stand-in for the Unity engine: UnityEngine.Sprites.DataUtility (UVs computed from the sprite's rect in its texture).
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>The sprite's rect in its texture as (uMin, vMin, uMax, vMax); a blank sprite gives (0, 0, 1, 1).</summary>
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            Texture t = sprite.texture;
            if (t == null || t.width == 0 || t.height == 0) return new Vector4(0, 0, 1, 1);
            Rect r = sprite.rect;
            return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
        }
    }
}
