/// <summary>
/// Contract for string-keyed events: listeners add or remove a callback under an event name, and
/// Dispatch carries one untyped data object of the kind the callback takes.
/// </summary>
public delegate void EventDispatcherDelegate(object evtData);
public interface IEventDispatcher
{
    void AddListener(string evtName, EventDispatcherDelegate callback);

    void RemoveListener(string evtName, EventDispatcherDelegate callback);

    void Dispatch(string evtName, object evt);
}
