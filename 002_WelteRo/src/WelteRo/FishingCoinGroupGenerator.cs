/*
 * Spawns reward effects where a fish dies. On start, it preloads into the object pool one
 * coin-effect prefab for each distinct effect type listed in FishConfig. Later, SpawnCoin or
 * SpawnTrophy loads the prefab it needs and places an instance. Both spawn methods map the fish's
 * world position through the game camera's viewport into the 2D world camera, so the effect
 * appears at the same screen spot on the 2D layer. Coin effects are created through the inherited
 * CreateThing and then told to animate from the fish position.
 */
namespace WelteRo
{
    using System.Collections.Generic;
    using UnityEngine;

    public class FishingCoinGroupGenerator : FirePoint_Common
    {
        private void Start()
        {
            this.PreInstaceCoinEffect();
        }

        void PreInstaceCoinEffect()
        {
            // Tracks effect types already requested, so fish that share one effectType cause a
            // single load and preload.
            var set = new HashSet<int>();
            foreach (var keyValue in FishConfig.dic)
            {
                if (set.Contains(keyValue.Value.effectType)) // 已预加载过 退出
                    continue;
                WelteRoLoadedPrefabContainer.Instance.LoadPrefab(Define.PathName_Fishing,
                    Define.PathName_FishingBase + "/" + Define.Prefix_CoinEffectPrefab + keyValue.Value.effectType,
                    (go) =>
                    {
                        if (go != null)
                        {
                            ObjectPoolController.Preload(go);
                        }
                    });
                // Recorded right after the load request, not inside the callback, so duplicates
                // are skipped whether or not the callback has run yet.
                set.Add(keyValue.Value.effectType);
            }
        }

        public void SpawnTrophy(Vector3 posDeadFish, int nCountValue, int nTroSFX)
        {

            // Viewport x and y run from 0 to 1 on every camera, so a fish at screen centre gives
            // (0.5, 0.5) on both cameras.
            Vector3 posInCameraView = WelteRoScene.Instance._camGame.WorldToViewportPoint(posDeadFish);
            Vector3 posInWorldView = WelteRoScene.Instance._cam2DWorld.ViewportToWorldPoint(posInCameraView);

            WelteRoLoadedPrefabContainer.Instance.LoadPrefab(Define.PathName_Fishing,
                Define.PathName_FishingBase + "/teliang_effect_jiangbei", (go) =>
                {
                    if (go == null)
                    {
                        Debug.LogError("<color=red>[Error]</color>---找不到金币效果:");
                        return;
                    }
                    GameObject goTrophyEffect = ObjectPoolController.Instantiate(go);
                    goTrophyEffect.transform.position = posInWorldView;
                });
        }

        public void SpawnCoin(Vector3 posDeadFish, int nCountValue, int nType,int nCoinSFX,int fishID)
        {
            Vector3 posInCameraView = WelteRoScene.Instance._camGame.WorldToViewportPoint(posDeadFish);
            Vector3 posInWorldView = WelteRoScene.Instance._cam2DWorld.ViewportToWorldPoint(posInCameraView);

            WelteRoLoadedPrefabContainer.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingBase + "/" + Define.Prefix_CoinEffectPrefab + nType, (go) =>
            {
                if (go == null)
                {
                    Debug.LogError("<color=red>[Error]</color>---找不到金币效果:" + nType);
                    return;
                }
                // This prefab field is overwritten on every call, so it holds the coin prefab
                // loaded last.
                this._prefabFireThing = go.transform;
                CreateThing(posInWorldView, BulletSpawnEnum.center, null,
                   (thing) =>
                   {
                       // The created object is expected to be a BaseCoinEffect, and the coin sound
                       // plays only after it has been created.
                       BaseCoinEffect mCoinEffect = thing as BaseCoinEffect;
                       mCoinEffect.PlayMove(posDeadFish, nCountValue,fishID);
                       WelteRoSoundCtrler.Instance.PlaySFX(nCoinSFX);
                   });

            });
        }
    }

}
