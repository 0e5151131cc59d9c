/*
 * Uses reflection on Awake to read the ContextMgr field named by ContextMgrName and sets its value
 * as the sibling ContextHolder's data context.
 */
using System.Reflection;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace SolbeTro
{
    public class ContextInit : MonoBehaviour
    {

        public string ContextMgrName;
        ContextHolder Holder;
        // Use this for initialization
        void Awake()
        {

            Holder = GetComponent<ContextHolder>();
            // The name must match a public instance field exactly. Otherwise GetField returns null
            // and GetValue throws.
            Holder.Context = ContextMgr.Instance.GetType().GetField(ContextMgrName).GetValue(ContextMgr.Instance);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
