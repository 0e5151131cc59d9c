using Slash.Unity.DataBind.Foundation.Setters;
using UnityEngine;

namespace Slash.Unity.DataBind.UI.Unity.Setters
{
    /// <summary>
    ///     Sets the model name of a UI 3D model component.
    /// </summary>
    [AddComponentMenu("Data Bind/UnityUI/Setters/[DB] UI3DNameSetter(Unity)")]
    public class UI3DNameSetter : ComponentSingleSetter<UI3DModel, string>
    {
        protected override void OnValueChanged(string newValue)
        {
            if (this.Target == null)
            {
                return;
            }

            this.Target.modelName = newValue;
        }
    }
}
