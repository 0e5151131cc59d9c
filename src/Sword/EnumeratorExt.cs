/*
 * Extension methods that wrap a GameObject in a new child enumerator, so each call starts a fresh
 * walk before the first child.
 */
using Sword;

namespace Sword
{
public static class EnumeratorExt
{

  public static GOEnumerator GetEnumerator(this UnityEngine.GameObject go)
  {
    return new GOEnumerator(go);
  }
  public static CompEnumerator<T> GetEnumerator<T>(this UnityEngine.GameObject go) where T :UnityEngine.Component{
    return new CompEnumerator<T>(go);
  }
  
}
}
