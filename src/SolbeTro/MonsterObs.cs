/*
 * Pooled monster obstacle that several monster variants derive from. Init resets per-spawn flags,
 * links the animator's MonsterAniCallBack behaviours to this instance and sets HP from the level
 * config according to form. The collider hooks FindCollider, AttackCollider and GetItem drive the
 * parry, the attack and the damage dealt to the player. BeKill settles the kill type, spawns drops
 * and effects, updates tread and cactus stats, and picks a death path that tweens the body away
 * and despawns it after 0.3 s. SuccessKillAddValue then converts the kill type into score and
 * coins once per spawn, guarded by isActive.
 */
using System.Collections;
using CustomET;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

namespace SolbeTro
{

    /// <summary>
    /// 1, SlimObs（非正方向障碍始终存在，跳跃正方向可踩，右侧垂直移动y轴移动范围2-3），2, FlyingSlimObs（非正方向障碍始终存在，右侧斜向上移动，奔跑方式碰撞消失），3, SmallCactus（矮仙人掌，始终存在，奔跑方式碰撞掉血），4, LargeCactus（高仙人掌，始终存在，奔跑方式碰撞掉血）
    /// </summary>
    public class MonsterObs : ObstacleBase
    {
        /// <summary>
        /// Small and Big select the HP config column and the knock-back distance; any other form
        /// keeps the current MonsHP.
        /// </summary>
        public FormType formType;
        public MonsterModel.MonsterType monsterType = MonsterModel.MonsterType.SLM;
        public MonsterAnimator monsterAnimator;
        MonsterAniCallBack[] states;
        public ParticleSystem findEffect;
        public ParticleSystem fightEffect;
        public Transform monsterBody;
        public Vector3 beAttackPos;
        /// <summary>
        /// Toggled by MonsterAniCallBack around the "Attack" state; the subclass pause handlers
        /// ignore global pause events while it is true.
        /// </summary>
        public bool isAttacking;
        [HideInInspector]
        public bool isHelperKilled;//白龙是否杀怪
        /// <summary>
        /// BeKill may raise this to Prefect. Only Normal and Prefect award score in
        /// SuccessKillAddValue.
        /// </summary>
        public KillType killType;//杀死怪物的方式
        /// <summary>
        /// Overwritten by Init for the Small and Big forms.
        /// </summary>
        public float MonsHP = 100;//生命值
        public ParticleSystem attackParticle;
        void OnEnable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent += PauseEvent;
        }
        void OnDisable()
        {
            MonoSingletonBase<GameInfo>.Instance.IsPauseChangeEvent -= PauseEvent;
        }
        /// <summary>
        /// Pauses or resumes the tweens targeting this transform and every tween whose id is
        /// "BeAttackTween".
        /// </summary>
        void PauseEvent(bool isPuase)
        {
            if (isPuase)
            {
                transform.DOPause();
                DOTween.Pause("BeAttackTween");
            }
            else
            {
                transform.DOPlay();
                DOTween.Play("BeAttackTween");
            }
        }
        void PlayFindEffect()
        {
            if (findEffect == null)
            {
                return;
            }
            findEffect.gameObject.SetActive(true);
            findEffect.Play();
        }
        public void PlayFightEffect()
        {
            if (fightEffect == null)
            {
                return;
            }
            fightEffect.gameObject.SetActive(true);
            fightEffect.Play();
        }
        void StopFightEffect()
        {
            if (fightEffect == null)
            {
                return;
            }
            fightEffect.gameObject.SetActive(false);
            fightEffect.Stop();
        }
        public override void Init()
        {
            base.Init();
            // Pooled instances are reused, so flags from the previous life are cleared here.
            isTreadMons = false;
            isHelperKilled = false;
            gameObject.SetActive(true);
            transform.localScale = Vector3.one;
            // While true, the monster counts as live. The collider hooks and BeKill ignore it once
            // SuccessKillAddValue clears this flag.
            isActive = true;
            if (monsterAnimator == null)
            {
                monsterAnimator = GetComponentInChildren<MonsterAnimator>();
            }
            // Each callback gets a back-reference so the Attack state can set isAttacking and call
            // SetAnimPauseState on this instance.
            states = monsterAnimator.GetComponent<Animator>().GetBehaviours<MonsterAniCallBack>();
            for (int i = 0; i < states.Length; i++)
            {
                states[i].mons = this;
            }
            if (formType == FormType.Small)
            {
                // In common fights, HP is the first '|'-separated value of the level's Monster1
                // (Small) or Monster2 (Big) entry; other fight types use 100 or 200.
                MonsHP = GlobalVarMgr.CurFightType == FightType.common ? MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurLevel.Monster1.ToArray<float>('|')[0] : 100;
            }
            else if (formType == FormType.Big)
            {
                MonsHP = GlobalVarMgr.CurFightType == FightType.common ? MonoSingletonBase<ContextMgr>.Instance.SelectLevel.CurLevel.Monster2.ToArray<float>('|')[0] : 200;
            }
             
            if (findEffect != null)
            {
                findEffect.gameObject.SetActive(false);
            }
            if (fightEffect != null)
            {
                fightEffect.gameObject.SetActive(false);
            }

            if (attackParticle != null)
            {
                attackParticle.gameObject.SetActive(false);
            }
            
           
        }
        /// <summary>
        /// Empty hooks for subclasses; MoveMonsObs and StandMonsObs override SetAnimPauseState.
        /// </summary>
        public virtual void StartAnimation()
        {

        }
        public virtual void SetAnimPauseState(bool pause)
        {

        }
        public override void FindCollider()
        {
            if (!isActive)
            {
                return;
            }
            monsterAnimator.ParryAction();
        }
        public override void AttackCollider()
        {
            if (!isActive)
            {
                return;
            }
            // The attack is skipped while the kill helper state is on.
            if (KillHelperCheck.Instance.KillHelperState)
            {
                return;
            }

            monsterAnimator.Attack();



            ItemEffect.Instance.PlayItemEffect(transform.position, "WanMeiTiShi", 0,false);
            
            if (attackParticle != null)
            {
                attackParticle.gameObject.SetActive(true);
                attackParticle.Play();
            }
        }
        public virtual void GetGreatCollider()
        {
        }
        /// <summary>
        /// On contact with the player, removes `hurt` HP from the role and reports the touch to
        /// RoleController.
        /// </summary>
        public override void GetItem()
        {
            if (!isActive)
            {
                return;
            }
            StopFightEffect();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Role_Dub_BeHurt);
            MonoSingletonBase<GameInfo>.Instance.RoleInfo.CurHp -= hurt;
            RoleController.Instance.TouchObstacle(true);

        }
        public void BeAttack()
        {
            // Killing the tween by id first restarts the knock-back instead of stacking it. Small
            // monsters slide 2 units right over 0.3 s, all other forms 2.5 units.
            DOTween.Kill("BeAttackTween", false);
            if (formType == FormType.Small)
            {
                ShortcutExtensions.DOBlendableMoveBy(transform, new Vector3(2, 0, 0), 0.3f).SetId("BeAttackTween").SetEase(Ease.Linear);
            }
            else
            {
                DG.Tweening.ShortcutExtensions.DOBlendableMoveBy(transform, new Vector3(2.5f, 0, 0), 0.3f).SetId("BeAttackTween").SetEase(Ease.Linear); ;
            }

        }
        /// <summary>
        /// Returns KillType.None with no side effects once inactive. Otherwise the kill becomes
        /// Prefect if the helper killed it, it was trodden on, or either role buff flag is set; in
        /// all other cases the stored killType is kept.
        /// </summary>
        public override KillType BeKill()
        {
            if (!isActive)
            {
                return KillType.None;
            }
            if (isHelperKilled||isTreadMons|| MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsTianshenFuti || MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsLeidianFuti)
            {
                killType = KillType.Prefect;
            }
            DropItemMgr.Instance.DropItem_killMons(this);
            // Effects are placed at the right edge of the child named "BoxCollider", so that child
            // must exist with a Collider.
            Collider col = transform.FindChild("BoxCollider").GetComponent<Collider>();
            beAttackPos = CalculationAttackPos(col);
            if (MonoSingletonBase<GameInfo>.Instance.RoleInfo.IsTianshenFuti)
            {
                ItemEffect.Instance.PlayItemEffect(beAttackPos + new Vector3(0.8f, 0, 0), "JN_tianshenxiafang");
            }
            // In boss space, a Prefect kill plays the boss hit effect; every other kill plays the
            // plain burst.
            if (MonoSingletonBase<GameInfo>.Instance.isBossSpace&&killType==KillType.Prefect)
            {
                ItemEffect.Instance.PlayItemEffect(beAttackPos,"JN_bossshouji_da");
            }
            else
            {
                ItemEffect.Instance.PlayItemEffect(beAttackPos, "Role_BaoDian");
            }
            StopFightEffect();
            if (monsterType == MonsterModel.MonsterType.SLM)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Mons_Slm_Die);
                // A trodden slime adds the tread score and coin bonuses, is counted, and lets the
                // role skill check for HP recovery.
                if (isTreadMons)
                {
                    int getScore = (int)MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_tread); ;
                    int getCoin = (int)MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_coin_tread);
                    GameUIControl.Instance.ShowScoreAndCoin(getScore, getCoin);
                    MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurScore += getScore;
                    MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurCoin += getCoin;
                    MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts++;
                    RoleController.Instance.roleSkill.TreadMonsRecoverHpCheck();
                }
                
            }
            else if (monsterType == MonsterModel.MonsterType.SmallCactus)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Mons_Xrz_Die);
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts++;
            }
            // Death path, checked in this order: in boss space, Prefect kills fly toward the boss
            // and all others fly to the side; a trodden monster is recycled at once; a shielded
            // role that was not attacking knocks it away; any other case flies it off along x and
            // y.
            bool isRoleAttack = RoleController.Instance.isAttacking;
            bool isShielded = RoleController.Instance.isShield || RoleController.Instance.isOneceShield;
            if (MonoSingletonBase<GameInfo>.Instance.isBossSpace)
            {
                if (killType == KillType.Prefect)
                {
                    DeadMoveToBoss();
                }
                else
                {
                    DeadMoveToSide();
                }
            }
            else if(isTreadMons)
            {
                Recycle();
            }
            else if (!isRoleAttack && isShielded)
            {
                AttackAway();
            }
            else
            {
                DeadMoveXYAction();
            }
            return killType;
        }

        /// <summary>
        /// Returns the point half the collider's width to the right of its transform. For example,
        /// a collider 2 units wide at x = 10 gives x = 11.
        /// </summary>
        Vector3 CalculationAttackPos(Collider col)
        {
            return col.transform.position + Vector3.right * col.bounds.size.x / 2;
        }
        void DeadMoveToBoss()
        {
            monsterAnimator.Dead();

            // A coroutine cannot start on an inactive GameObject, so the death tween starts only
            // while the object is active.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("DeadMoveToBossRecycle");
            }
        }
        IEnumerator DeadMoveToBossRecycle()
        {
            // Moves 5.8 units right, the same offset the boss keeps from the player. The y step
            // puts the final local height between 0 and 1; for example, a local y of 0.4 draws
            // from -0.4 to 0.6.
            Vector3 moveBy = new Vector3(5.8f, Random.Range(-transform.localPosition.y, 1 - transform.localPosition.y), 0);
            ShortcutExtensions.DOBlendableLocalMoveBy(transform, moveBy, 0.3f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(.3f);
            ItemEffect.Instance.PlayItemEffect(monsterBody.position + new Vector3(1, 0, 0), "Sw_xiaoguai");
            // Checked again because the object may have been despawned during the 0.3 s wait.
            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
        void DeadMoveToSide()
        {
            monsterAnimator.Dead();

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("DeadMoveToSideRecycle");
            }
        }
        IEnumerator DeadMoveToSideRecycle()
        {
            // The side path moves 3–4 units right and 3–4 units up.
            Vector3 moveBy = new Vector3(Random.Range(3f,4f), Random.Range(3f, 4f), 0);
            ShortcutExtensions.DOBlendableLocalMoveBy(transform, moveBy, 0.3f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(.3f);
            ItemEffect.Instance.PlayItemEffect(monsterBody.position + new Vector3(1, 0, 0), "Sw_xiaoguai");
            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
        void DeadMoveXYAction()
        {
            monsterAnimator.Dead();

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("DeadActionMoveXYRecycle");
            }
        }
        IEnumerator DeadActionMoveXYRecycle()
        {
            // The default path moves 4.6 units right and 1–3 units up.
            Vector3 moveBy = new Vector3(4.6f, Random.Range(1f, 3f), 0);
            ShortcutExtensions.DOBlendableLocalMoveBy(transform, moveBy, 0.3f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(.3f);
            ItemEffect.Instance.PlayItemEffect(monsterBody.position + new Vector3(1, 0, 0), "Sw_xiaoguai");
            if (transform.gameObject.activeInHierarchy)
            {
                pool.Despawn(transform);
            }
        }
        /// <summary>
        /// Pays out at most once per spawn: id 0 and inactive monsters are skipped, and clearing
        /// isActive blocks repeats until the next Init.
        /// </summary>
        public void SuccessKillAddValue()
        {
            if (id==0)
            {
                return;
            }
            if (!isActive)
            {
                return;
            }
            isActive = false;
            int score = 0;
            switch (killType)
            {
                // A Normal kill scores the configured monster score outside boss space and nothing
                // inside it.
                case KillType.Normal:
                    if (!MonoSingletonBase<GameInfo>.Instance.isBossSpace)
                    {
                       
                        score = Singleton<MonsterModel>.Instance.GetMonsScore(id);
                    }
                    break;
                case KillType.Prefect:
                    // Outside boss space, a Prefect kill scores 50 plus 10 for each streak step
                    // beyond the first, capped at 400. For example, prefectTime 5 gives 90, and 36
                    // or more gives 400. Inside boss space it uses the configured score.
                    int addScore = 50 + (MonsterCheck.Instance.prefectTime - 1) * 10;
                    if (MonoSingletonBase<GameInfo>.Instance.isBossSpace)
                    {
                        score = Singleton<MonsterModel>.Instance.GetMonsScore(id);
                    }
                    else
                    {
                        score = addScore>400?400: addScore;
                        GameUIControl.Instance.ShowPerfect(MonsterCheck.Instance.prefectTime, score);
                        GameUIControl.Instance.Speak(MonsterCheck.Instance.prefectTime);

                    }
                    // Every Prefect kill also adds the perfect score and coin bonuses directly, on
                    // top of the score below.
                    int getScore = (int)MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_score_perfect); ;
                    int getCoin = (int)MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Playing_coin_perfect);
                    MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurScore += getScore;
                    MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurCoin += getCoin;
                    GameUIControl.Instance.ShowScoreAndCoin(getScore, getCoin);

                    break;
            }
            // The base score goes to both the running score and the kill-score tally.
            MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurScore += score;
            MonoSingletonBase<GameInfo>.Instance.AccountCheck.KillMonsScore += score;
        }
    }
}
