/*
 * Publishes a bound number, clamped to the range Min to Max, as an int. Awake registers Argument,
 * so each change runs UpdateValue and pushes the new Value.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace Slash.Unity.DataBind.Foundation.Providers.Operations
{
    //钳制数据操作
    [AddComponentMenu("Data Bind/Foundation/Formatters/[DB] ClampOperation")]
    public class ClampOperation : DataProvider
    {
        /// <summary>
        /// 参数
        /// </summary>
        public DataBinding Argument;

        [Tooltip("Multiple to round to, default: 1")]
        public int Min;

        public int Max = 1;

        /// <summary>
        ///     数据值(格式化后的值)
        /// </summary>
        public override object Value
        {
            get 
            {
                //数据钳制
                var argument = Argument.GetValue<float>();
                // Clamps first, then the cast drops the fraction: with Min 0 and Max 5, 3.7 gives
                // 3 and 7.2 gives 5.
                return (int)Mathf.Clamp(argument, Min, Max);
            }
        }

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
