/*
 * Random selection helpers: drawing distinct items from a list, and picking an index by integer
 * weights given as strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RandomUtil
{
    /// <summary>
    /// 抽outCount个不重复数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> RandomTs<T>(int outCount, List<T> ins)
    {
        // Works on a copy so the caller's list is left unchanged. An outCount above ins.Count ends
        // up indexing an empty list, which throws.
        List<T> tmps = new List<T>();
        foreach (T item in ins)
        {
            tmps.Add(item);
        }

        List<T> outs = new List<T>();
        for (int i = 0; i < outCount; i++)
        {
            int randIndex = UnityEngine.Random.Range(0, tmps.Count);
            outs.Add(tmps[randIndex]);
            tmps.RemoveAt(randIndex);
        }

        return outs;
    }
    /// <summary>
    /// 按照权重返回第几个
    /// </summary>
    public static int RandomByWeights(string[] weights)
    {
        System.Random ro = new System.Random();
        int totalWeight = Sum(weights);//权重之和
        // Example: weights 2, 3, 5 total 10; a roll of 4 is first reached by the running sum 5, so
        // index 1 is returned. Empty or all-zero weights return 0.
        int randomPrimary = ro.Next(1, totalWeight + 1);//权重之和中取一个数
        int curIdx = 0;
        int resIdx = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            curIdx += Convert.ToInt32(weights[i]);
            if (curIdx >= randomPrimary)
            {//在那个区间
                resIdx = i;
                break;
            }
        }

        return resIdx;
    }

    private static int Sum(string[] d)
    {
        int sum = 0;
        for (int i = 0; i < d.Length; i++)
        {
            sum += Convert.ToInt32(d[i]);
        }
        return sum;
    }
}
