/*
 * Drives pickup animations that fly items from where they appear to a point offset from the
 * camera. These are sprite icons cloned from a TempItem child and reused through
 * ReadyToUseContainer, spinning coin models spawned from the ItemsPool pool, and a burst of coins
 * for a boss. Each flight tweens an offset from the camera and writes camera position plus offset
 * on every update, so items keep their path while the camera moves. Recycle coroutines count only
 * unpaused fixed steps, and every tween carries the PickupItem id so the pause event can stop them
 * together. Awake must run first, since it sets Instance, the lists, the child references and the
 * item table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using CustomET;

namespace SolbeTro
{
    public class PickupItemMgr : MonoBehaviour
    {
        /// <summary>
        /// Selects the pool prefab in PickupItem_model: Gold spawns MiddleCoinProp and Silver
        /// spawns SmallCoinProp.
        /// </summary>
        public enum ModelName
        {
            Gold,
            Silver
        }

        public static PickupItemMgr Instance;

        /// <summary>
        /// 回收池
        /// </summary>
        [HideInInspector]
        public List<Transform> ReadyToUseContainer;

        /// <summary>
        /// 物品总表
        /// </summary>
        [HideInInspector]
        public Dictionary<int, Dictionary<string, string>> allItemsList;

        /// <summary>
        /// 当前存在的模型列表
        /// </summary>
        [HideInInspector]
        public List<Transform> PickupCoinModelList;


        /// <summary>
        /// 预制体道具
        /// </summary>
        private Transform TempItem;

        /// <summary>
        /// 道具元素列表容器
        /// </summary>
        private Transform ItemsListContainer;

        /// <summary>
        /// 对象池
        /// </summary>
        private SpawnPool itemSp;
        /// <summary>
        /// Local ranges in which PickupItem_boss scatters coins around the boss position: y from
        /// -1.6 to 1.6 and x from -1.8 to 1.8.
        /// </summary>
        private float minPopupHight = -1.6f;
        private float maxPopupHight = 1.6f;

        private float left = -1.8f;
        private float right = 1.8f;
       
        private void Awake()
        {
            Instance = this;
            ReadyToUseContainer = new List<Transform>();
            PickupCoinModelList = new List<Transform>();
            TempItem = transform.FindChildByName("TempItem");
            ItemsListContainer = transform.FindChildByName("ItemsListContainer");
            
            //获取道具配置
            allItemsList = ConfigData.Instance.ItemConfig;
        }

        private void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }

        private void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent  -= PauseEvent;
        }

        /// <summary>
        /// 暂停事件
        /// </summary>
        /// <param name="ispause"></param>
        private void PauseEvent(bool ispause)
        {
            // Pausing and resuming go by id, so every tween tagged PickupItem by the methods below
            // is affected, including the endless coin rotations.
            if (ispause)
            {
                DOTween.Pause("PickupItem");
            }
            else
            {
                DOTween.Play("PickupItem");
            }
        }

        /// <summary>
        /// Icon道具收集动画
        /// </summary>
        /// <param name="itemId">道具Id</param>
        /// <param name="itemPos">道具出现的位置</param>
        /// <param name="CameraOffset">相机跟随偏移</param>
        /// <param name="moveTime">移动动画的时长</param>
        public void PickupItem_Icon(int itemId, Vector3 itemPos, Vector3 CameraOffset, float moveTime = 0.5f)
        {
            //重用或创建
            Transform item;
            // Takes the first spare icon. A new clone is made only when the list is empty, so the
            // number of icons grows only to the most shown at once.
            if (ReadyToUseContainer.Count > 0)
            {
                item = ReadyToUseContainer[0];
                ReadyToUseContainer.Remove(item);
            }
            else
            {
                item = GameObject.Instantiate(TempItem);
                item.SetParent(ItemsListContainer);
            }

            //确认物品是不是棋子
            var chipFlag = item.FindChildByName("ChipFlag");
            item.gameObject.SetActive(true);
            chipFlag.gameObject.SetActive(allItemsList[itemId]["Type"] == "16");
            item.localPosition = Vector3.zero;


            //把道具的大小调小点    2017-3-15
            if (itemId == 5)
            {
                item.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
            else
            {
                item.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }

            SpriteRenderer icon = item.GetComponent<SpriteRenderer>();
            SpriteRenderer chip = chipFlag.GetComponent<SpriteRenderer>();
            icon.color = new Color(1, 1, 1, 1);
            chip.color = new Color(1, 1, 1, 1);
            icon.sprite = ImageLoad.Instance.NewSprite(
                GetItemSprite(itemId));
            item.position = itemPos;

            //小图标相当正值主角的偏移量
            Vector3 curOffet = item.position - CameraFollow.instace.transform.position;

            // Recycling runs on its own clock, lasting moveTime, so the icon is hidden and queued
            // again at about the time it has shrunk to zero.
            StartCoroutine(RecycleIconItem(item, moveTime));

            //道具飞动画
            DOTween.To(() =>
            {
                return curOffet;
            },
            x =>
            {
                curOffet = x;
            },
            CameraOffset, moveTime).OnUpdate(() =>
            {
                item.position = CameraFollow.instace.transform.position + curOffet;
            }).SetId("PickupItem");

            item.DOScale(Vector3.zero, moveTime).SetEase(Ease.InQuint).SetId("PickupItem");
        }

        /// <summary>
        /// 回收icon游戏对象
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private IEnumerator RecycleIconItem(Transform item, float dur)
        {
            float curTime = 0;
            while (curTime < dur)
            {
                yield return new WaitForFixedUpdate();
                curTime += Time.fixedDeltaTime;
                // Pausing stops this count just as it stops the PickupItem tweens, so the hide
                // still lines up with the end of the flight.
                while (MonoSingletonBase<GameInfo>.Instance.IsPause)
                {
                    yield return new WaitForFixedUpdate();
                }
            }

            // Hidden icons go to the end of the list, while reuse takes from the front.
            item.gameObject.SetActive(false);
            ReadyToUseContainer.Add(item);
        }

        /// <summary>
        /// 根据ID获取道具成就图片
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetItemSprite(int id)
        {
            // An unknown id logs an error and returns null, and that null is passed on to the
            // sprite loader.
            if (allItemsList.ContainsKey(id))
            {
                return allItemsList[id]["Icon"];
            }
            Debug.LogError("no icon that ItemId = " + id);
            return null;
        }

        /// <summary>
        /// 模型道具收集动画
        /// </summary>
        /// <param name="modelName">模型名称</param>
        /// <param name="itemPos">道具出现的位置</param>
        /// <param name="CameraOffset">相机跟随偏移</param>
        /// <param name="moveTime">移动动画的时长</param>
        public void PickupItem_model(ModelName modelName, Vector3 itemPos, Vector3 CameraOffset, float moveTime = 0.5f)
        {
            // Coin models appear only at quality level 8 or above; below that the call does
            // nothing.
            if (QualitySetting.QualityLevel < 8)
            {
                return;
            }

            // The pool is looked up on first use and then cached; PickupItem_boss does the same.
            if (itemSp == null)
            {
                itemSp = PathologicalGames.PoolManager.Pools["ItemsPool"];
            }

            // Once more than 15 models are tracked, a random one from indices 0 to 6 is evicted,
            // because the integer Random.Range excludes its upper bound. Its tweens are killed and
            // it is despawned if still spawned, so the list holds at most 16 after the add below.
            if (PickupCoinModelList.Count > 15)
            {
                var item = PickupCoinModelList[Random.Range(0, 7)];
                if (itemSp.IsSpawned(item))
                {
                    itemSp.Despawn(item);
                }
                item.DOKill();
                PickupCoinModelList.Remove(item);
            }

            Transform model = null;

            switch (modelName)
            {
                case ModelName.Gold:
                    model = itemSp.Spawn("MiddleCoinProp");
                    break;
                case ModelName.Silver:
                    model = itemSp.Spawn("SmallCoinProp");
                    break;
            }

            if (model == null)
            {
                Debug.LogError(string.Format("Spawn model \"{0}\" error.", modelName));
                return;
            }

            PickupCoinModelList.Add(model);

            model.GetComponent<CoinProp>().HideCollider();
            model.SetParent(ItemsListContainer);
            model.position = itemPos;

            //小图标相对正值主角的偏移量
            Vector3 curOffet = model.position - CameraFollow.instace.transform.position;

            StartCoroutine(RecycleModelItem(model, moveTime));

            // SetTarget ties the sequence to the model, so model.DOKill in eviction or in
            // RecycleModelItem also stops the flight.
            Sequence animSequence = DOTween.Sequence().SetTarget(model);
            // First step: for 30 percent of moveTime the coin drifts from its start offset by a
            // random 0.5 to 1.2 right and 0.1 to 0.3 up. Second step: over the full moveTime it
            // moves to that offset with z zeroed, plus CameraOffset.
            animSequence.Append(DOTween.To(() =>
            {
                return curOffet;
            },
                 x =>
                 {
                     curOffet = x;
                 },
            curOffet + new Vector3(Random.Range(0.5f, 1.2f), Random.Range(0.1f, 0.3f)),
            moveTime * 0.3f).SetEase(Ease.Linear).OnUpdate(() =>
            {
                model.position = CameraFollow.instace.transform.position + curOffet;
            }).SetId("PickupItem"));

            animSequence.Append(DOTween.To(() =>
            {
                return curOffet;
            },
              x =>
              {
                  curOffet = x;
              },
            new Vector3(curOffet.x, curOffet.y, 0) + CameraOffset, moveTime).SetEase(Ease.Linear).OnUpdate(() =>
            {
                model.position = CameraFollow.instace.transform.position + curOffet;
            }).SetId("PickupItem"));

            // Speed-based rotation at 360 times 1.5 to 3 degrees per second gives 1.5 to 3 turns
            // per second, looping until the tween is killed.
            model.DORotate(new Vector3(0, 360, 0), 360 * Random.Range(1.5f, 3f), RotateMode.FastBeyond360).SetSpeedBased(true)
                .SetLoops(-1, LoopType.Restart).SetId("PickupItem");
        }

        /// <summary>
        /// 回收模型
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private IEnumerator RecycleModelItem(Transform item, float dur)
        {
            float curTime = 0;
            // The loop also ends early once the item is no longer active in the hierarchy, for
            // example after it was evicted and despawned elsewhere.
            while (curTime < dur && item.gameObject.activeInHierarchy)
            {
                yield return new WaitForFixedUpdate();
                curTime += Time.fixedDeltaTime;
                while (MonoSingletonBase<GameInfo>.Instance.IsPause)
                {
                    yield return new WaitForFixedUpdate();
                }
            }

            item.DOKill();
            // Both the removal and the despawn are guarded, so an item already evicted from the
            // list or returned to the pool is not handled twice.
            if (PickupCoinModelList.Contains(item))
            {
                PickupCoinModelList.Remove(item);
            }
            if (itemSp.IsSpawned(item))
            {
                itemSp.Despawn(item);
            }
        }


        /// <summary>
        /// boss掉落金币效果
        /// </summary>
        /// <param name="bossPos"></param>
        /// <param name="glodCount"></param>
        /// <param name="silverCount"></param>
        public void PickupItem_boss(Vector3 bossPos, int glodCount, int silverCount, Vector3 CameraOffset)
        {
            if (itemSp == null)
            {
                itemSp = PathologicalGames.PoolManager.Pools["ItemsPool"];
            }

            //所有生成的金币掉落设置到ItemListContainer中，运动都是相对位置的运动
            ItemsListContainer.position = bossPos;
            //小图标相对正值主角的偏移量
            Vector3 curOffet = ItemsListContainer.position - CameraFollow.instace.transform.position;


            //生成所有的金币物体
            for (int i = 0; i < glodCount + silverCount; i++)
            {
                // Indices below glodCount spawn gold coins and the rest spawn silver: with 3 gold
                // and 2 silver, indices 0 to 2 get MiddleCoinProp and 3 and 4 get SmallCoinProp.
                // Boss coins are not added to PickupCoinModelList, so the 15-model limit does not
                // apply to them.
                Transform item;
                if (i < glodCount)
                {
                    item = itemSp.Spawn("MiddleCoinProp");
                }
                else
                {
                    item = itemSp.Spawn("SmallCoinProp");
                }

                item.SetParent(ItemsListContainer);
                item.gameObject.SetActive(true);
                // Each coin starts at unit scale at the container origin, which is the boss
                // position.
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;

                float yPos = Random.Range(minPopupHight, maxPopupHight);
                float xPos = Random.Range(left, right);
                float delay = Random.Range(0f, 0.4f);

                // The 1.2 s covers the 0.8 s scatter plus the 0.4 s group flight below.
                StartCoroutine(RecycleModelItem(item, 1.2f));

                //Bomb效果：先在一定范围内不规律的弹跳几下，最后再下落
                Sequence moveSequence = DOTween.Sequence().SetId("PickupItem");

                // After a random delay of up to 0.4 s the coin moves to its random height in 0.2
                // s, and a separate 0.6 s tween then drops it 3 units. The sideways move runs for
                // 0.8 s alongside.
                moveSequence.Append(item.DOLocalMoveY(yPos, 0.2f).SetEase(Ease.OutCubic).SetDelay(delay)
                .OnComplete(() =>
                {
                    item.DOLocalMoveY(yPos - 3f, 0.6f).SetEase(Ease.InCubic).SetId("PickupItem");
                }));

                moveSequence.Join(item.DOLocalMoveX(xPos, 0.8f));

                // Each coin's sequence also holds the container at camera position plus offset, so
                // the group stays in place on screen during the scatter.
                moveSequence.OnUpdate(() =>
                {
                    ItemsListContainer.position = CameraFollow.instace.transform.position + curOffet;
                });
                item.DORotate(new Vector3(0, 360, 0), 360 * Random.Range(1.5f, 3f), RotateMode.FastBeyond360).SetSpeedBased(true)
                .SetLoops(-1, LoopType.Restart).SetId("PickupItem");

            }

            //道具整体飞动画
            DOTween.To(() =>
            {
                return curOffet;
            },
                  x =>
                  {
                      curOffet = x;
                  },
            CameraOffset, 0.4f).SetEase(Ease.Linear).SetDelay(0.8f).OnUpdate(() =>
            {
                // After 0.8 s the shared offset tweens to CameraOffset in 0.4 s, carrying the
                // container and every coin in it toward the camera target at once.
                ItemsListContainer.position = CameraFollow.instace.transform.position + curOffet;
            }).SetId("PickupItem");
        }
    }
}
