/*
 * Runs the player role's active skill and its timed power-ups. Init reads the cooldown and skill
 * level from the role context and starts a one-second opening cooldown. CheckSkill or AutoSkill
 * then launch the PlaySkill coroutine and restart the full cooldown, and both cooldowns report
 * progress to the skill button through UpdateRoleSkillCD. The Leidian, Tianshen, Beikeng,
 * role-change and hp-recovery effects each keep their own IEnumeratorUtil component, created on
 * first use and reused after; they toggle flags in GameInfo, particles in RoleController and kill
 * zones in KillHelperCheck. The distance-based Beikeng instead listens to
 * GameInfo.DistanceChangeEvent until the run has covered the requested distance.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;

namespace SolbeTro {
	public class RoleSkill : MonoBehaviour {
	
		private float skillCoolingTime;
		/// <summary>
		/// Seconds counted so far in the running cooldown; it is reset to 0 whenever a cooldown
		/// starts.
		/// </summary>
		private float curSkillTime;
		/// <summary>
		/// Only a finished cooldown coroutine sets this to true, and CheckSkill fires only while it
		/// is true unless told to ignore it.
		/// </summary>
		private bool skillEnabled = false;
	    private int skillLevel;
        /// <summary>
        /// Lets the death Beikeng run at most once between calls to Init.
        /// </summary>
        private bool deathBeikengPlayed = false;
	
		private SpawnPool psSp;

		/// <summary>
		/// 雷电危机
		/// </summary>
		private IEnumeratorUtil LeidianIE;

		/// <summary>
		/// 天神护法
		/// </summary>
		private IEnumeratorUtil TianshenIE;

		/// <summary>
		/// 贝壳护身符
		/// </summary>
		private IEnumeratorUtil BeikengIE;
	    /// <summary>
	    /// These three hold the distance the current Beikeng run must cover, the GameInfo distance
	    /// when it began, and the action to call when it is reached; each call to
	    /// PlayDistanceBeikeng overwrites all three.
	    /// </summary>
	    private float totalBeikengDis;
	    private float startBeikengDis;
	    private System.Action disBeikengCallback;

		/// <summary>
		/// Role of the most recent ChangeToOtherRole call; an earlier change's ending restores the
		/// role only if this still matches it.
		/// </summary>
		private ChangeRoleName curChangeName;
	    private IEnumeratorUtil ChangeRoleIE;

	    /// <summary>
	    /// Starts false, so tread healing stays off until the ResetRecoverHpCool timer has finished
	    /// once.
	    /// </summary>
	    private bool recoverHpEnabled;
	    private IEnumeratorUtil recoverHpIE;

		/// <summary>
		/// Must run before any skill call, since it fetches the particle pool that PlaySkill and
		/// the effects spawn from; it returns itself for chaining.
		/// </summary>
		public RoleSkill Init() {
			skillCoolingTime = MonoSingletonBase<ContextMgr>.Instance.Role.SkillColdTime;
		    skillLevel = MonoSingletonBase<ContextMgr>.Instance.Role.SkillCount;
			skillEnabled = false;
		    deathBeikengPlayed = false;
			curSkillTime = 0f;
			psSp = PoolManager.Pools["ParticlePool"];
			// Shows the button as fully cooling before the one-second opening wait begins.
			GameUIControl.Instance.UpdateRoleSkillCD(1f);
			StartCoroutine("FirstCoolingTimeIE");
		    return this;
		}

		/// <summary>
		/// Restarts the full cooldown from zero and blocks the skill until it ends, also cancelling
		/// the opening cooldown if it is still running. The string overloads of Start/StopCoroutine
		/// are used so these coroutines can be stopped by name.
		/// </summary>
		public void ResetSkillCoolingTime() {
			curSkillTime = 0f;
			skillEnabled = false;
			StopCoroutine("FirstCoolingTimeIE");
			StopCoroutine("SkillCoolingTimeIE");
			StartCoroutine("SkillCoolingTimeIE");
		}

		public void AutoSkill() {
			StartCoroutine("AutoSkillCheckObsIE");
		}

		// 自动放技能
		private IEnumerator AutoSkillCheckObsIE() {
			// Polls once per physics step until at least one obstacle is listed; this path ignores
			// skillEnabled.
			while(ObsCheck.Instance.ObstacleList.Count < 1) {
				yield return new WaitForFixedUpdate();
			}
			// Stopping any running PlaySkill first keeps two skill sequences from overlapping.
			StopCoroutine("SkillCoolingTimeIE");
			StopCoroutine("PlaySkill");
			StartCoroutine("PlaySkill");
			ResetSkillCoolingTime();
		}

		// 手动放技能
		public bool CheckSkill(bool ignoreCooling = false) {
			// ignoreCooling lets a caller fire the skill during cooldown; either way a pending
			// AutoSkill wait is cancelled so it cannot fire the skill a second time.
			if(skillEnabled || ignoreCooling) {
				StopCoroutine("AutoSkillCheckObsIE");
				StopCoroutine("SkillCoolingTimeIE");
				StopCoroutine("PlaySkill");
				StartCoroutine("PlaySkill");
				ResetSkillCoolingTime();
				return true;
			} else {
				Debug.Log("技能未冷却 curtime: " + curSkillTime);
				return false;
			}
		}

		// 播放技能
		IEnumerator PlaySkill() {
			// 二阶角色技能等级固定为4
			if( RoleController.Instance.CurRoleId !=
				Singleton<RoleModel>.Instance.CurRoleId)
			{
				skillLevel = 4;
			} else {
				// Otherwise the level is re-read from the role context on every play, so a change
				// made after Init takes effect here.
				skillLevel = MonoSingletonBase<ContextMgr>.Instance.Role.SkillCount;
			}
			// The kill zone grows with level: at level 2 the call gets 0.2 + 0.3 × 2 = 0.8 and 4 +
			// 2 = 6; at level 4 it gets 1.4 and 8.
			KillHelperCheck.Instance.KillHelperTrriger(0.2f + 0.3f * skillLevel, 4 + skillLevel, new Vector3(0.3f, 4f, 4f), true);
			// One dash per level, 0.3 s apart. Each dash effect flies 3 units forward and 1 up
			// over 0.3 s, then spawns the role's skill effect at local (4.5, 1). That effect is
			// detached so it stays in place while the role moves on, is despawned after 4 s, and
			// drops the five listed items just behind and below it.
			for(int i = 0; i < skillLevel; i ++) {
				Transform dashPs = psSp.Spawn("JN_bisha_fenxing");
				dashPs.SetParent(transform);
				dashPs.localPosition = new Vector3(0, 0, 0);
                StartCoroutine(DespawnPSIE(dashPs, 0.3f));
                dashPs.DOBlendableLocalMoveBy(new Vector3(3f, 1f, 0f), 0.3f).OnComplete(() => {
                    // The effect name comes from RoleList indexed by CurRoleId - 1, so role ids
                    // count from 1.
                    Transform jianliuPs = psSp.Spawn(Singleton<RoleModel>.Instance.RoleList[RoleController.Instance.CurRoleId - 1].SkillEffectName);
                    jianliuPs.SetParent(transform);
                    jianliuPs.localPosition = new Vector3(4.5f, 1f, 0f);
					jianliuPs.SetParent(null);
                    StartCoroutine(DespawnPSIE(jianliuPs, 4f));
					DropItemMgr.Instance.DropItem_specifyItems(jianliuPs.position - new Vector3(2f, 0.5f), new int[] { 4000, 4000, 4000, 4000, 4000 });
                });
                yield return new WaitForSeconds(0.3f);
			}
		}

        /// <summary>
        /// Despawns a pooled effect after delay seconds, skipping it if the pool no longer counts
        /// it as spawned.
        /// </summary>
        private IEnumerator DespawnPSIE(Transform psTran, float delay = 0.5f) {
            yield return new WaitForSeconds(delay);
            if(psSp.IsSpawned(psTran)) {
                // 为了不在SpawnPool的目录里得设置parent挂在RoleSkill上面
                psTran.SetParent(transform);
                psSp.Despawn(psTran);
            }
        }

		/// <summary>
		/// Opening cooldown of one second: time advances by one fixed step per physics frame and
		/// the button shows the remaining share, e.g. 0.5 after half a second. While the game is
		/// paused, the loop waits without adding time.
		/// </summary>
		IEnumerator FirstCoolingTimeIE() {
			while(curSkillTime < 1f) {
				yield return new WaitForFixedUpdate();
				curSkillTime += Time.fixedDeltaTime;
				GameUIControl.Instance.UpdateRoleSkillCD(1f - curSkillTime / 1f);
				while(MonoSingletonBase<GameInfo>.Instance.IsPause) {
					yield return new WaitForFixedUpdate();
				}
			}
			GameUIControl.Instance.UpdateRoleSkillCD(0f);
			skillEnabled = true;
            Debug.Log("角色技能冷却");
		}

		/// <summary>
		/// Counts the same way as the opening cooldown but over skillCoolingTime: with 10 s total
		/// and 2.5 s passed, the button shows 1 - 2.5 / 10 = 0.75.
		/// </summary>
		IEnumerator SkillCoolingTimeIE() {
			while(curSkillTime < skillCoolingTime) {
				yield return new WaitForFixedUpdate();
				curSkillTime += Time.fixedDeltaTime;
				GameUIControl.Instance.UpdateRoleSkillCD(1f - curSkillTime / skillCoolingTime);
				while(MonoSingletonBase<GameInfo>.Instance.IsPause) {
					yield return new WaitForFixedUpdate();
				}
			}
			GameUIControl.Instance.UpdateRoleSkillCD(0f);
			skillEnabled = true;
            Debug.Log("角色技能冷却");
		}

		/// <summary>
		/// 红慌
		/// </summary>
	    public void PlayHongHuang(bool whitparticle = true) {
	        // A one-shot kill zone of fixed size, unlike PlaySkill's level-scaled one;
	        // whitparticle only controls the RoleController effect.
	        KillHelperCheck.Instance.KillHelperTrriger(0.8f, 6, new Vector3(0.3f, 2.8f, 2.8f), false);
	        if (whitparticle) {
                RoleController.Instance.PlayHonghuangParticle();
            }
	    }

		// 播放雷电危机
		public void PlayLeidian(float duration = 10f) {
			if(LeidianIE == null) {
				// This timer component lives on the GameInfo object rather than on this one; like
				// the others, it is created once and then reused.
				LeidianIE = MonoSingletonBase<GameInfo>.Instance.gameObject.AddComponent<IEnumeratorUtil>();
			}
			// The first action turns the Leidian state on, resets the attack animation and widens
			// the normal kill box; the last action turns the state off and clears the box with
			// zero vectors.
			LeidianIE.StartUtilCoroutine(duration, 0, () => {
				MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsLeidianFuti = true;
				RoleController.Instance.PlayLeidianParticle(true);
	            RoleController.Instance.animatorManager.ResetAttackState();
	            RoleController.Instance.animatorManager.LeidianActivate();
	            // 尺寸 碰撞框
	            MonsterCheck.Instance.ResetNormalKillColCheck(new Vector3(2.8f, -0.77f, 0),new Vector3(5.6f, 1.516f, 0.4f));
			}, null, () => {
				MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsLeidianFuti = false;
				RoleController.Instance.PlayLeidianParticle(false);
	            RoleController.Instance.animatorManager.ResetAttackState();
	            MonsterCheck.Instance.ResetNormalKillColCheck(default(Vector3), default(Vector3));
			}, false);
		}

	    public void LiedianAttackEffect() {
			// Uses the same fly-then-burst pattern as a PlaySkill dash, but with a fixed effect, a
			// lower arc, and the burst despawned after the default 0.5 s.
			Transform dashPs = psSp.Spawn("JN_leidi_feixing");
			dashPs.SetParent(transform);
			dashPs.localPosition = Vector3.zero;
	        StartCoroutine(DespawnPSIE(dashPs, 0.3f));
	        dashPs.DOBlendableLocalMoveBy(new Vector3(3f, 0.4f, 0f), 0.3f).OnComplete(() => {
	            Transform jianliuPs = psSp.Spawn("JN_leidi_baoza");
	            jianliuPs.SetParent(transform);
	            jianliuPs.localPosition = new Vector3(4.5f, 0.4f, 0f);
				jianliuPs.SetParent(null);
	            StartCoroutine(DespawnPSIE(jianliuPs));
	        });
	    }

		// 播放天神护法
		public void PlayTianshen(float duration = 10f) {
			if(TianshenIE == null) {
				TianshenIE = gameObject.AddComponent<IEnumeratorUtil>();
			}
			TianshenIE.StartUtilCoroutine(duration, 0, () => {
				MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsTianshenFuti = true;
				RoleController.Instance.PlayTianshenParticle(true);
			}, null, () => {
				MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsTianshenFuti = false;
				RoleController.Instance.PlayTianshenParticle(false);
			}, false);
		}

		// 播放贝壳护身符
		public void PlayBeikeng(float duration = 10f) {
            if (BeikengIE == null) {
                BeikengIE = gameObject.AddComponent<IEnumeratorUtil>();
            }
            // Timed form of the Beikeng: it turns the fly particles and a persistent kill trigger
            // on, then turns both off through KillHelperCheck.Reset.
            BeikengIE.StartUtilCoroutine(duration, 0, () => {
                RoleController.Instance.FlyParticle(true);
                KillHelperCheck.Instance.PersistentKillTrriger(1.5f, new Vector3(0.3f, 2.8f, 2.8f));
            }, null, () => {
                RoleController.Instance.FlyParticle(false);
                KillHelperCheck.Instance.Reset();
            }, true);
		}

        /// <summary>
        /// Distance form: the effect stays on until GameInfo reports that the run has moved
        /// distance further than it has now. Removing the handler before adding it keeps a repeated
        /// call from subscribing twice.
        /// </summary>
        public void PlayDistanceBeikeng(float distance, System.Action callback = null) {
            RoleController.Instance.FlyParticle(true);
            KillHelperCheck.Instance.PersistentKillTrriger(1.5f, new Vector3(0.3f, 2.8f, 2.8f));
            disBeikengCallback = callback;
            totalBeikengDis = distance;
            startBeikengDis = MonoSingletonBase<GameInfo>.Instance.Distance;
            MonoSingletonBase<GameInfo>.Instance.DistanceChangeEvent -= CheckBeikengDistance;
            MonoSingletonBase<GameInfo>.Instance.DistanceChangeEvent += CheckBeikengDistance;
        }

        private void CheckBeikengDistance(float dis) {
            // E.g. a run started at 250 with 1000 to go ends once dis reaches 1250; the handler
            // then unsubscribes itself, so the callback runs once.
            if(dis - startBeikengDis >= totalBeikengDis) {
                RoleController.Instance.FlyParticle(false);
                KillHelperCheck.Instance.Reset();
                if(disBeikengCallback != null) {
                    disBeikengCallback();
                }
                MonoSingletonBase<GameInfo>.Instance.DistanceChangeEvent -= CheckBeikengDistance;
            }
        }

        /// <summary>
        /// Returns false in common fights or without the Beiken_start bonus. Otherwise it raises
        /// run speed by 20 % (10 becomes 12) for 1000 distance, then restores the saved speed.
        /// </summary>
        public bool CheckStartGameBeikeng() {
            if (GlobalVarMgr.CurFightType == FightType.common) {
                return false;
            }
            if (!MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Beiken_start)) {
                return false;
            }
            MonoSingletonBase<GameInfo>.Instance.tmpRunSpeed = MonoSingletonBase<GameInfo>.Instance.curRunSpeed;
            MonoSingletonBase<GameInfo>.Instance.curRunSpeed *= 1.2f;
            PlayDistanceBeikeng(1000f, delegate {
                MonoSingletonBase<GameInfo>.Instance.curRunSpeed = MonoSingletonBase<GameInfo>.Instance.tmpRunSpeed;
            });
            return true;
        }
	    /// <summary>
	    /// Called on death: returns true when it instead grants a 1000-distance Beikeng run at 20 %
	    /// more speed that ends in Die, at most once between Init calls.
	    /// </summary>
	    public bool CheckDeathBeikeng() {
	        if (GlobalVarMgr.CurFightType == FightType.common) {
	            return false;
	        }
            if (!MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Beiken_die)
                || deathBeikengPlayed) {
                // Clearing the stored callback means any Beikeng run still in progress ends
                // without running its callback.
                disBeikengCallback = null;
	            return false;
	        }
	        deathBeikengPlayed = true;
            MonoSingletonBase<GameInfo>.Instance.tmpRunSpeed = MonoSingletonBase<GameInfo>.Instance.curRunSpeed;
            MonoSingletonBase<GameInfo>.Instance.curRunSpeed *= 1.2f;
            // A role touching the dead line is first moved back onto the road so the run can
            // continue.
            if (RoleController.Instance.isTouchDeadLine) {
                RoleController.Instance.MoveRoleToRoad();
            }
            ChangeToCheck.Instance.StartWave(ChangeToCheck.ChangeType.ToSliver);
            PlayDistanceBeikeng(1000f, delegate {
                MonoSingletonBase<GameInfo>.Instance.curRunSpeed = MonoSingletonBase<GameInfo>.Instance.tmpRunSpeed;
                GameController.Instance.Die();
            });
	        return true;
	    }

		// 两个角色技能合并在一起
		public void ChangeToOtherRole(ChangeRoleName roleName, float duration = 5f) {
			// Records the newest change so that the ending of an older change sharing this timer
			// does not reset the role over it.
			curChangeName = roleName;
			if(ChangeRoleIE == null) {
				ChangeRoleIE = gameObject.AddComponent<IEnumeratorUtil>();
			}
			ChangeRole(roleName, duration);
		}
		private void ChangeRole(ChangeRoleName roleName, float duration) {

			// The role's gift property gets +1 when the change starts and the matching -1 when it
			// ends; the enum value is used directly as the role id, e.g. Zhizhu passes 3.
			ChangeRoleIE.StartUtilCoroutine(duration, 0, () => {
                MonoSingletonBase<GameInfo>.Instance.PropertyAdd.AddPropertyVar(
                    Singleton<RoleModel>.Instance.GetGift2ByRoleId((int) roleName), 1f);
				RoleController.Instance.ChangeRole((int)roleName);
			}, null, () => {
                MonoSingletonBase<GameInfo>.Instance.PropertyAdd.AddPropertyVar(
                    Singleton<RoleModel>.Instance.GetGift2ByRoleId((int)roleName), -1f);
			    if (curChangeName == roleName) {
			        RoleController.Instance.ResetRole();
			    }
			}, true);
		}

	    public void TreadMonsRecoverHpCheck() {
	        if (!recoverHpEnabled) {
	            return;
	        }
	        // The heal chance is the percent bonus plus 0.2 when the add20 bonus is on; e.g. 0.1 +
	        // 0.2 = 0.3, which heals one hp when the roll is at most 0.3.
	        float addNum = MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Playing_hp_tread);
	        addNum += MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetFixedAddEnabled(PropertyAddType.Playing_hp_tread_add20)
	            ? 0.2f
	            : 0f
	            ;
	        // With zero chance the method returns before disabling healing, so no cooldown starts.
	        if (addNum <= 0f) {
	            return;
	        }
	        float rand = Random.Range(0,1f);
	        if (rand <= addNum) {
	            MonoSingletonBase<GameInfo>.Instance.RoleInfo.CurHp++;
	        }
            UnityEngine.Debug.Log("踩怪加血  概率：" + addNum + " rand : " + rand);
	        // After any roll, healing stays off for the 120 s timer.
	        recoverHpEnabled = false;
	        ResetRecoverHpCool();
	    }

	    public void ResetRecoverHpCool() {
	        if (recoverHpIE == null) {
	            recoverHpIE = gameObject.AddComponent<IEnumeratorUtil>();
            }
	        // Only the final action is supplied, so the timer just re-enables healing when it
	        // ends.
	        recoverHpIE.StartUtilCoroutine(120f, 0, null, null, () => {
                Debug.Log("踩怪加血 已冷却");
	            recoverHpEnabled = true;
	        }, false);
	    }

		/// <summary>
		/// These values are passed as role ids to RoleController and RoleModel.
		/// </summary>
		public enum ChangeRoleName {
			Quanji = 2,
			Zhizhu = 3,
			Qianshui = 4,
			Zhuanjia = 5
		}
	}
}
