/*
 * Shows a boss's loot as child sprites of one container. Init lays out item and coin children and
 * pops them out with tweens that all carry the id "BossDropItemSequence", so pause and exit can
 * address them as one group. When BossSpace raises its exit action, the container jumps above the
 * player and a coroutine pulls first the whole container, then each child, onto the player, hiding
 * them on arrival. Pause events are followed only while the object is enabled, and the coroutine
 * waits them out.
 */
using UnityEngine;
using System.Collections;
using CustomET;
using DG.Tweening;
using System.Collections.Generic;
using System;
using PathologicalGames;

namespace SolbeTro
{
    public class BossDropItemsList : MonoBehaviour
    {
        [HideInInspector]
        public DropItemMgr DropItemManager;
        private bool isPause;

        /// <summary>
        /// 蹦出的最小高度
        /// </summary>
        private float minPopupHight = 0.2f;
        /// <summary>
        /// 蹦出的最大高度
        /// </summary>
        private float maxPopupHight = 1f;
        /// <summary>
        /// 最大扩散X距离
        /// </summary>
        private float left = -1.4f;
        /// <summary>
        /// 最大扩散X距离
        /// </summary>
        private float right = 1.4f;

        void OnEnable()
        {
            GameInfo.Instance.IsPauseChangeEvent += PauseEvent;
        }

        void OnDisable()
        {
            GameInfo.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        void PauseEvent(bool pause)
        {
            // Kept for ItemFollowRoleIE, which loops in place while this is true; the tweens are
            // paused separately by transform and by id.
            isPause = pause;
            if (pause)
            {
                transform.DOPause();
                DOTween.Pause("BossDropItemSequence");
            }
            else
            {
                transform.DOPlay();
                DOTween.Play("BossDropItemSequence");
            }
        }

        public void Init(Transform TempItem, Vector3 pos, float radius, int coinCount, int silverCount, params int[] itemIdArray)
        {
            // Activating first makes OnEnable subscribe to pause events before any tween starts.
            this.gameObject.SetActive(true);
            this.transform.position = pos + new Vector3(0, 1.2f, 0);

            // Each Init adds one subscription; ExitSpaceGetDropItemsAction removes one when it
            // runs.
            BossSpace.Instance.ExitSpaceGetDropItemsAction += ExitSpaceGetDropItemsAction;

            for (int i = 0; i < itemIdArray.Length; i++)
            {
                Transform TempItem1;
                // Children are reused by index and TempItem is cloned only when there are more
                // entries than children; the follow coroutine ends by hiding every child, so
                // unused ones stay hidden.
                if (i >= this.transform.childCount)
                {
                    TempItem1 = GameObject.Instantiate(TempItem);
                    TempItem1.SetParent(this.transform);
                }
                else
                    TempItem1 = this.transform.GetChild(i);

                Transform ChipFlag = TempItem1.FindChildByName("ChipFlag");
                TempItem1.gameObject.SetActive(true);
                // The chip marker shows only for items whose config "Type" is "16".
                ChipFlag.gameObject.SetActive(DropItemManager.allItemsList[itemIdArray[i]]["Type"] == "16");//化妆品碎片
                TempItem1.localPosition = Vector3.zero;

                // Item 5 is shown at 0.4 scale, every other item at 0.7.
                if (itemIdArray[i] == 5)
                {
                    TempItem1.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
                else
                {
                    TempItem1.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }

                SpriteRenderer itemSR = TempItem1.GetComponent<SpriteRenderer>();
                SpriteRenderer chipFlagSR = ChipFlag.GetComponent<SpriteRenderer>();

                itemSR.color = new Color(1f, 1f, 1f, 1f);
                chipFlagSR.color = new Color(1f, 1f, 1f, 1f);
                itemSR.sprite = ImageLoad.Instance.NewSprite(DropItemManager.GetItemSprite(itemIdArray[i]));

                // A single item gets no tween and stays at the container centre, 1.2 units above
                // the drop position.
                if (itemIdArray.Length != 1)
                {
                    //先弹出
                    Sequence seq = DOTween.Sequence();
                    seq.SetId("BossDropItemSequence");
                    // Items are spread at even angles: with 4 items the angles are 0, π/2, π and
                    // 3π/2, at a distance between 0.8 and 1.6 radius (1.28 to 2.56 for a radius of
                    // 1.6), over 0.6 to 1.4 s, before falling.
                    seq.Append(TempItem1.DOLocalMove(CalculateAngleToPoint(Vector3.zero, UnityEngine.Random.Range(radius * 0.8f, radius * 1.6f), Mathf.PI * 2 / itemIdArray.Length * i), UnityEngine.Random.Range(0.6f, 1.4f)));
                    seq.Append(TempItem1.DOLocalMoveY(TempItem1.localPosition.y - 5f, 1f).SetEase(Ease.InCubic));
                }
            }
            // Coin children come after the item children, so their index is offset by
            // itemIdArray.Length to avoid overwriting items.
            for (int i = 0; i < coinCount + silverCount; i++)
            {
                Transform TempItem1;
                if (i + itemIdArray.Length >= this.transform.childCount)
                {
                    TempItem1 = GameObject.Instantiate(TempItem);
                    TempItem1.SetParent(this.transform);
                }
                else
                    TempItem1 = this.transform.GetChild(i + itemIdArray.Length);

                Transform ChipFlag = TempItem1.FindChildByName("ChipFlag");
                ChipFlag.gameObject.SetActive(false);
                TempItem1.gameObject.SetActive(true);
                TempItem1.localPosition = Vector3.zero;
                TempItem1.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                SpriteRenderer itemSR = TempItem1.GetComponent<SpriteRenderer>();

                itemSR.color = new Color(1f, 1f, 1f, 1f);

                // The first coinCount entries use the 4040 sprite and the rest use 4000.
                int DropItemID = i < coinCount ? 4040 : 4000;
                itemSR.sprite = ImageLoad.Instance.NewSprite(DropItemManager.GetItemSprite(DropItemID));
                Sequence mySequence = DOTween.Sequence();
                mySequence.SetId("BossDropItemSequence");
                // Each coin waits 0.3 to 1.2 s, rises to a random height between 0.2 and 1 in 0.2
                // s, and drifts sideways to a random X between -1.4 and 1.4.
                float upY = UnityEngine.Random.Range(minPopupHight, maxPopupHight);
                float x = UnityEngine.Random.Range(left, right);
                float delayTime = UnityEngine.Random.Range(0.3f, 1.2f);
                mySequence.Append(TempItem1.DOLocalMoveY(upY, 0.2f).SetDelay(delayTime).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    TempItem1.DOLocalMoveY(-5f, 1f).SetEase(Ease.InCubic).SetId("BossDropItemSequence");
                }));
                mySequence.Join(TempItem1.DOLocalMoveX(x, 0.8f));
            }
        }

        void ExitSpaceGetDropItemsAction()
        {
            // Passing false kills the tweens without completing them, so the drops stay where they
            // had got to before the container is moved.
            DOTween.Kill("BossDropItemSequence", false);
            this.transform.position = RoleController.Instance.transform.position + new Vector3(0, 5f, 0);
            BossSpace.Instance.ExitSpaceGetDropItemsAction -= ExitSpaceGetDropItemsAction;
            // Stopping by name first leaves only one follow coroutine running.
            StopCoroutine("ItemFollowRoleIE");
            StartCoroutine("ItemFollowRoleIE");
        }

        /// <summary>
        /// For 2 s of unpaused fixed steps: the container is lerped per axis toward a point beside
        /// the player until it is within 3 units; after that each child is lerped on its own and
        /// hidden once within 0.4. At a fixed step of 0.02 the X factor is 8 × 0.02 = 0.16 of the
        /// remaining gap per step.
        /// </summary>
        IEnumerator ItemFollowRoleIE()
        {
            yield return new WaitForSeconds(0.8f);
            float followTime = 2f;
            float curTime = 0f;
            bool isMoveParent = true;
            Vector3 followSpeed = new Vector3(8f, 3f, 16f);
            while (curTime < followTime)
            {
                curTime += Time.fixedDeltaTime;
                Vector3 targetPos = RoleController.Instance.transform.position + new Vector3(0.8f, 0.6f, -1);
                if (isMoveParent && Vector3.Distance(this.transform.position, targetPos) < 3)
                {
                    isMoveParent = false;
                }
                if (isMoveParent)
                {
                    Vector3 tempPos;
                    tempPos.x = Mathf.Lerp(this.transform.position.x, targetPos.x, followSpeed.x * Time.fixedDeltaTime);
                    tempPos.y = Mathf.Lerp(this.transform.position.y, targetPos.y, followSpeed.y * Time.fixedDeltaTime);
                    tempPos.z = Mathf.Lerp(this.transform.position.z, targetPos.z, followSpeed.z * Time.fixedDeltaTime);
                    this.transform.position = tempPos;
                }
                else
                {
                    for (int i = 0; i < this.transform.childCount; i++)
                    {
                        if (Vector3.Distance(this.transform.GetChild(i).position, targetPos) < 0.4f)
                        {
                            this.transform.GetChild(i).gameObject.SetActive(false);
                        }
                        if (this.transform.GetChild(i).gameObject.activeInHierarchy)
                        {
                            this.transform.GetChild(i).position = Vector3.Lerp(this.transform.GetChild(i).position, targetPos, 12f * Time.fixedDeltaTime);
                        }
                    }
                }
                yield return new WaitForFixedUpdate();
                // curTime is advanced before this wait, so time spent paused does not count toward
                // the 2 s.
                while (isPause)
                {
                    yield return new WaitForFixedUpdate();
                }
            }
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Disabling the container also runs OnDisable, which drops the pause subscription.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns a point on a circle in the XY plane with z = 0; for example radius 2 and theta
        /// π/2 give center + (0, 2, 0).
        /// </summary>
        Vector3 CalculateAngleToPoint(Vector3 center, float radius, float theta)
        {
            Vector3 pos = new Vector3(center.x + radius * Mathf.Cos(theta),
                center.y + radius * Mathf.Sin(theta),
                0);
            return pos;
        }
    }
}
