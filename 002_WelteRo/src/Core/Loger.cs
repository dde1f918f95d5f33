/*
 * A GUI overlay that stays alive across scene loads and draws each string in contents as a blue,
 * 24-point label on every GUI pass. It draws nothing while the list is empty. OnDestroy calls
 * Dispose, which clears both static references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZXing;

namespace Core
{
    public class Loger : MonoBehaviour
    {
        private static GameObject body;
        private static Loger loger;
        private List<string> contents = new List<string>();
        private float barValue;

        private GUIStyle guiStyle;

        public static void Show(string content)
        {
        }

        public static void Dispose()
        {
            body = null;
            loger = null;
        }

        void Awake()
        {
            guiStyle = new GUIStyle();
            guiStyle.normal.textColor = Color.blue;
            guiStyle.fontSize = 24;
            DontDestroyOnLoad( this.gameObject );
        }

        void OnDestroy()
        {
            Dispose();
        }

        void OnGUI()
        {
            // Skips the label layout while there is nothing to show.
            if(contents.Count < 1)
                return;

            for (int i = 0; i < contents.Count; i++)
            {
                GUILayout.Label(contents[i], guiStyle);
            }
        }

    }
}
