/*
 * Turns a bound item id into that item's Model entry in ItemConfig. Awake registers the binding,
 * so each id change republishes Value.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace Slash.Unity.DataBind.Foundation.Providers.Formatters
{
    // 获取物品配置Prefab文件名; //整数转物品配置表prefab文件的字符串
    [AddComponentMenu("Data Bind/Foundation/Formatters/[DB] ItemIdToModelFormatter")]
    public class ItemIdToModelFormatter : DataProvider
    {
        //参数
        public DataBinding Argument;

        /// <summary>
        ///     数据值(格式化后的值)
        /// </summary>
        public override object Value { get 
        {
            //格式转换
            if (this.Argument == null)
            {
                return string.Empty;
            }

            //整数
            var argument = this.Argument.GetValue<int>();

            // An id of 0, a missing binding and a missing ItemConfig all give an empty string
            // instead of a lookup.
            if (argument == 0)
            {
                return string.Empty;
            }

            return Singleton<SolbeTro.ConfigData>.Instance.ItemConfig == null ? string.Empty : Singleton<SolbeTro.ConfigData>.Instance.ItemConfig[argument]["Model"];
        } }

        /// <summary>
        ///     继承于MonoBehaviour。Awake方法将由对象被激活时执行
        /// </summary>
        protected void Awake()
        {
            // 添加绑定
            this.AddBinding(this.Argument);
        }

        /// <summary>
        /// 更新数据，通知数据值改变
        /// </summary>
        protected override void UpdateValue()
        {
            this.OnValueChanged(this.Value);
        }
    }
}
