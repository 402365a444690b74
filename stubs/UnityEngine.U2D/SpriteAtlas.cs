// Stand-in for the Unity engine: UnityEngine.U2D.SpriteAtlas (every name gives a blank sprite of that name).
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public int spriteCount => 0;
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
