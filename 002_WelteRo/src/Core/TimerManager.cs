/*
 * Static registry of Timer objects driven by one "TimerHandler" GameObject that the first AddTimer
 * creates. In each LateUpdate, Reflash first drops timers queued for removal in the previous
 * frame, then polls every timer and calls its callback with the fire count. Timers are addressed
 * by the string id that AddTimer returns. Destroying the handler object clears all timers and lets
 * the next AddTimer create a new handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Core {
    public class TimerManager {
        private static string oldTimeStamp;
        static int index = 0;
        static uint globalID = 0;
        static bool exist = false;
        static bool isrunning = false;

        static List<Timer> item = new List<Timer>();
        static List<string> removerList = new List<string>();

        public static string AddTimer(float inSpan, TimerCallBack inAction, int inCount = 1) {
            if (!exist) {
                exist = true;
                GameObject go = new GameObject("TimerHandler");

                TimerHandler thandler = go.AddComponent<TimerHandler>();

                thandler.Reflash = Reflash;
                thandler.Destroyed = OnDestroy;
            }
            globalID++;
            string timeStamp = globalID.ToString();
            // globalID rises on every call, so each stamp differs from the previous one and index
            // resets to 0; the first timer's id is "1" + "0" = "10".
            index = (oldTimeStamp != null && oldTimeStamp != string.Empty && timeStamp.Equals(oldTimeStamp)) ? index + 1 : 0;
            oldTimeStamp = timeStamp;

            Timer temp = new Timer(inSpan, inAction, inCount, timeStamp + index.ToString());
            item.Add(temp);

            // isrunning stays set until Reflash empties the list.
            if (!isrunning && item.Count > 0) isrunning = true;

            return temp.ToString();
        }

        public static void RefreshTimer(string id, TimerCallBack callBack, int count = 1, float span = -1) {
            item.ForEach(delegate (Timer i) {
                if (i.ToString().Equals(id)) {
                    i.Refresh(span, callBack, count);
                }
            });
        }

        public static void RemoveTimer(string t) {
            item.RemoveAll(delegate (Timer i) {
                if (i.ToString().Equals(t)) {
                    i.CallBack = null;
                    return true;
                }
                return false;
            });
        }

        private static void Reflash() {
            if (!isrunning) return;
            if (removerList.Count > 0) {
                removerList.ForEach(delegate (string i) {
                    RemoveTimer(i);
                });
                removerList.Clear();
                if (item.Count < 1) isrunning = false;
            }

            // Iterates a copy, so callbacks may add or remove timers; queued removals happen on
            // the next frame.
            new List<Timer>(item).ForEach(delegate (Timer i) {
                // A timer without a callback, or one whose count is spent, is queued for removal.
                if (i.Timeup()) {
                    if (i.CallBack != null)
                        i.CallBack((int)i.Index);
                    if (i.CallBack == null || i.Count == 0)
                        removerList.Add(i.ToString());
                }
            });
        }

        /// <summary>
        /// globalID is not reset, so ids keep increasing across handler objects.
        /// </summary>
        private static void OnDestroy() {
            index = 0;
            exist = false;
            item.ForEach(delegate (Timer i) {
                i.CallBack = null;
            });
            item.Clear();
            removerList.Clear();
        }
    }
}
