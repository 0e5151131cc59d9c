/*
 * A breakable item with hit points. Init restores HP, records the model's rest position and
 * activates the RoadCollider child only when HP is above 1. The first GetItem after Init deals one
 * hit. Each hit drops one silver pickup, adds a coin and then calls CheckHP. CheckHP either shakes
 * the model or, at zero HP, breaks the item. Breaking plays an effect, removes the item from the
 * enlarge-space list, despawns it and pays out a drop that grows with HP.
 */
using CustomET;
using System.Collections;
using UnityEngine;

namespace SolbeTro
{

    public class SpecialSpaceItem : ItemBase
    {

        public enum BreakPSType
        {
            Big,
            Small,
        }



        public Transform model;

        public int HP = 2;

        private int curHP;

        public BreakPSType PsType;

        private Vector3 modelPos;

        /// <summary>
        /// Limits GetItem to one hit per Init. BeAttack can still be called directly for further
        /// hits.
        /// </summary>
        private bool firstGetItem = true;

        private Vector3 shakeDelta = Vector3.zero;

        private float shakeOffset = 0.1f;

        public override void Init()
        {

            base.Init();

            curHP = HP;

            modelPos = model.localPosition;

            firstGetItem = true;

            GameObject col = ExtensionTool.FindChildByName(this.gameObject, "RoadCollider");
            col.SetActive(HP > 1);
        }

        public override void GetItem()
        {
            if (!firstGetItem) return;
            firstGetItem = false;

            BeAttack();
        }

        public void BeAttack()
        {
            curHP--;
            DropItem();
            CheckHP();
        }

        private void DropItem()
        {
            Vector3 v1 = RoleController.Instance.transform.position + new Vector3(2.5f, 2.3f, -7);
            Vector3 v2 = new Vector3(2f, 3.1f, 4.36f);
            PickupItemMgr.Instance.PickupItem_model(PickupItemMgr.ModelName.Silver, v1, v2);

            GameInfo.Instance.AccountCheck.CurCoin++;
        }

        private void BreakDrop(int count)
        {
            // Zero or a negative count drops nothing.
            if (count < 0) return;

            for (int i = 0; i < count; i++)
            {
                Vector3 v1 = RoleController.Instance.transform.position + new Vector3(2.5f, 2.3f, -7);
                // Each coin gets a slightly random launch in X and Y, so the coins spread out.
                Vector3 v2 = new Vector3(Random.Range(1.5f, 2.1f), Random.Range(0.8f, 1.1f), 4.36f);
                PickupItemMgr.Instance.PickupItem_model(PickupItemMgr.ModelName.Silver, v1, v2, 0.3f);

                GameInfo.Instance.AccountCheck.CurCoin++;
            }
        }

        private void BigBreakDrop(int coinCount, int silverCount)
        {
            // A flat 50 coins is credited, whatever the counts passed to the pickup effect.
            GameInfo.Instance.AccountCheck.CurCoin += 50;
            PickupItemMgr.Instance.PickupItem_boss(transform.position + new Vector3(-1f, 2.5f, -7f), coinCount, silverCount, new Vector3(0.8f, 4.1f, 4.36f));
        }


        public void CheckHP()
        {
            if (curHP <= 0)
            {
                BreakItem();

                // Tiers are chosen by the starting HP, not curHP. HP of 5 or more gives the big
                // drop, HP 2–4 gives a scaled coin drop, and HP of 1 or less gives no extra drop.
                // With integer arguments, Random.Range excludes its maximum, so this yields 4–9
                // and 20–39.
                if (HP >= 5)
                {
                    BigBreakDrop(Random.Range(4, 10), Random.Range(20, 40));
                }
                else if (HP >= 2)
                {
                    // For example, HP 3 gives a total of 7, a min of (int)4.9 = 4 and a max of
                    // (int)9.1 = 9, so 4 to 8 coins drop. HP 2 gives 3 to 5 coins.
                    int totalCount = 5 + 2 * (HP - 2);
                    int min = (int)(totalCount * 0.7f);
                    int max = (int)(totalCount * 1.3f);
                    BreakDrop(Random.Range(min, max));
                }
            }
            else
            {
                ShakeItem();
            }

        }

        private void ShakeItem()
        {

            // Stopping the coroutine by name first restarts the shake on each hit instead of
            // running two shakes at once.
            StopCoroutine("ShakeItemIE");
            StartCoroutine("ShakeItemIE");
        }

        private IEnumerator ShakeItemIE()
        {
            float count = 0;
            model.localPosition = modelPos;
            // Shakes for about 0.25 s of smoothed frame time, moving X and Y by up to ±0.1 each
            // frame, then snaps the model back to its rest position.
            while (count <= 0.25f)
            {
                count += Time.smoothDeltaTime;

                shakeDelta.x = Random.Range(-shakeOffset, shakeOffset);
                shakeDelta.y = Random.Range(-shakeOffset, shakeOffset);

                model.localPosition = modelPos + new Vector3(shakeDelta.x, shakeDelta.y, 0);

                yield return new WaitForEndOfFrame();
            }
            model.localPosition = modelPos;
            shakeDelta = Vector3.zero;
        }

        /// <summary>
        /// 破碎
        /// </summary>
        private void BreakItem()
        {

            if (PsType == BreakPSType.Big)
            {
                ItemEffect.Instance.PlayItemEffect(transform.position + new Vector3(1, 1, -1.8f), "SW_ICE_efect(b)");

            }
            else if (PsType == BreakPSType.Small)
            {

                ItemEffect.Instance.PlayItemEffect(transform.position + new Vector3(1, 1, -1.8f), "SW_ICE_efect(s)");
            }


            EnlargeSpaceCheck.Instance.RemoveSSItemFromList(this);

            // Only an active item is despawned. The inherited pool reference is filled from
            // ItemsPool when it is empty.
            if (this.transform.gameObject.activeInHierarchy)
            {
                if (pool == null)
                {
                    pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
                }
                pool.Despawn(transform);
            }

        }
    }
}
