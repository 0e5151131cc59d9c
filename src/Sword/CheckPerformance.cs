/*
 * Logs code blocks that run too long. CalculateStart and CalculateEnd are used in pairs and share
 * one static start time, so nested or overlapping timings overwrite each other. Calls to both are
 * compiled away unless the Preformance symbol is defined.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Sword
{
  public class CheckPerformance : IDisposable
  {

    private long time;
    private static long curTime;
	


    public CheckPerformance()
    {
      time = System.DateTime.Now.Ticks;
    }

    ~CheckPerformance()
    {
    }

    #region IDisposable implementation

    public void Dispose()
    {
    }

    #endregion IDisposable implementation
    
    [Conditional("Preformance")]
    public static void CalculateStart()
    {
      curTime = System.DateTime.Now.Ticks;
    }
    
    [Conditional("Preformance")]
    public static void CalculateEnd(System.String name){

      long endtime = System.DateTime.Now.Ticks;
      // A tick is 100 ns, so 100*1000 ticks is 10 ms; only longer blocks are logged, as errors.
      if(endtime-curTime>100*1000){
        Debug.LogError("now "+endtime+" curTime "+curTime+" name "+name);
      }
    }
  }
}
