/*
 * Hides every active child of this object, then shows AchievementFinishEffect for that exact
 * string and returns 0.5, or returns 0 for any other string.
 */
using UnityEngine;

namespace SolbeTro
{
public class AwardEffects : MonoBehaviour
{
	public GameObject AchievementFinishEffect;

	public float Show(string effect)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).gameObject.activeSelf)
				transform.GetChild(i).gameObject.SetActive(false);
		}

		if(effect == "AchievementFinishEffect")
		{
			AchievementFinishEffect.gameObject.SetActive(true);

			return 0.5f;
		}

		return 0;
	}
}
}
