/*
 * Singleton trigger volume that converts the items it touches while active, according to the
 * current ChangeType. StartWave drops it at the role's position, detaches it and slides it along
 * +x with a linear DOTween move, while StartChange keeps it parented to the role at a local offset
 * for a set time; both finish in EndChange, which hides it and reparents it to the role.
 * OnTriggerEnter hands each Item-tagged collider's ItemBase to DealItem, which turns obstacles
 * into coin, silver or score item groups built by GenerateItemGroupByID and pulls them toward the
 * role. Monsters it touches are removed from MonsterCheck's list and counted for missions.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomET;
using PathologicalGames;
using DG.Tweening;
namespace SolbeTro
{
    public class ChangeToCheck : MonoBehaviour
    {
        /// <summary>
        /// Chooses both the sweep distance and duration in StartWave and the conversion branch in
        /// DealItem.
        /// </summary>
        public enum ChangeType
        {
            ToSliver,
            ToCoin,
            ToLove,
            ToScoreGroup,
            ToNone
        }

        /// <summary>
        /// Item-group id spawned when a ToSliver wave converts a non-cutter obstacle.
        /// </summary>
        public int sliverCoinID;
        /// <summary>
        /// Item-group id spawned when a ToCoin wave converts a non-cutter obstacle.
        /// </summary>
        public int goldCoinID;
        /// <summary>
        /// Item-group id for ToScoreGroup conversions; 13 unless set otherwise in the inspector.
        /// </summary>
        public int scoreGroup = 13;

        /// <summary>
        /// Assigned in Start; FlyPathProp reaches the volume through it, so it stays null until
        /// this object's Start has run.
        /// </summary>
        static public ChangeToCheck Instance = null;
        /// <summary>
        /// Current conversion mode, read by DealItem on every trigger hit; set by StartWave or
        /// StartChange.
        /// </summary>
        ChangeType changeType;

        //** 瞬间转动距离
        float changeDistance = 6f;

        //** 瞬间改变时间
        float changeTime = 0.45f;

        /// <summary>
        /// ItemsPool, cached in Start; used to despawn converted obstacles and spawn replacement
        /// items.
        /// </summary>
        SpawnPool itemPool;

        /// <summary>
        /// Last monster found by OnTriggerEnter; DealItem declares its own locals with the same
        /// name.
        /// </summary>
        private MonsterObs monster;

        /// <summary>
        /// The object hides itself right after registering, so the trigger only fires during a wave
        /// or a change.
        /// </summary>
        void Start()
        {
            Instance = this;
            gameObject.SetActive(false);
            itemPool = PoolManager.Pools["ItemsPool"];
        }

        public void StartWave( ChangeType type)
        {
            changeType = type;
            // Parenting to the role and zeroing localPosition snaps the volume onto the role;
            // unparenting then leaves it at that world spot, so the sweep below does not follow
            // the role.
            transform.parent = RoleController.Instance.transform;
            transform.localPosition = new Vector3(0, 0, 0);
            transform.parent = null;
            gameObject.SetActive(true);

            // World position captured before the tween, used for the effect below.
            Vector3 position = transform.position;

            // Distance and time pairs: ToCoin and ToSliver sweep 8 in 0.45, ToLove 14 in 2.8,
            // ToNone and ToScoreGroup 6 in 0.45.
            if(changeType == ChangeType.ToCoin)
            {
                changeDistance = 8f;
                changeTime = 0.45f;
            }
            else if(changeType == ChangeType.ToSliver)
            {
                changeDistance = 8f;
                changeTime = 0.45f;
            }
            else if(changeType == ChangeType.ToLove)
            {
                changeDistance = 14f;
                changeTime = 2.8f;
            }
            else if (changeType == ChangeType.ToNone)
            {
                changeDistance = 6f;
                changeTime = 0.45f;
            }
            else if (changeType == ChangeType.ToScoreGroup)
            {
                changeDistance = 6f;
                changeTime = 0.45f;
            }

            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_MoneyLash);
            ItemEffect.Instance.PlayItemEffect(position, "JN_chonjibo2");
            // Linear move along world +x from the snapped position; for ToLove that is 14 units
            // over 2.8, a steady 5 per unit of time, and EndChange runs on completion.
            transform.DOMove(transform.position + new Vector3(changeDistance, 0, 0), changeTime).SetEase(Ease.Linear).OnComplete(EndChange);
        }

        /// <summary>
        /// Unlike StartWave, the volume stays parented to the role at local offset pos and so moves
        /// with it; Invoke schedules EndChange after time. FlyPathProp passes its path time plus
        /// 0.5.
        /// </summary>
        public void StartChange( Vector3 pos, ChangeType type, float time )
        {
            transform.parent = RoleController.Instance.transform;
            transform.localPosition = pos;
            changeType = type;

            gameObject.SetActive(true);

            Invoke("EndChange", time);
        }

        /// <summary>
        /// Reparenting after hiding keeps the volume attached to the role between uses; StartWave
        /// detaches it again.
        /// </summary>
        void EndChange()
        {
            gameObject.SetActive(false);
            transform.parent = RoleController.Instance.transform;
        }

        void OnTriggerEnter( Collider col )
        {
            // Only Item-tagged colliders count; the item and monster lookups are independent, so a
            // monster collider goes through DealItem and is also removed from the list.
            if (col.CompareTag("Item"))
            {
                ItemBase item;
                if((item = col.transform.FindComponentInParents<ItemBase>()) != null)
                {
                    DealItem(item.transform);
                }
                if ((monster = col.transform.FindComponentInParents<MonsterObs>()) != null)
                {
                    // Removal happens whatever the change type, including ToLove, where DealItem
                    // leaves obstacles alone.
                    MonsterCheck.Instance.RemoveMonsterFromList(monster);
                }
            }
        }

        /// <summary>
        /// Converts the hit item according to changeType. Cutters (CutterObs or FlyCutterObs) are
        /// changed in place into one prop that flies to the role in 0.3; any other obstacle is
        /// counted as a kill, despawned and replaced by a whole item group spawned under its
        /// grandparent and absorbed. Items that don't fit the current mode are left untouched.
        /// </summary>
        public void DealItem( Transform tran )
        {
            switch (changeType)
            {
                case ChangeType.ToCoin:
                    ObstacleBase tempObstacle;
                    if((tempObstacle = tran.GetComponent<ObstacleBase>()) != null)
                    {
                        //if cutter or flycutter, chang it to coin directly.
                        if (tempObstacle.GetComponent<FlyCutterObs>() != null || tempObstacle.GetComponent<CutterObs>() != null)
                        {
                            Transform newCoinProp = tempObstacle.ChangeTo("MiddleCoinProp");
                            newCoinProp.GetComponent<PropsBase>().UseAbsorbAnim(RoleController.Instance.transform, 0.3f);
                        }
                        else
                        {
                            MonsterObs monster = tempObstacle.GetComponent<MonsterObs>();
                            AddKillMonster(monster);
                            itemPool.Despawn(tempObstacle.transform);
                            // Grandparent and position are read after Despawn; the group sits 0.6
                            // above the obstacle for gold, and 2 above in the silver and
                            // score-group cases.
                            AddItemAndAbsorb(goldCoinID, tempObstacle.transform.parent.parent,
                                tempObstacle.transform.position + new Vector3(0f, 0.6f, 0f));
                        }
                    }
                    break;
                case ChangeType.ToSliver:
                    ObstacleBase tempObstacle2;
                    if ((tempObstacle2 = tran.GetComponent<ObstacleBase>()) != null)
                    {
                        //** if cutter or flycutter, chang it to coin directly.
                        if (tempObstacle2.GetComponent<FlyCutterObs>() != null || tempObstacle2.GetComponent<CutterObs>() != null)
                        {
                            Transform newCoinProp = tempObstacle2.ChangeTo("SmallCoinProp");
                            newCoinProp.GetComponent<PropsBase>().UseAbsorbAnim(RoleController.Instance.transform, 0.3f);
                        }
                        else
                        {
                            MonsterObs monster = tempObstacle2.GetComponent<MonsterObs>();
                            AddKillMonster(monster);
                            itemPool.Despawn(tempObstacle2.transform);
                            AddItemAndAbsorb(sliverCoinID, tempObstacle2.transform.parent.parent,
                                tempObstacle2.transform.position + new Vector3(0f, 2f, 0f));
                        }
                    }
                    break;
                case ChangeType.ToLove:
                    ScoreProp tempItem;
                    if ((tempItem = tran.GetComponent<ScoreProp>()) != null)
                    {
                        // ToLove only upgrades small star props; larger score props and obstacles
                        // pass through unchanged.
                        if(tempItem.scorePropType == ScoreProp.ScorePropType.Small_StarIce )
                        {
                            tran.GetComponent<PropsBase>().ChangeTo("MiddleLoveScoreProp");
                        }
                    }
                    break;
                // ToNone removes obstacles without spawning anything, yet still counts monster
                // kills.
                case ChangeType.ToNone:
                    ObstacleBase tempObstacle3;
                    if ((tempObstacle3 = tran.GetComponent<ObstacleBase>()) != null)
                    {
                        AddKillMonster(tempObstacle3.GetComponent<MonsterObs>());
                        tempObstacle3.Recycle();
                    }
                    break;
                case ChangeType.ToScoreGroup:
                    ObstacleBase tempObstacle5;
                    if ((tempObstacle5 = tran.GetComponent<ObstacleBase>()) != null)
                    {
                        if (tempObstacle5.GetComponent<FlyCutterObs>() != null || tempObstacle5.GetComponent<CutterObs>() != null)
                        {
                            Transform newCoinProp = tempObstacle5.ChangeTo("MiddleLoveScoreProp");
                            newCoinProp.GetComponent<PropsBase>().UseAbsorbAnim(RoleController.Instance.transform, 0.3f);
                        }
                        else
                        {
                            MonsterObs monster = tempObstacle5.GetComponent<MonsterObs>();
                            AddKillMonster(monster);
                            itemPool.Despawn(tempObstacle5.transform);
                            AddItemAndAbsorb(scoreGroup, tempObstacle5.transform.parent.parent,
                                tempObstacle5.transform.position + new Vector3(0f, 2f, 0f));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Null or inactive monsters are ignored. SLM plays its death sound and increments
        /// TreadSLMCounts when isTreadMons is set; either cactus size plays its sound and
        /// increments KillCactusCounts; other types do nothing.
        /// </summary>
        void AddKillMonster(MonsterObs monster)
        {
            if (monster != null && monster.isActive)
            {
                if (monster.monsterType == MonsterModel.MonsterType.SLM)
                {
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.Mons_Slm_Die);
                    if (monster.isTreadMons)
                    {
                        GameInfo.Instance.MissionCheck.TreadSLMCounts++;
                    }
                }
                else if (monster.monsterType == MonsterModel.MonsterType.SmallCactus || monster.monsterType == MonsterModel.MonsterType.LargeCactus)
                {
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.Mons_Xrz_Die);
                    GameInfo.Instance.MissionCheck.KillCactusCounts++;
                }
            }
        }

        /// <summary>
        /// Builds the group for ID, puts it under parent at world position pos, and starts a 0.5
        /// absorb toward the role on each direct child that has a PropsBase; deeper descendants are
        /// not visited.
        /// </summary>
        void AddItemAndAbsorb(int ID , Transform parent , Vector3 pos )
        {
            string id = ID.ToString();

            Transform temp = GenerateItemGroupByID(id);
            temp.parent = parent;
            temp.position = pos; 
            for (int i = 0; i < temp.childCount;i++)
            {
                PropsBase tempProp;
                tempProp = temp.GetChild(i).GetComponent<PropsBase>();
                if (tempProp != null)
                {
                    tempProp.UseAbsorbAnim(RoleController.Instance.transform, 0.5f);
                }
            }
        }

        /// <summary>
        /// Creates an empty container GameObject and fills it with pooled items listed for the
        /// group. The list comes from Section.itemCacheTable when the id is cached; otherwise it is
        /// parsed from the ItemGroupData CSV row and is not added to the cache here.
        /// </summary>
        private Transform GenerateItemGroupByID(string ID)
        {
            GameObject newObject;
            newObject = new GameObject();
            // The id goes into the name, e.g. ItemGruopGO:13 for the default scoreGroup.
            newObject.name = "ItemGruopGO:" + ID;

            List<RunSceneElementInfo> infoList;

            // AddItemAndAbsorb turns the int into a string and it is parsed back here, so the
            // value round-trips unchanged.
            int id = int.Parse(ID);

            if (Section.itemCacheTable.Contains(id))
            {
                infoList = (List<RunSceneElementInfo>)Section.itemCacheTable[id];
            }
            else
            {
                string content = CsvDataBase<ItemGroupData>.Instance.GetContent(id);
                infoList = RunScenEelementInfoMgr.ExplainContentStr(content);
            }

            for (int i = 0; i < infoList.Count; i++)
            {
                Transform temp = itemPool.Spawn(infoList[i].prefabName);
                temp.parent = newObject.transform;
                temp.localPosition = infoList[i].pos;
                temp.localRotation = infoList[i].rotate;
                temp.localScale = infoList[i].scale;
                temp.gameObject.SetActive(true);
                ItemOtherInfo.Instance.SetOtherInfoOfTrans(temp, infoList[i].otherInfo);
                // Each child gets its stored local transform, is activated and gets its extra info
                // before Init, so Init sees the final placement; every spawned prefab needs an
                // ItemBase or this call throws.
                temp.GetComponent<ItemBase>().Init();
            }

            return newObject.transform;
        }

    }
}
