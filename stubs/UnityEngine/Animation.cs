// Stand-in for UnityEngine's Animator: keeps its parameters and current state; states have no clips here, so each lasts one second like an empty state.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_Hash; internal float m_Normalized, m_Length, m_Speed; internal bool m_Loop;
        /// <summary>
        /// fullPathHash and shortNameHash are the same here, both the hash that Play was given. In
        /// Unity the full path includes the layer name.
        /// </summary>
        public int fullPathHash => m_Hash;
        public int shortNameHash => m_Hash;
        public int nameHash => m_Hash;
        /// <summary>
        /// No tags are kept: tagHash is always 0 and IsTag always false, unlike Unity, which reads
        /// the state's tag.
        /// </summary>
        public int tagHash => 0;
        public float normalizedTime => m_Normalized;
        public float length => m_Length;
        public float speed => m_Speed;
        public float speedMultiplier => 1;
        /// <summary>
        /// GetCurrentAnimatorStateInfo never sets m_Loop, so loop is always false here.
        /// </summary>
        public bool loop => m_Loop;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash || Animator.StringToHash("Base Layer." + name) == m_Hash;
        public bool IsTag(string tag) => false;
    }
    public class Animator : Behaviour
    {
        const float StateLength = 1f;
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        readonly Dictionary<int, float> m_Start = new Dictionary<int, float>();
        readonly Dictionary<int, int> m_State = new Dictionary<int, int>();
        float m_Paused = -1;
        public float speed { get; set; } = 1;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool isInitialized => true;
        public int layerCount => 1;
        static readonly uint[] s_Crc = BuildCrc();
        static uint[] BuildCrc() { var t = new uint[256]; for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; t[i] = c; } return t; }
        // Unity hashes names with CRC-32 of the UTF-8 bytes.
        public static int StringToHash(string name)
        {
            uint c = 0xFFFFFFFF; foreach (var b in System.Text.Encoding.UTF8.GetBytes(name ?? "")) c = s_Crc[(c ^ b) & 0xFF] ^ (c >> 8);
            return (int)~c;
        }
        float Now => m_Paused >= 0 ? m_Paused : Time.time;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int l = Math.Max(0, layer); float n = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
            if (float.IsNegativeInfinity(normalizedTime) && m_State.TryGetValue(l, out var cur) && cur == stateNameHash) return;
            m_State[l] = stateNameHash; m_Start[l] = Now - n * StateLength / (speed == 0 ? 1 : speed); m_Paused = -1;
        }
        /// <summary>
        /// transitionDuration is ignored: the state switches at once and IsInTransition is always
        /// false, where Unity blends over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateName, layer, normalizedTime);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            m_State.TryGetValue(layerIndex, out var h); m_Start.TryGetValue(layerIndex, out var s);
            return new AnimatorStateInfo { m_Hash = h, m_Length = StateLength, m_Speed = speed, m_Normalized = h == 0 ? 0 : (Now - s) * speed / StateLength };
        }
        public bool IsInTransition(int layerIndex) => false;
        // Play switches at once here; a manual update moves every layer's state on by deltaTime.
        public void Update(float deltaTime) { foreach (var l in new List<int>(m_Start.Keys)) m_Start[l] -= deltaTime; }
        // Stop freezes the state where it is; Rebind returns to the default state with cleared parameters.
        public void Stop() { if (m_Paused < 0) m_Paused = Time.time; }
        public void Rebind() { m_Params.Clear(); m_State.Clear(); m_Start.Clear(); m_Paused = -1; }
        T Get<T>(int id) => m_Params.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>
        /// The trigger stays true until ResetTrigger; in Unity a transition that uses a trigger
        /// consumes it.
        /// </summary>
        public void SetTrigger(int id) => m_Params[id] = true;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => m_Params[id] = false;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Params[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Params[id] = value;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Params[id] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
    }
    public class RuntimeAnimatorController : Object { }
}
