/*
 * Dead state of a fish's state machine. On entry it raises the fish's death event, turns off its
 * collider, clears its movement, moves it to layer 10 and plays the death sound from its
 * FishConfig. It then starts a coroutine that pauses movement, plays the die animation and pays
 * out _nGainCoin as coins or as trophies, depending on the config's gain type. After one second
 * the coroutine calls OnThingDestroy. The coroutine reads _nGainCoin before its first yield, so
 * the amount must be set before the state is entered.
 */
using UnityEngine;
using System.Collections;
using evleren;

namespace WelteRo
{
    public class BaseFishState_Dead : FSMState<FireThing_BaseFish, FireThing_BaseFish.State>
    {
        /// <summary>
        /// Amount paid out on death. It is the coin count for coin fish and the trophy count for
        /// all other gain types.
        /// </summary>
        public int _nGainCoin = 0;

        public override FireThing_BaseFish.State StateID
        {
            get
            {
                return FireThing_BaseFish.State.Dead;
            }
        }

        public override void Enter()
        {
            base.Enter();

            entity._event.OnFishDieEvent();
            // The collider goes off first, so the dying fish raises no more trigger hits during
            // the one-second death delay.
            entity.EnableCollider(false);
            entity.moveMotor.Clear();
            entity.StartCoroutine(OnFishDie());
            entity.gameObject.layer = 10;
            FishConfig fc = FishConfig.dic[entity.FishTypeId];
            WelteRoSoundCtrler.Instance.PlaySFX(fc.deadSFX);
        }

        IEnumerator OnFishDie()
        {
            entity.moveMotor.Paused(true);
            //播鱼的死亡动画
            entity.fishAnim.PlayDie();

            FishConfig config = FishConfig.dic[entity.FishTypeId];
            if (config.gaintype == (int)GainTypeEnum.coins)
            {
                int nCounCount = _nGainCoin;
                // Coins are spawned only for a positive count. The trophy branch below spawns and
                // adds whatever count is set.
                if (nCounCount > 0)
                {
                    WelteRoScene.Instance._coinGenerator.SpawnCoin(entity.transform.position ,
                                                                     nCounCount ,
                                                                     config.effectType,
                                                                     config.coinSFX,
                                                                     config.Id);
                }
            }
            else
            {
                //纯计数生成
                int nCounCount = _nGainCoin;
                WelteRoScene.Instance._coinGenerator.SpawnTrophy(entity.transform.position,
                                                                   nCounCount,
                                                                   config.coinSFX);
                //更新奖杯
                WelteRoScene.Instance.playerData.AddTrophy(_nGainCoin);

            }

            //等一点时间
            yield return new WaitForSeconds(1.0f);


            // Removal waits for the one-second delay, so the die animation plays before the fish
            // goes away.
            entity.OnThingDestroy();
        }
    }
}
