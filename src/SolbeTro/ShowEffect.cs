/*
 * Flashes EffectObj for one second when the dispatcher raises ShowEffect or ShowPartnerEffect.
 * Listening only while enabled means hidden instances ignore these events.
 */
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace SolbeTro
{
    public class ShowEffect : MonoBehaviour
    {
        public GameObject EffectObj;

        void Awake()
        {

        }

        void Start()
        {

        }

        void OnEnable()
        {
            Singleton<EventDispatcher>.Instance.AddListener("ShowEffect", new EventDispatcherDelegate(ShowOneEffect));
            Singleton<EventDispatcher>.Instance.AddListener("ShowPartnerEffect", new EventDispatcherDelegate(ShowPartnerEffect));
        }

        void OnDisable()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added in OnEnable.
            Singleton<EventDispatcher>.Instance.RemoveListener("ShowEffect", new EventDispatcherDelegate(ShowOneEffect));
            Singleton<EventDispatcher>.Instance.RemoveListener("ShowPartnerEffect", new EventDispatcherDelegate(ShowPartnerEffect));

        }

        /// <summary>
        /// 显示效果，一秒后隐藏效果
        /// </summary>
        void ShowOneEffect(object id)
        {
            // Deactivating first makes a repeat event restart the effect; each call cancels the hide
            // an earlier one scheduled and schedules its own one second later.
            if (EffectObj.activeSelf)
            {
                EffectObj.SetActive(false);
            }
            EffectObj.SetActive(true);
            CancelInvoke("HideEffect");
            Invoke("HideEffect", 1f);
        }

        /// <summary>
        /// 隐藏效果
        /// </summary>
        void HideEffect()
        {
            EffectObj.SetActive(false);
        }



        void ShowPartnerEffect(object id)
        {
            // If this object holds a partner context, only the instance whose Id matches the event
            // id reacts; with no holder or no context every instance shows the effect.
            ContextHolder holder = gameObject.GetComponent<ContextHolder>();
            if (holder)
            {
                if (holder.Context != null)
                {
                    PartnerItemContext pitemContext = holder.Context as PartnerItemContext;
                    if (pitemContext != null && pitemContext.Id.ToString() != id.ToString()) ///现在在UI上挂好了 PartnerBtn 的prefab,这里取出id,判断是否是自己生成的Tips
                    {
                        return;
                    }

                }
            }
            if (EffectObj.activeSelf)
            {
                EffectObj.SetActive(false);
            }
            EffectObj.SetActive(true);
            CancelInvoke("HideEffect");
            Invoke("HideEffect", 1f);
        }
    }
}
