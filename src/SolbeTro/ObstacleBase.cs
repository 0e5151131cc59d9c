/*
 * Base behaviour for pooled obstacles. Init switches every child back on and reloads stats through
 * SetData. Shield contact goes to BeKill and may use up a one-time shield. AttackAway spins the
 * obstacle off with DOTween, then Recycle returns it to the "ItemsPool" pool, while subclasses
 * supply the kill, tread and hit reactions.
 */
using UnityEngine;
using DG.Tweening;
namespace SolbeTro
{
    public class ObstacleBase : ItemBase
    {
        public int maxHP;
        public int curHP;
        public int hurt;
        /// <summary>
        /// 玩家攻击障碍物之后，玩家回复的能量
        /// </summary>
        public int addMp = 0;
        /// <summary>
        /// 是否可以作为玩家跳跃的地面
        /// </summary>
        public bool isCanTread = false;
        /// <summary>
        /// 是否被角色踏过
        /// </summary>
        [HideInInspector]
        public bool isTreadMons = false;
        /// <summary>
        /// 是否能对角色造成伤害
        /// </summary>
        public bool canHurtRole = true;
        /// <summary>
        /// 是否是激活状态
        /// </summary>
        public bool isActive = true;
        public virtual void FindCollider() { }
        /// <summary>
        /// 玩家发出的子弹等碰撞
        /// </summary>
        public virtual void AttackCollider() { }
        /// <summary>
        /// 根据本体数据表设置数据
        /// </summary>
        public virtual void SetData()
        {
            // An id of 0 keeps the HP and damage values already set; any other id gets the
            // defaults of 1 HP and 1 damage, which overriding classes can replace.
            if (id == 0)
                return;
            maxHP = 1;
            curHP = maxHP;
            hurt = 1;
        }
        public override void Init()
        {
            base.Init();
            isActive = true;
            // Children may have been switched off during an earlier use of this pooled object, so
            // all of them are reactivated before stats are reloaded.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
            SetData();
        }
        /// <summary>
        /// 玩家盾牌碰撞
        /// </summary>
        public virtual void TouchPlayerShield()
        {
            if (!isActive || !canHurtRole)
                return;
            //判断玩家是否有盾牌
            if (RoleController.Instance.isOneceShield)
            {
                BeKill();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield)
            {
                BeKill();
            }
        }
        /// <summary>
        /// 被击杀
        /// </summary>
        public virtual KillType BeKill() { return KillType.None; }
        /// <summary>被玩家踩</summary>
        public virtual void BeTread() { }
        /// <summary>
        /// 死亡执行的方法
        /// </summary>
        public virtual void FinalHit()
        {
            if (this.transform.gameObject.activeInHierarchy)
            {
                if (pool == null) pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
                if (pool.IsSpawned(transform))
                    pool.Despawn(transform);
            }
        }
        /// <summary>
        /// 获得奖励
        /// </summary>
        public override void GetItem()
        {

        }
        /// <summary>
        /// 被攻击飞走
        /// </summary>
        public void AttackAway()
        {
            float delayTime = 0.1f;
            float doPathTime = 2f;
            // Earlier tweens are killed first so a new knock-away does not stack on a previous
            // move or spin.
            transform.DOKill();
            transform.DOBlendableLocalRotateBy(new Vector3(0, 0, 360), 0.3f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear).SetDelay(delayTime);
            // After the 0.1 s delay the obstacle drifts 12 units right and 4 to 10 units up
            // (Random.value 0.5 gives 7) over 2 s, then Recycle runs.
            transform.DOBlendableLocalMoveBy(new Vector3(12, 4f + 6f * Random.value, 0), doPathTime, false).SetDelay(delayTime).OnComplete(Recycle);
        }

        /// <summary>
        /// 回收
        /// </summary>
        public void Recycle()
        {
            // This also stops the endless spin loop started in AttackAway, which would otherwise
            // keep running on the pooled object.
            transform.DOKill();
            if (this.transform.gameObject.activeInHierarchy)
            {
                if (pool == null) pool = PathologicalGames.PoolManager.Pools["ItemsPool"];
                pool.Despawn(transform);
            }
            else
                this.gameObject.SetActive(false);
        }

    }
}
