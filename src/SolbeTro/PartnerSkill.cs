/*
 * Carries out the partner's skills. PlaySkill invokes a serialized event whose listeners are the
 * public Skill* methods. Each of them starts with MovePartnerToRightTop: it spawns a trail effect,
 * sets IsMoveToRightTop, tweens the shared OffsetToRole out to x = 3, then calls back with a
 * weapon or prop transform. The spear/firebird path waits for the sensor to report an active
 * obstacle, then fires the weapon plus two clones. The shield/magnet and Leidian/Xieping paths
 * launch a prop that rides beside the role. The drag path registers a handler with RoleController.
 * When each path finishes, it despawns the effect, clears the flag, tweens the offset back to zero
 * and calls RecheckSkill.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;

namespace SolbeTro
{
    public class PartnerSkill : MonoBehaviour
    {
        [SerializeField]
        private PartnerSkillEvent SkillEvent;
        [HideInInspector]
        public PartnerController partnerCtrl;
        /// <summary>
        /// Receives the weapon or prop transform; SkillDragFromPit passes null.
        /// </summary>
        private delegate void CallbackHandle(Transform weapon);
        private SpawnPool effectSp;
        /// <summary>
        /// The trail spawned in MovePartnerToRightTop. The finishing callback despawns it; the
        /// IsSpawned checks skip it if it is already back in the pool.
        /// </summary>
        private Transform moveEffect;
        /// <summary>
        /// While dragging, the role is held this far below the partner: role = partner − (0, 0.3,
        /// 0).
        /// </summary>
        Vector3 rolePosOffest = new Vector3(0, 0.3f, 0);

        public void PlaySkill()
        {
            if (SkillEvent != null)
            {
                SkillEvent.Invoke();
            }
        }

        void OnEnable()
        {
            // Subscribed only while enabled; OnDisable removes the handler.
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        /// <summary>
        /// Pauses or resumes the DOTween tweens aimed at this and the controller's transforms. It
        /// also handles the offset tweens by their id, since DOTween.To tweens have no target.
        /// CreateProp's sequence is targeted at the prop, which is one of these transforms. Every
        /// controller field used here must have been set by Init.
        /// </summary>
        private void PauseEvent(bool isPause)
        {
            if (isPause)
            {
                this.transform.DOPause();
                partnerCtrl.transform.DOPause();

                DOTween.Pause("OffsetToRoleTween");
                partnerCtrl.SpearTran.DOPause();
                partnerCtrl.FireBirdTran.DOPause();
                partnerCtrl.ShieldTran.DOPause();
                partnerCtrl.MagnetTran.DOPause();
                partnerCtrl.XiepingTran.DOPause();
                partnerCtrl.LeidianTran.DOPause();
                partnerCtrl.partner.DOPause();
            }
            else
            {
                this.transform.DOPlay();
                partnerCtrl.transform.DOPlay();

                DOTween.Play("OffsetToRoleTween");
                partnerCtrl.SpearTran.DOPlay();
                partnerCtrl.FireBirdTran.DOPlay();
                partnerCtrl.ShieldTran.DOPlay();
                partnerCtrl.MagnetTran.DOPlay();
                partnerCtrl.XiepingTran.DOPlay();
                partnerCtrl.LeidianTran.DOPlay();
                partnerCtrl.partner.DOPlay();
            }
        }

        private void MovePartnerToRightTop(CallbackHandle callback, Transform weaponOrProp)
        {
            if (effectSp == null)
            {
                effectSp = PoolManager.Pools["ParticlePool"];
            }
            moveEffect = effectSp.Spawn("JN_fire_huoban");
            moveEffect.SetParent(partnerCtrl.transform);
            // Parents the effect to the controller at the model's local position, so it moves with
            // the partner.
            moveEffect.localPosition = partnerCtrl.partner.localPosition;

            // The tween drives OffsetToRole's x to 3 over 2 s, while UpdatePartnerPos keeps
            // rewriting y as long as the flag is set.
            partnerCtrl.IsMoveToRightTop = true;
            DOTween.To(() => partnerCtrl.OffsetToRole,
                x => partnerCtrl.OffsetToRole = x,
                new Vector3(3f, 0, 0), 2f).OnComplete(() =>
                {
                    if (callback != null)
                    {
                        callback(weaponOrProp);
                    }
                }).SetId("OffsetToRoleTween");
        }

        public void SkillThrowSpear()
        {
            // Spear and firebird share the attack path and differ only in the weapon transform.
            MovePartnerToRightTop(CheckObsMons, partnerCtrl.SpearTran);
        }

        public void SkillAttackMonster()
        {
            MovePartnerToRightTop(CheckObsMons, partnerCtrl.FireBirdTran);
        }

        void CheckObsMons(Transform weapon)
        {
            StartCoroutine(CheckObsMonsIE(weapon));
        }

        /// <summary>
        /// Restarts the sweep (the list is cleared) and waits RecheckDuration of unpaused, unhidden
        /// time. It then drops inactive obstacles from the front of the list and attacks when it
        /// reaches an active one. If every entry was inactive, the list ends empty and a new scan
        /// starts.
        /// </summary>
        IEnumerator CheckObsMonsIE(Transform weapon)
        {
            partnerCtrl.skillCheck.Recheck();
            float duration = partnerCtrl.skillCheck.RecheckDuration;
            float curDur = 0;

            while (curDur < duration)
            {
                curDur += Time.deltaTime;
                yield return new WaitForEndOfFrame();

                while (MonoSingletonBase<GameInfo>.Instance.IsPause
                    || partnerCtrl.partnerIsHide)
                {
                    yield return new WaitForEndOfFrame();
                }
            }

            // This wait has no time limit; it ends only when the sensor's OnTriggerEnter adds an
            // entry.
            while (partnerCtrl.skillCheck.ObstaclesList.Count < 1)
            {
                yield return new WaitForEndOfFrame();
            }

            bool gotObs = false;
            while (partnerCtrl.skillCheck.ObstaclesList.Count > 0)
            {
                ObstacleBase obs = partnerCtrl.skillCheck.ObstaclesList[0];
                if (!obs.isActive)
                {
                    partnerCtrl.skillCheck.ObstaclesList.Remove(obs);
                }
                else
                {
                    gotObs = true;
                    AttackObsMonsAcion(weapon);
                    break;
                }
            }
            if (!gotObs)
            {
                CheckObsMons(weapon);
            }
        }

        void AttackObsMonsAcion(Transform weapon)
        {
            partnerCtrl.animatorManager.Attack();

            weapon.gameObject.SetActive(true);
            weapon.SetParent(partnerCtrl.transform);
            // Places the weapon relative to the model while parented, then unparents it. From here
            // on, localPosition is a world position.
            weapon.localPosition = partnerCtrl.partner.localPosition + new Vector3(-3, 3.3f, -0.2f);
            weapon.SetParent(null);

            var prop = weapon.GetComponent<PartnerSkillProp>();
            prop.Init();

            var deltaPos = new Vector3(0.8f, 0, 0);
            // The two clones start 0.8 and 1.6 to the right. They fly 0.1 s and 0.2 s after the
            // original, and each is destroyed on arrival; only the original's completion does
            // damage.
            var DeltaweaponL = Object.Instantiate(weapon);
            DeltaweaponL.GetComponent<PartnerSkillProp>().Init();
            DeltaweaponL.localPosition = weapon.localPosition + deltaPos;

            var DeltaweaponR = Object.Instantiate(weapon);
            DeltaweaponR.GetComponent<PartnerSkillProp>().Init();
            DeltaweaponR.localPosition = weapon.localPosition + deltaPos * 2;

            // The target is 2.5 right of and 1 below the model. y snaps to the first listed
            // obstacle's y + 0.35, so an obstacle at y = 2.0 gives a target y of 2.35.
            var targetPos = partnerCtrl.partner.position + new Vector3(2.5f, -1f, 0);
            if (partnerCtrl.skillCheck.ObstaclesList.Count > 0)
            {
                targetPos = new Vector3(targetPos.x, partnerCtrl.skillCheck.ObstaclesList[0].transform.position.y + 0.35f, targetPos.z);
            }

            weapon.DOMove(targetPos, 0.5f, false).OnComplete(() =>
            {
                // Runs over the list as it stands on arrival. Each entry with a MonsterObs is
                // killed; the others get FinalHit.
                for (int i = 0; i < partnerCtrl.skillCheck.ObstaclesList.Count; i++)
                {
                    MonsterObs monsObs = partnerCtrl.skillCheck.ObstaclesList[i].GetComponent<MonsterObs>();
                    if (monsObs != null)
                    {
                        monsObs.BeKill();
                    }
                    else
                    {
                        ObstacleBase obsBase = partnerCtrl.skillCheck.ObstaclesList[i].GetComponent<ObstacleBase>();
                        if (obsBase != null)
                        {
                            obsBase.FinalHit();
                        }
                    }
                }
                // Five drops at the target. Both effects play 2 right of and 0.35 below it.
                DropItemMgr.Instance.DropItem_specifyItems(targetPos, new int[] { 4000, 4000, 4000, 4000, 4000 });
                ItemEffect.Instance.PlayItemEffect(targetPos + new Vector3(2, -0.35f, 0), "JN_chonjibo2", 0f, false);
                ItemEffect.Instance.PlayItemEffect(targetPos + new Vector3(2, -0.35f, 0), "Sw_xiaoguai", 0f, false);

                if (effectSp == null)
                {
                    effectSp = PoolManager.Pools["ParticlePool"];
                }
                if (effectSp.IsSpawned(moveEffect))
                {
                    effectSp.Despawn(moveEffect);
                }

                // The next cooldown starts as soon as the hit lands.
                partnerCtrl.RecheckSkill();

                // Despawns the weapon's pooled children and parks it back under the controller at
                // the origin.
                weapon.GetComponent<PartnerSkillProp>().Reset();
                weapon.SetParent(partnerCtrl.transform);
                weapon.localPosition = Vector3.zero;

                // The flag is cleared first, so the y offset stops tracking the camera while the
                // tween returns it to zero over 2 s.
                partnerCtrl.IsMoveToRightTop = false;
                DOTween.To(() => partnerCtrl.OffsetToRole,
                    x => partnerCtrl.OffsetToRole = x, new Vector3(0, 0, 0), 2f).SetId("OffsetToRoleTween");
            });
            DeltaweaponL.DOMove(targetPos + deltaPos, 0.5f, false).SetDelay(0.1f).OnComplete(() =>
            {
                Object.Destroy(DeltaweaponL.gameObject);
            });
            DeltaweaponR.DOMove(targetPos + deltaPos * 2, 0.5f, false).SetDelay(0.2f).OnComplete(() =>
            {
                Object.Destroy(DeltaweaponR.gameObject);
            });
        }

        public void SkillCreateShieldOrMagnet()
        {
            // The integer Random.Range excludes its max, so itemType is 1 or 2 with even odds.
            var itemType = Random.Range(1, 3);
            if (itemType == 1)
            {
                MovePartnerToRightTop(CreateProp, partnerCtrl.ShieldTran);
            }
            else
            {
                MovePartnerToRightTop(CreateProp, partnerCtrl.MagnetTran);
            }
        }

        public void SkillCreateLeidOrXiep()
        {
            var itemType = Random.Range(1, 3);
            if (itemType == 1)
            {
                MovePartnerToRightTop(CreateProp, partnerCtrl.LeidianTran);
            }
            else
            {
                MovePartnerToRightTop(CreateProp, partnerCtrl.XiepingTran);
            }
        }

        /// <summary>
        /// Ends the partner's move at once, then launches the prop from the model's world position.
        /// The partner eases back over 2.5 s while the prop flies.
        /// </summary>
        void CreateProp(Transform prop)
        {
            if (effectSp == null)
            {
                effectSp = PoolManager.Pools["ParticlePool"];
            }
            if (effectSp.IsSpawned(moveEffect))
            {
                effectSp.Despawn(moveEffect);
            }

            partnerCtrl.IsMoveToRightTop = false;
            DOTween.To(() => partnerCtrl.OffsetToRole,
                x => partnerCtrl.OffsetToRole = x, new Vector3(0, 0, 0), 2.5f).SetId("OffsetToRoleTween");
            prop.gameObject.SetActive(true);

            prop.position = partnerCtrl.partner.position;
            prop.GetComponent<PartnerSkillProp>().Init();

            var role = RoleController.Instance.transform;
            // The offset is kept relative to the role. x and z follow the role exactly, while y is
            // added to oriY, which drifts toward the role's y at 1·deltaTime per frame, so role
            // jumps are smoothed. The offset first goes to (3.8, 2.5, 0) over 1.5 s, then to
            // (0.05, 0.4, 0) over 2.5 s, ending just above the role.
            var offset = prop.position - role.position;
            float oriY = role.position.y;
            Sequence s = DOTween.Sequence();
            // Targeting the prop lets PauseEvent's prop.DOPause() pause this sequence.
            s.SetTarget(prop);
            s.Append(DOTween.To(() => offset,
                x => offset = x, new Vector3(3.8f, 2.5f, 0), 1.5f));
            s.Append(DOTween.To(() => offset,
                x => offset = x, new Vector3(0.05f, 0.4f, 0), 2.5f));
            s.OnUpdate(() =>
            {
                prop.position = new Vector3(role.position.x + offset.x, oriY + offset.y, role.position.z + offset.z);
                oriY = Mathf.Lerp(oriY, role.position.y, 1f * Time.deltaTime);
                // Once the pooled item under the prop is no longer spawned, the sequence is killed
                // and stopped early. Kill does not fire OnComplete, so PropStopMove runs once
                // either way.
                if (!prop.GetComponent<PartnerSkillProp>().PropEnabled)
                {
                    s.Kill();
                    PropStopMove(prop);
                }
            });
            s.OnComplete(() =>
            {
                PropStopMove(prop);
            });
        }

        /// <summary>
        /// Returns the prop to local (0, 1.1, 0), despawns its children, hides it and starts the
        /// next cooldown.
        /// </summary>
        private void PropStopMove(Transform prop)
        {
            prop.localPosition = new Vector3(0, 1.1f, 0);
            prop.GetComponent<PartnerSkillProp>().Reset();
            prop.gameObject.SetActive(false);
            partnerCtrl.RecheckSkill();
        }

        public void SkillDragFromPit()
        {
            MovePartnerToRightTop(DragRoleCheck, null);
        }

        /// <summary>
        /// The handler runs only when RoleController invokes it with a position ves and an optional
        /// action. The partner flies to the role in 0.5 s, rises to ves.y over 1 s, then moves to
        /// ves.x over 2 s, carrying the role below it on each update. Until then, this skill does
        /// not restart the cooldown.
        /// </summary>
        void DragRoleCheck(Transform tran)
        {
            RoleController.Instance.AddDragFromPitChance(new RoleController.rebornHandle((Vector3 ves, System.Action action) => 
            {
                var partner = partnerCtrl.transform;
                partner.DOMove(
                    RoleController.Instance.transform.position + rolePosOffest, 0.5f, false).OnComplete(() =>
                    {
                        Sequence s = DOTween.Sequence();
                        s.Append(partner.DOMoveY(ves.y, 1));
                        s.Append(partner.DOMoveX(ves.x, 2));
                        s.OnUpdate(() =>
                        {
                            RoleController.Instance.transform.position = partner.position - rolePosOffest;
                        });
                        s.OnComplete(() =>
                        {
                            if (action != null)
                            {
                                action();
                            }
                            partnerCtrl.RecheckSkill();

                            if (effectSp == null)
                            {
                                effectSp = PoolManager.Pools["ParticlePool"];
                            }
                            if (effectSp.IsSpawned(moveEffect))
                            {
                                effectSp.Despawn(moveEffect);
                            }

                            partnerCtrl.IsMoveToRightTop = false;
                            DOTween.To(() => partnerCtrl.OffsetToRole,
                                x => partnerCtrl.OffsetToRole = x, new Vector3(0, 0, 0), 2f).SetId("OffsetToRoleTween");
                        });
                    });  
            }));
            
        }
    }
}
