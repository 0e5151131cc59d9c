/*
 * Base for tutorial guide steps; subclasses override Show and use isShow.
 */
using UnityEngine;
namespace SolbeTro
{
	public class GuideBase : MonoBehaviour {

		protected bool isShow;

		void Start () 
		{
		}

		/// <summary>
		/// 显示
		/// </summary>
		public virtual void Show(bool isShow)
		{

		}

	}
}
