/*
 * One countdown for TimerManager: Timeup is polled and returns true each time span seconds of real
 * time have passed since the last fire, while fires remain in Count.
 */
using System;
using UnityEngine;

namespace Core {

    internal class Timer {
        public uint Index
        {
            get;
            private set;
        }
        public int Count
        {
            get;
            private set;
        }
        float span;
        float bornTime;

        string timeStamp;
        public TimerCallBack CallBack;

        public Timer(float inSpan, TimerCallBack inCallBack, int inCount = 1, string inTimeStamp = "") {
            Index = 0;
            timeStamp = inTimeStamp;

            // -1 means repeat forever; any value below -1 becomes 0, which never fires.
            Count = inCount >= -1 ? inCount : 0;
            span = inSpan;
            CallBack = inCallBack;
            bornTime = Time.realtimeSinceStartup;
        }


        public void Refresh(float inSpan, TimerCallBack inCallBack, int inCount) {
            Index = 0;
            // Passing -1 keeps the current span.
            span = inSpan == -1f ? span : inSpan;
            Count = inCount >= -1 ? inCount : 0;
            CallBack = inCallBack;
            bornTime = Time.realtimeSinceStartup;
        }

        public bool Timeup() {
            // The clock restarts at the moment of firing, so with span 1 and a check at 1.02 s the
            // next fire is due at 2.02 s. Index counts fires starting from 1.
            if (Count != 0 && (Time.realtimeSinceStartup - bornTime >= span)) {
                ++Index;
                if (Count != 0 && Count != -1) Count--;
                bornTime = Time.realtimeSinceStartup;
                return true;
            }
            return false;
        }

        public override string ToString() {
            return timeStamp;
        }

    }

}
