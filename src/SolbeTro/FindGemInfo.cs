/*
 * Fills listPlus in the constructor with three two-number rows, i*100 and i/10, giving [0,0],
 * [100,0.1] and [200,0.2].
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;


namespace SolbeTro
{
    public class FindGemInfo
    {
        public List<List<float>> listPlus = new List<List<float>>();

        public FindGemInfo()
        {
            listPlus.Clear();
            for (int i = 0; i < 3; i++)
            {
                List<float> list = new List<float>();
                list.Add(i * 100);
                list.Add(i / 10f);
                listPlus.Add(list);
            }
        }
    }

}
