/*
 * Shows and hides a particle effect under a list of anchor transforms. The effect is made once per
 * anchor and reused, and AnimStateToBindEffect hides it when an animator state exits.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolbeTro
{
    public class AnimBindEffect : MonoBehaviour
    {
        public GameObject Effect;
        public List<Transform> EffectTran;

        void Awake()
        {
            // When the Animator sits on a child, a copy sharing Effect and EffectTran is added
            // there, since AnimStateToBindEffect looks the component up on the Animator's own
            // object. The copy's Awake then finds the component already present, so no further
            // copies appear.
            Animator _animator = gameObject.GetComponentInChildren<Animator>();
            if (_animator && _animator.GetComponent<AnimBindEffect>() == null)
            {
                AnimBindEffect _animBindEffect = _animator.gameObject.AddComponent<AnimBindEffect>();
                _animBindEffect.Effect = Effect;
                _animBindEffect.EffectTran = EffectTran;
            }
        }

        void Start()
        {

        }

        //播放并显示特效GameObject
        public void ShowAnimEffect()
        {
            for (int i = 0; i < EffectTran.Count; i++)
            {
                Transform parent = EffectTran[i];

                parent.gameObject.SetActive(true);
                // The clone keeps the prefab's name so this lookup finds it on later calls instead
                // of making another.
                Transform effect = parent.FindChild(Effect.name);

                if (effect == null)
                {
                    GameObject effectObj = GameObject.Instantiate(Effect);
                    effectObj.name = Effect.name;
                    effectObj.transform.SetParent(parent, false);//正确attach父物体并重置localPosition的方法
                    effectObj.transform.SetLayerRecursive(20);
                    effect = effectObj.transform;
                }
                effect.gameObject.SetActive(true);
                effect.GetComponent<ParticleSystem>().Play();
            }
        }

        //隐藏特效GameObject
        public void HideAnimEffect()
        {
            // Only deactivates the clones; they stay under their anchors to be reused.
            for (int i = 0; i < EffectTran.Count; i++)
            {
                Transform effect = EffectTran[i].FindChild(Effect.name);
                if (effect)
                {
                    effect.gameObject.SetActive(false);
                }
            }
        }

        void OnDisable()
        {
            HideAnimEffect();
        }
    }
}
