/*
 * Swaps outfit parts on a character whose first child holds one object per part variant, each
 * named with a suffix such as _head. Awake records the first active variant for each suffix as
 * that part's default. Dressing a part shows the child whose name matches exactly, among those
 * whose name contains the suffix, and hides the others. InitRoleDress applies a dress list, then
 * restores the defaults for suffixes that no model name mentioned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// 角色换装管理(位置：RoleModel的根节点身上挂载此组件)
    /// </summary>
    public class RoleDressManager : MonoBehaviour
    {

        /// <summary>
        /// 默认模型资源（key为部件后缀："_head","_body","_hand","_foot"）
        /// </summary>
        public Dictionary<string, Transform> DefalutDress;
        // Use this for initialization
        void Awake()
        {
            InitDefalutDress();
        }
        private void InitDefalutDress()
        {
            DefalutDress = new Dictionary<string, Transform>();
            var ora = transform.GetChild(0);
            for (var i = 0; i < ora.childCount; i++)
            {
                var t = ora.GetChild(i);
                // Only children active at Awake, with an underscore after their first character,
                // count. TryAdd keeps the first child for a repeated suffix.
                if (t.gameObject.activeInHierarchy && t.name.IndexOf('_') > 0)
                {
                    var name = t.name;
                    // Takes the text from the first underscore to the end, so "girl_head" gives
                    // "_head" and "a_b_head" gives "_b_head".
                    var path = name.Substring(name.IndexOf('_'), name.Length - name.IndexOf('_'));
                    DefalutDress.TryAdd(path, t);
                }
            }
        }
        /// <summary>
        /// 初始化角色模型
        /// </summary>
        public void InitRoleDress(List<DressInfo> list)
        {
            List<string> partList = new List<string>();
            partList.Add("_head");
            partList.Add("_body");
            partList.Add("_hand");
            partList.Add("_foot");
            for (int i = 0; i < list.Count; i++)
            {
                SetRoleDress(list[i].partType, list[i].model);
                // Matching uses the model name, not the part type: a model named "hat_head"
                // removes "_head" from the defaults still to apply. Going backwards keeps the
                // indexes valid while removing.
                for (int j = partList.Count -1 ; j >= 0; j--)
                {
                    if (list[i].model.Contains(partList[j]))
                    {
                        partList.Remove(partList[j]);
                    }
                }
            }
            for (int i = 0; i < partList.Count; i++)
            {
                // Each remaining suffix needs a DefalutDress entry, or the lookup throws.
                SetRoleDress(partList[i], DefalutDress[partList[i]].name);
            }
        }
        /// <summary>
        /// 设置角色模型
        /// </summary>
        /// <param name="type">1=head,2=body,3=hand,4=foot</param>
        /// <param name="dressName">内置模型名</param>
        public void SetRoleDress(int type, string dressName)
        {
            // Types outside 1 to 4 and null or empty names are ignored without a log.
            if (type < 1 || type > 4 || string.IsNullOrEmpty(dressName))
            {
                return;
            }

            string partName = string.Empty;

            //部件类型：1=head,2=body,3=hand,4=foot
            switch (type)
            {
                case 1:
                    partName = "_head";
                    break;
                case 2:
                    partName = "_body";
                    break;
                case 3:
                    partName = "_hand";
                    break;
                case 4:
                    partName = "_foot";
                    break;
            }

            //模型部件名称为"0"时，设置为默认人物模型
            if (dressName == "0")
            {
                // "0" maps to the recorded default child's own name, which the string overload
                // then shows again.
                SetRoleDress(partName, DefalutDress[partName].name);
            }
            else
            {
                //设置部件(人物模型)
                SetRoleDress(partName, dressName);
            }
        }

        /// <summary>
        /// 设置角色模型
        /// </summary>
        /// <param name="partName">部件部位 "_head","_body","_hand","_foot"</param>
        /// <param name="dressName">模型名</param>
        private void SetRoleDress(string partName, string dressName)
        {
            var ora = transform.GetChild(0);
            Transform defalt = null;
            bool isFind = false;
            for (var i = 0; i < ora.childCount; i++)
            {
                var t = ora.GetChild(i);
                string realName = t.name;

                if (realName.Contains(partName))
                {
                    // Keeps the last child with this suffix that was active before anything is
                    // switched, so it can be restored if no name matches.
                    if (t.gameObject.activeInHierarchy)
                        defalt = t;

                    t.gameObject.SetActive(realName == dressName);
                    if (realName == dressName)
                        isFind = true;
                }
            }

            // With no exact match, every variant was hidden above, so the previously active one is
            // shown again.
            if (!isFind)
            {
                if (defalt != null)
                    defalt.gameObject.SetActive(true);
                Debug.LogError("no dress named \"" + dressName + "\".");
            }
        }
    }
}
