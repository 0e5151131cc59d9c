/*
 * Builds one table of attribute bonuses for the run by summing the bonus tables of five models,
 * keyed by bonus type id. Lookups return the summed total, either as a raw value or divided by 100
 * as a fraction, and AddPropertyVar can add more during the run.
 */
using System.Collections.Generic;
using DG.Tweening;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// 游戏内玩家属性控制
    /// </summary>
    public class PropertyAddInfo
    {
        private Dictionary<int, float> PropertyDic;

        public PropertyAddInfo Init()
        {
            PropertyDic = new Dictionary<int, float>();
            AddTempDicToPropertyDic(Singleton<OpenPropModel>.Instance.GetPropertyAdd());
            AddTempDicToPropertyDic(Singleton<AccountSkillModel>.Instance.GetPropertyAdd());
            AddTempDicToPropertyDic(Singleton<PartnerModel>.Instance.GetPropertyAdd());
            AddTempDicToPropertyDic(Singleton<RoleModel>.Instance.GetPropertyAdd());
            AddTempDicToPropertyDic(Singleton<DressModel>.Instance.GetPropertyAdd());
            return this;
        }

        private void AddTempDicToPropertyDic(Dictionary<int, float> tempDic)
        {
            // Sums per key, so a bonus type given by several models is added up; for example 10
            // from one and 5 from another store 15.
            foreach (var item in tempDic)
            {
                if (!PropertyDic.ContainsKey(item.Key))
                {
                    PropertyDic.Add(item.Key, item.Value);
                }
                else
                {
                    PropertyDic[item.Key] += item.Value;
                }
            }
        }
        //取得总加成
        private float GetPropertyAdd(int id)
        {
            float result = 0;
            // Unknown ids count as 0, so a missing bonus never throws.
            if (PropertyDic.ContainsKey(id))
            {
                result += PropertyDic[id];
            }
            return result;
        }

        //取得百分比加成
        public float GetPercentAdd(PropertyAddType type)
        {
            // A stored total of 20 returns 0.2.
            return GetPropertyAdd((int)type) / 100;
        }

        //取得多个类型百分比加成的总和
        public float GetPercentAdd(params PropertyAddType[] type)
        {
            float result = 0;
            foreach(var item in type)
            {
                result += GetPropertyAdd((int)item);
            }

            // Sums the raw totals first, then divides once; types holding 10 and 15 give 0.25.
            return result / 100;
        }

        //加成固定值
        public float GetPropertyAdd(PropertyAddType type)
        {
            // A call with a single type binds to this overload rather than the params one, with
            // the same result.
            return GetPropertyAdd((int)type);
        }

        //加成多个类型数值的总和
        public float GetPropertyAdd(params PropertyAddType[] type)
        {
            float result = 0;
            foreach (var item in type)
            {
                result += GetPropertyAdd((int)item);
            }

            return result;
        }

        //是否是固定值加成
        public bool GetFixedAddEnabled(PropertyAddType type)
        {
            // True for any non-zero total, negative ones included.
            return GetPropertyAdd((int)type) == 0 ? false : true;
        }

        //玩家属性赋值
        public void AddPropertyVar(int id, float value)
        {
            // Same add-or-create rule as the merge in Init, so runtime additions stack on model
            // bonuses.
            if (PropertyDic.ContainsKey(id))
            {
                PropertyDic[id] += value;
            }
            else
            {
                PropertyDic.Add(id, value);
            }
        }

        public void AddPropertyVar(PropertyAddType type, float value)
        {
            AddPropertyVar((int)type, value);
        }
    }
}
