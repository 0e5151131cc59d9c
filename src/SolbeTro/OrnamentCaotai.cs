/*
 * Decorative item whose animation resets to "reset" in Init and plays "tan" when collected. The
 * trigger object is disabled on collection and re-enabled by Init, so it fires once per spawn.
 */
using UnityEngine;
using DG.Tweening;

namespace SolbeTro
{
	public class OrnamentCaotai : ItemBase
	{

        public Animation CaotaiAni;
        public Transform AniTriggerCol;

        public override void Init()
		{
			base.Init();

            if (CaotaiAni == null)
            {
                CaotaiAni = GetComponentInChildren<Animation>();
            }
            CaotaiAni.Play("reset");

            AniTriggerCol.gameObject.SetActive(true);

		}

        public override void GetItem()
        {
            base.GetItem();
            CaotaiAni.Play("tan");

            AniTriggerCol.gameObject.SetActive(false);
        }

	}
}
