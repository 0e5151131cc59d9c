/*
 * Runs each registered action once a second, starting one second after Init, which Awake calls.
 * Duplicate registrations of the same delegate are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SolbeTro
{
	public class TimeCountMgr : MonoSingletonBase<TimeCountMgr>
	{
		List<Action> actions = new List<Action>();
		void Awake()
		{
			Init();
		}

		void Start()
		{
			
		}

		public void AddAction(Action act)
		{
			if(!actions.Contains(act))
			actions.Add(act);
		}
		public override void Init()
		{
			InvokeRepeating("run",1f,1f);
		}

		void run()
		{
			// Count is re-read on every pass, so an action added during a run also runs in that
			// pass.
			for(int i=0;i<actions.Count;i++)
			{
				actions[i]();
			}
		}


	}
}
