/*
 * Base for panels other than views: Show activates the object and ignores its argument, Hide
 * deactivates it, and subclasses can override both.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro
{
    /// <summary>
    /// 非View的其他统一继承类型
    /// 继承MonoBehaviour
    /// </summary>
    public class UIBoxMono : MonoBehaviour
    {

        public virtual void Show(object o=null)
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }

}
