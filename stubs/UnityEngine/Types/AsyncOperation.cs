// Stand-in for the Unity engine: AsyncOperation (scene and asset loads finish at once).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1f;
        public bool allowSceneActivation { get; set; } = true;
    }
}
