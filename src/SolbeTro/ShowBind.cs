/*
 * Keeps one clone of BindObj under BindTran, made on first enable and reused, shown while this
 * object is enabled and hidden when it is disabled.
 */
using UnityEngine;

namespace SolbeTro
{
    public class ShowBind : MonoBehaviour
    {
        public Transform BindTran;
        public GameObject BindObj;
        private GameObject obj;

        void Awake()
        {

        }

        void OnEnable()
        {
            if (obj == null)
            {
                obj = GameObject.Instantiate(BindObj);
                obj.name = BindObj.name;
                obj.transform.SetParent(BindTran, false);
                obj.transform.SetLayerRecursive(20);
            }
            // BindTran is activated too, but OnDisable leaves it active.
            obj.SetActive(true);
            BindTran.gameObject.SetActive(true);
        }

        void OnDisable()
        {
            if (obj)
            {
                obj.SetActive(false);
            }
        }
    }
}
