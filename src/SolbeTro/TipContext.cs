/*
 * Binds one line of tip text for UI. Update sets Text from obj's string form and then asks
 * WinManager to close a window.
 */
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;


namespace SolbeTro
{

    public class TipContext : Context
    {
        private readonly Property<string> textProperty = new Property<string>();

        public TipContext()
        {
        }

        public override void Update(object obj) 
        {
            Text = obj.ToString();
            MonoSingletonBase<WinManager>.Instance.CloseWin(0, 1f);
        }
        public string Text
        {
            get { return textProperty.Value; }
            set { textProperty.Value = value; }
        }
    }
}
