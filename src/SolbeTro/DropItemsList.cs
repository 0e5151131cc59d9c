/*
 * Plays a drop-and-collect animation for a group of item icons. Init places the object at a spawn
 * point, tweens it to an offset start point and fans its children out on a quarter arc and back.
 * ItemFollowRoleIE then pulls the whole group toward the role and hides it. Children are reused
 * across calls, and new ones are cloned from the given prefab. A GameInfo pause event freezes both
 * the tweens and the follow loop, and when the loop ends the object adds itself to
 * DropItemManager's ReadyToUseContainer for reuse.
 */
using UnityEngine;
using DG.Tweening;
using CustomET;
using System.Collections;
using System.Collections.Generic;

namespace SolbeTro
{
    public class DropItemsList : MonoBehaviour
    {
        /// <summary>
        /// 掉落物品管理器
        /// </summary>
        [HideInInspector]
        public DropItemMgr DropItemManager;

        /// <summary>
        /// 游戏暂停标识
        /// </summary>
        private bool isPause = false;

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the handler attached only
            // while the object is active, so hidden pooled instances do not react to pause
            // changes.
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        private void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        /// <summary>
        /// 暂停事件
        /// </summary>
        /// <param name="pause"></param>
        private void PauseEvent(bool pause)
        {
            isPause = pause;

            if (pause)
            {
                transform.DOPause();
                // The id is shared by every spread sequence built in Init, so this pauses those
                // sequences for all instances at once. DOPause only covers tweens whose target is
                // this transform, such as the move to the start point.
                DOTween.Pause("DropItemSequence");
            }
            else
            {
                transform.DOPlay();
                DOTween.Play("DropItemSequence");
            }
        }

        
        /// <summary>
        /// 设置道具列表参数,开始移动
        /// </summary>
        /// <param name="TempItem">预制件</param>
        /// <param name="pos">出现位置</param>
        /// <param name="radius">运动半径</param>
        /// <param name="itemIdArray">道具列表</param>
        public void Init(Transform TempItem, Vector3 pos, float radius, params int[] itemIdArray)
        {
            // Activation comes first so OnEnable subscribes to pausing and the coroutine started
            // when the move completes runs on an active object.
            gameObject.SetActive(true);
            
            //显示位置为传送点的位置
            transform.position = pos;
            //起点位置在传送点上面，同向上的弧度为30度
            var startPos = pos + new Vector3(3, 1.4f, 0);
            //弧线的中心为起点位置，增加主角到弧线中心的移动，比例和时间可调
            transform.DOMove(startPos, 0.4f).OnComplete(() =>
            {
                // Stopping by name first keeps a second Init call from running two follow loops on
                // the same transform.
                StopCoroutine("ItemFollowRoleIE");
                StartCoroutine("ItemFollowRoleIE");
            });

            //多种道具同时掉落
            for (int i = 0; i < itemIdArray.Length; ++i)
            {
                //重新利用子对象或者实例化预制体
                Transform child;
                // Existing children are reused by index, and a new prefab copy is cloned and
                // parented here only when the list is longer than the child count.
                if (i < transform.childCount)
                {
                    child = transform.GetChild(i);
                }
                else
                {
                    child = GameObject.Instantiate(TempItem);
                    child.SetParent(transform);
                }

                //确认物品是不是棋子
                var chipFlag = child.FindChildByName("ChipFlag");
                child.gameObject.SetActive(true);
                chipFlag.gameObject.SetActive(DropItemManager.allItemsList[itemIdArray[i]]["Type"] == "16");
                // Each reused child is reset to the centre, full opacity and a fresh sprite, which
                // undoes the previous run's spread and fade.
                child.localPosition = Vector3.zero;


                //把道具的大小调小点    2017-3-15
                if (itemIdArray[i] == 5)
                {
                    child.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                }
                else
                {
                    child.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }

                SpriteRenderer icon = child.GetComponent<SpriteRenderer>();
                SpriteRenderer chip = chipFlag.GetComponent<SpriteRenderer>();
                icon.color = new Color(1, 1, 1, 1);
                chip.color = new Color(1, 1, 1, 1);
                icon.sprite = ImageLoad.Instance.NewSprite(
                    DropItemManager.GetItemSprite(itemIdArray[i]));

                // A single item gets no spread animation and stays at the centre until the follow
                // coroutine hides the group.
                if (itemIdArray.Length != 1)
                {
                    var itemPickupSequence = DOTween.Sequence().SetId("DropItemSequence");

                    // Each item takes the middle of its own slice of a quarter arc: with two items
                    // the angles are PI/8 and 3PI/8, or 22.5 and 67.5 degrees. The sequence moves
                    // out in 0.4 s, holds for 0.2 s, returns in 0.4 s and fades icon and chip
                    // together in 0.2 s.
                    itemPickupSequence.Append(child.DOLocalMove(
                        CalculateAngleToPoint(Vector3.zero, radius, Mathf.PI / 2 /
                        (itemIdArray.Length) * (i + 0.5f)), 0.4f));
                    itemPickupSequence.AppendInterval(0.2f);
                    itemPickupSequence.Append(child.DOLocalMove(Vector3.zero, 0.4f));

                    itemPickupSequence.Append(icon.DOColor(
                        new Color(1, 1, 1, 0), 0.2f));
                    itemPickupSequence.Join(chip.DOColor(
                        new Color(1, 1, 1, 0), 0.2f));
                }
            }
            
            
        }

        /// <summary>
        /// 异步跟随角色
        /// </summary>
        /// <returns></returns>
        private IEnumerator ItemFollowRoleIE()
        {

            //等待掉落的弧度动画完毕 再跟随
            yield return new WaitForSeconds(0.2f);

            //自身跟随角色
            var followTime = 0.4f;
            var curTime = 0f;
            while (curTime < followTime)
            {
                // Time advances by one fixed step per pass and only while unpaused. With a 0.02 s
                // step the loop runs 20 times, and a lerp factor of 0.16 per pass leaves about 3
                // percent of the starting distance to the target point.
                curTime += Time.fixedDeltaTime;
                var targetPos = 
                    RoleController.Instance.transform.position + new Vector3(0.8f, 0.6f, -1f);
                
                transform.position = Vector3.Lerp(transform.position, targetPos, 8f * Time.fixedDeltaTime);

                yield return new WaitForFixedUpdate();
                // While paused the loop keeps yielding without moving or counting time.
                while (isPause)
                {
                    yield return new WaitForFixedUpdate();
                }
            }

            //放入掉落物管理器,置为隐藏
            DropItemManager.ReadyToUseContainer.Add(transform);
            // All children are hidden, not just those used in this run. Spare children from an
            // earlier, larger drop therefore stay hidden when the next Init activates only the
            // ones it needs.
            for (int i = 0; i < transform.childCount; ++i)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Returns the point at angle theta, in radians, on a circle of the given radius around
        /// center in the XY plane, with z always zero.
        /// </summary>
        private Vector3 CalculateAngleToPoint(Vector3 center, float radius, float theta)
        {
            Vector3 pos = new Vector3(center.x + radius * Mathf.Cos(theta),
                center.y + radius * Mathf.Sin(theta), 0);
            return pos;
        }
    }
}
