/*
 * Holds the role's live HP, MP and attack for one run. HP is split into a base part capped at
 * maxHp and an extra part from the HP bonus, and the CurHp setter decides how a new total is
 * divided. MP is capped at maxMp, and attack scales a base value by the attack bonus, plus one
 * more base value during timed double attack.
 */
using DG.Tweening;
using CustomET;
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// 游戏中角色属性
    /// </summary>
    public class RoleRTInfo
    {
        public event DataChangeHandle<float> RoleHpChangeEvent;
        public event DataChangeHandle<float> RoleMpChangeEvent;

        public delegate void DataChangeHandle<T>(T curNum);

        //当前血量
        float _curHp;
        //增加血量
        public float extraHp;
        //怒气值
        float _curMp;
        //最大血量
        public float maxHp;
        //最大怒气值
        public float maxMp = 3;
        //天神附体
        public bool IsTianshenFuti = false;
        //雷电附体
        public bool IsLeidianFuti = false;

        //攻击
        bool isDoubleAtk = false;
        float basicAtk = 100f;
        IEnumeratorUtil DoubleAtkIE;

        //初始化
        public RoleRTInfo Init()
        {
            // Falls back to 5 HP when no role is set in ContextMgr.
            if (MonoSingletonBase<ContextMgr>.Instance.Role != null)
            {
                maxHp = MonoSingletonBase<ContextMgr>.Instance.Role.Life;
            }
            else
            {
                maxHp = 5;
            }
            _curHp = maxHp;
            // Reads GameInfo.PropertyAdd, so GameInfo.Init must create it before this object.
            extraHp = MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Addition_hp);
            _curMp = 0;
            isDoubleAtk = false;

            return this;
        }

        /// <summary>
        /// Recomputes maxHp and extraHp but leaves base HP and MP as they are.
        /// </summary>
        public void ResetRoleInfo()
        {
            if (MonoSingletonBase<ContextMgr>.Instance.Role != null)
            {
                maxHp = MonoSingletonBase<ContextMgr>.Instance.Role.Life;
            }
            else
            {
                maxHp = 5;
            }
            extraHp = MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(PropertyAddType.Addition_hp);
            
        }

        //当前Hp值，当前生命值大于1的时候如果再有血增加的时候，会叠盾
        public float CurHp
        {
            get
            {
                return _curHp + extraHp;
            }
            set
            {
                // A lower total is taken from the extra part first: with maxHp 5 and CurHp 7 (5
                // plus 2), setting 6 gives base 5 and extra 1, while setting 4 clears extra and
                // gives base 4.
                if (value < (extraHp + _curHp))//生命值减少
                {
                    if (value < maxHp)//当前生命值小于最大生命值
                    {
                        extraHp = 0;
                        _curHp = value;
                    }
                    else
                    {
                        _curHp = maxHp;
                        extraHp = value - maxHp;
                    }
                }
                else//生命值增加
                {
                    // A higher total only raises the base part, clamped to maxHp, and extraHp
                    // keeps its value; with base 3, extra 0 and maxHp 5, setting 8 gives base 5.
                    _curHp = value > maxHp ? maxHp : value;
                }
                // Listeners get the combined total, which GameController.HPChange treats as death
                // at zero or below.
                if (RoleHpChangeEvent != null) RoleHpChangeEvent(CurHp);
            }
        }

        public float CurMp
        {
            get
            {
                return _curMp;
            }
            set
            {
                _curMp = value;
                // Only the upper bound is enforced, and the event carries the clamped value.
                if (_curMp > maxMp) _curMp = maxMp;
                if (RoleMpChangeEvent != null) RoleMpChangeEvent(_curMp);
            }
        }

        public float CurAtk
        {
            get
            {
                float result = 0f;
                if (isDoubleAtk)
                {
                    //有DoubleAtk加成
                    result += basicAtk;
                }
                // With a 20 percent attack bonus this yields 120, or 220 while double attack is
                // on.
                result += basicAtk * (1 + MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPercentAdd(PropertyAddType.Adition_atk));
                return result;
            }
        }

        public void SetDoubleAtk(float duration = 10)
        {
            if (DoubleAtkIE == null)
            {
                // The coroutine helper is added to GameInfo's object once and reused by later
                // calls.
                DoubleAtkIE = MonoSingletonBase<GameInfo>.Instance.gameObject.AddComponent<IEnumeratorUtil>();
            }
            // The delegate passed first turns double attack on and the one passed last turns it
            // off, with duration handed to the helper.
            DoubleAtkIE.StartUtilCoroutine(duration, 0, delegate ()
            {
                isDoubleAtk = true;
            }, null, delegate ()
            {
                isDoubleAtk = false;
            }, false);
        }
    }
}
