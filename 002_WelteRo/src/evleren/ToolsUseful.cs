// ToolsUseful: small shared helpers (tables, layers, camera space, lists, text, capture).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace evleren
{
    public static class ToolsUseful
    {
        // Calls action on each value; iterates a copy, so the action may change the dictionary.
        public static void TravelDict<K, V>(Dictionary<K, V> dict, Action<V> action)
        {
            foreach (V value in new List<V>(dict.Values)) action(value);
        }

        // Reads table[key] into value when present and of type T; value is kept otherwise.
        public static bool GetTableParam<T>(Hashtable table, string key, ref T value)
        {
            if (table == null || !table.ContainsKey(key) || !(table[key] is T)) return false;
            value = (T)table[key];
            return true;
        }

        // Key/value pairs into a table: Hash("name", n, "folder", f).
        public static Hashtable Hash(params object[] args)
        {
            Hashtable table = new Hashtable(args.Length / 2);
            for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
            return table;
        }

        public static T DefaultGetComponent<T>(this GameObject go) where T : Component
        {
            T com = go.GetComponent<T>();
            return com != null ? com : go.AddComponent<T>();
        }

        public static int GetLayerIndex(string layerName)
        {
            return LayerMask.NameToLayer(layerName);
        }

        public static int GetLayerValue(string layerName)
        {
            int index = LayerMask.NameToLayer(layerName);
            return index < 0 ? 0 : 1 << index;
        }

        public static bool CheckLayerContainedGo(LayerMask mask, GameObject go)
        {
            return (mask.value & (1 << go.layer)) != 0;
        }

        public static Vector3 GetScreenPos(this Vector3 worldPos, Camera cam)
        {
            return cam.WorldToScreenPoint(worldPos);
        }

        // The world point under a screen point, on the plane z = 0.
        public static Vector3 GetWorldPos(this Vector3 screenPos, Camera cam)
        {
            screenPos.z = -cam.transform.position.z;
            return cam.ScreenToWorldPoint(screenPos);
        }

        public static Vector3 GetViewportPointFromWorldPos(this Vector3 worldPos, Camera cam)
        {
            return cam.WorldToViewportPoint(worldPos);
        }

        public static Vector3 GetWorldPosFromViewportPoint(this Vector3 viewportPos, Camera cam)
        {
            return cam.ViewportToWorldPoint(viewportPos);
        }

        public static Vector3 LookDir(Vector3 from, Vector3 to)
        {
            return (to - from).normalized;
        }

        // Turns tr in its plane so that its up axis points at target.
        public static void LookRotate(Transform tr, Transform target)
        {
            tr.rotation = Quaternion.LookRotation(Vector3.forward, LookDir(tr.position, target.position));
        }

        // Wraps an index onto a ring of count places: (3 + 2) on 4 gives 1, -1 gives 3.
        public static int ClampCircleData(int value, int count)
        {
            return count <= 0 ? 0 : ((value % count) + count) % count;
        }

        public static void SortList<T>(ref List<T> list, Comparison<T> comparison)
        {
            list.Sort(comparison);
        }

        public static void Shuffle<T>(List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }

        // Seconds as "mm:ss".
        public static string GenerateCoolDownTime_ms(int seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        // Display length: a character outside Latin-1 (e.g. Chinese) counts 2.
        public static int TrueLength(string str)
        {
            int len = 0;
            if (str == null) return 0;
            foreach (char c in str) len += c > 0xFF ? 2 : 1;
            return len;
        }

        // Cuts str to at most maxLength display units (see TrueLength).
        public static string Truncation(string str, int maxLength)
        {
            int len = 0;
            for (int i = 0; i < str.Length; i++)
            {
                len += str[i] > 0xFF ? 2 : 1;
                if (len > maxLength) return str.Substring(0, i);
            }
            return str;
        }

        public static string GetStackInfo()
        {
            return new System.Diagnostics.StackTrace(1, true).ToString();
        }

        // Moves a value from "from" to "to" over fDur seconds, reporting each frame.
        public static IEnumerator OnFadeInOrOutValue(float fDur, float from, float to, Action<float> actionValue)
        {
            float t = 0;
            while (t < fDur)
            {
                actionValue(Mathf.Lerp(from, to, t / fDur));
                yield return null;
                t += Time.deltaTime;
            }
            actionValue(to);
        }

        // Captures the screen area between two points as seen by cam, saves it as PNG at path,
        // then calls back with the path and the texture.
        public static IEnumerator CaptureByRect(Transform trLB, Transform trRT, Camera cam, string path, Action<string, Texture2D> back)
        {
            yield return new WaitForEndOfFrame();
            Vector3 p1 = cam.WorldToScreenPoint(trLB.position);
            Vector3 p2 = cam.WorldToScreenPoint(trRT.position);
            Rect rect = new Rect(Mathf.Min(p1.x, p2.x), Mathf.Min(p1.y, p2.y), Mathf.Abs(p2.x - p1.x), Mathf.Abs(p2.y - p1.y));
            Texture2D tex = new Texture2D(Mathf.Max(1, (int)rect.width), Mathf.Max(1, (int)rect.height), TextureFormat.RGB24, false);
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            File.WriteAllBytes(path, tex.EncodeToPNG());
            if (back != null) back(path, tex);
        }
    }
}
