// Stand-in for the Unity engine: Animator and its controller/clip types (keeps what is set; no state machine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        float playedAt, startNormalized, extra;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        // As in Unity, a trigger reads back through GetBool (set until reset).
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            playedAt = Time.time;
            extra = 0f;
        }

        /// <summary>Advances the current state by deltaTime (as a manual evaluation does).</summary>
        public void Update(float deltaTime) => extra += deltaTime * speed;

        // Clips are taken as one second long: normalized time is seconds played.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, normalizedTime = startNormalized + (Time.time - playedAt) * speed + extra };
    }
}
