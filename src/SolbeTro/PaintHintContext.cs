/*
 * Exposes one bindable integer, the hint index; setting Index goes through IndexProperty so bound
 * views see the change.
 */
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    // 绘图提示上下文
    public class PaintHintContext : Context
    {
        //提示索引
        private readonly Property<int> IndexProperty = new Property<int>();
        public int Index { get { return this.IndexProperty.Value; } set { this.IndexProperty.Value = value; } }
    }
}
