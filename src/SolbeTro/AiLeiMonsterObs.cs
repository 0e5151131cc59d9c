/*
 * A monster that fires a volley of flying blades the first time the player enters its trigger
 * outside the boss area. LuanchFlyCutter starts one IERunCutter every half second, cutterCount
 * times. Each run plays the attack animation, waits 0.3 s, spawns a FlyCutter from ItemsPool
 * beside the monster, gives it the damage read in SetData and launches it. Init clears isFired, so
 * a reused instance can fire again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SolbeTro
{
    public class AiLeiMonsterObs : MonsterObs
    {
        public int cutterCount = 4;
        public int flyCutterHurt;
        /// <summary>
        /// Latches after the first volley, so later player contacts start nothing until Init runs
        /// again.
        /// </summary>
        bool isFired;
        float timeRate = 10000;

        public override void Init()
        {
            base.Init();
            isFired = false;
        }

        public override void SetData()
        {
            base.SetData();
            // Blade damage is read from the monster data table by this monster's id, so SetData
            // has to run before a volley for the blades to carry it.
            flyCutterHurt = CsvDataBase<MonsterData>.Instance.GetCutterHurt(id);
        }

        IEnumerator LuanchFlyCutter()
        {
            if (pool == null)
            {
                pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
            }

            // With the default of 4, blades leave roughly 0.3, 0.8, 1.3 and 1.8 seconds after
            // contact.
            for (int i = 0; i < cutterCount; i++)
            {
                StartCoroutine(IERunCutter());
                yield return new WaitForSeconds(0.5f);
            }
        }

        IEnumerator IERunCutter()
        {
            monsterAnimator.Attack();
            yield return new WaitForSeconds(0.3f);
            Transform cutterTran = pool.Spawn("FlyCutter");
            // The blade is parented to the monster's parent, not to the monster, so it does not
            // follow the monster's own tweens.
            cutterTran.parent = transform.parent;
            cutterTran.position = transform.position + new Vector3(-1, 3f, 0);
            FlyCutterObs flyCut = cutterTran.GetComponent<FlyCutterObs>();
            flyCut.hurt = flyCutterHurt;
            flyCut.Launch();
        }

        void OnTriggerEnter(Collider col)
        {
            if (col.CompareTag("Player"))
            {
                // In the boss space no blades are fired and isFired stays unset, so a later
                // contact outside the boss space can still fire.
                if (GameInfo.Instance.isBossSpace)
                {
                    return;
                }
                if (isFired)
                {
                    return;
                }

                StartCoroutine("LuanchFlyCutter");

                isFired = true;
            }
        }
    }
}
