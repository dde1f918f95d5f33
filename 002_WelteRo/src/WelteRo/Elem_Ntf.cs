/*
 * Spawns a pooled coin-count popup under this object at the given position and sets its number.
 */
using UnityEngine;

namespace WelteRo
{
    public class Elem_Ntf : MonoBehaviour
    {
        public ElemNtf_CoinNum _prefabCoinNum;

        public void CreateCoinNum(Vector3 posScreen, int nCount)
        {
            // A pooled instance may come back inactive, so it is activated here.
            GameObject go = ObjectPoolController.Instantiate(_prefabCoinNum.gameObject, posScreen, Quaternion.identity);
            if (!go.activeInHierarchy)
            {
                go.SetActive(true);
            }
            go.transform.SetParent(this.transform);
            // SetParent keeps the world position. Local z is then zeroed to put the popup on this
            // object's plane, and scale is reset because parenting can change it.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            go.transform.localScale = Vector3.one;
            go.GetComponent<ElemNtf_CoinNum>().SetNum(nCount);
        }
    }
}
