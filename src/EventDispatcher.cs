/*
 * Routes named events to callbacks through the shared EventDispatcher instance. Listeners are kept
 * per event name in registration order, and Dispatch calls each with an optional payload.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventDispatcher : Singleton<EventDispatcher>, IEventDispatcher
{
	private Dictionary<string, List<EventDispatcherDelegate>> m_listeners = new Dictionary<string, List<EventDispatcherDelegate>>();
	
	public void AddListener(string evtName, EventDispatcherDelegate callback)
	{
		List<EventDispatcherDelegate> listenerList = null;
		if (m_listeners.TryGetValue(evtName, out listenerList))
		{
			// Removing before adding keeps one copy per callback and moves a re-registered
			// callback to the end of the call order.
			listenerList.Remove(callback);
			listenerList.Add(callback);
		}
		else
		{
			listenerList = new List<EventDispatcherDelegate>();
			listenerList.Add(callback);
			m_listeners.Add(evtName, listenerList);
		}
	}
	
	public void RemoveListener(string evtName, EventDispatcherDelegate callback)
    {
        List<EventDispatcherDelegate> listenerList = null;
        if(m_listeners.TryGetValue(evtName, out listenerList))
        {
            for(int i = 0; i < listenerList.Count; ++i)
            {
                listenerList.Remove(callback);
            }            
        }
    }	
	
	public void Dispatch(string evtName, object evt = null)
	{
		List<EventDispatcherDelegate> listenerList = null;
		// Names with no listeners are ignored; the payload defaults to null.
		if (m_listeners.TryGetValue(evtName, out listenerList))
		{		
            // Calls a copy of the list, so a listener that removes or re-adds itself during the call
            // makes no other listener skipped or called twice.
            var listeners = listenerList.ToArray();
            for (int i = 0; i < listeners.Length; ++i)
            {
                listeners[i](evt);
            }
		}
	}
}
