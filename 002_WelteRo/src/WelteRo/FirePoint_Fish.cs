/*
 * Fish launcher: CreateFish loads a fish prefab by type id through FishCombinedContainerBase and,
 * in the load callback, makes it this launcher's prefab and spawns one at the center point. The
 * new fish is renamed, checked by the container and handed to the caller's action. The second
 * overload also stores the uid, group and type before the caller sees the fish.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    // 发射器: 鱼
    public class FirePoint_Fish : FirePoint_Common
    {

        public virtual void CreateFish(int nFishTypeId, System.Action<FireThing_BaseFish> actionCreatedFish)
        {
            // The prefab name is the prefix followed by the type id, so type 12 gives the prefix
            // plus "12", and the spawned fish takes this name as well.
            string strPrefabName = Define.Prefix_FishPrefab + nFishTypeId;

            FishCombinedContainerBase.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingFish,
                strPrefabName, delegate (GameObject go)
                {
                    // The shared prefab field is overwritten on every load, so it holds whichever
                    // fish was loaded last.
                    this._prefabFireThing = go.transform;
                    this.CreateThing(_trCreatePosCenter.position, BulletSpawnEnum.center, null,
                        (BaseFireThing baseFish) =>
                        {
                            baseFish.name = strPrefabName;
                            FishCombinedContainerBase.Instance.CheckCombined(baseFish.gameObject);
                            FireThing_BaseFish fireFish = baseFish as FireThing_BaseFish;
                            actionCreatedFish.Invoke(fireFish);
                        });
                });

            
          
        }


        public virtual void CreateFish(int nFishTypeId, int nUID,int nGroupID ,System.Action<FireThing_BaseFish> actionCreatedFish)
        {
            string strPrefabName = Define.Prefix_FishPrefab + nFishTypeId;

            FishCombinedContainerBase.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingFish,
                strPrefabName, delegate (GameObject go)
                {
                    this._prefabFireThing = go.transform;
                    this.CreateThing(_trCreatePosCenter.position, BulletSpawnEnum.center, null,
                        (BaseFireThing baseFish) =>
                        {
                            baseFish.name = strPrefabName;
                            FishCombinedContainerBase.Instance.CheckCombined(baseFish.gameObject);
                            FireThing_BaseFish fireFish = baseFish as FireThing_BaseFish;
                            // Config data is set before the caller's action, so Uid, GroupId and
                            // FishTypeId are already valid inside it.
                            fireFish.SetConfigData(nUID, nGroupID, nFishTypeId);
                            actionCreatedFish.Invoke(fireFish);
                        });
                });

            
          
        }
    }
}
