/*
 * Holds cannon level and rate lists, the current level index and a shoot interval as
 * Inspector-editable fields, with no behaviour of its own.
 */
using UnityEngine;

namespace WelteRo
{
    public class LocalServerProxy : MonoBehaviour
    {
        //炮列表
        public int[] _nLvList = new[] { 1, 2, 3, 4, 8, 10 };
        public int[] _nRateList = new int[] { 1, 10, 100, 1000, 3000 };
        public int _nCurCannonLv = 0;
        public int _nCurShootInterval = 300;
    }
}
