/*
 * Lets the direct children of a GameObject be walked one by one, either as GameObjects or as the
 * component of type T on each child. Each enumerator is also its own enumerable, so GetEnumerator
 * hands back the same instance and its position is shared. After a full walk, further walks yield
 * nothing until Reset puts the index back before the first child.
 */
using System.Collections;
using UnityEngine;

namespace Sword
{
  public class GOEnumerator : IEnumerator, IEnumerable
  {
    /// <summary>
    /// Starts before child 0, so Current is only meaningful after MoveNext has returned true.
    /// </summary>
    private int _index = -1;
    public Transform transform;

    public GOEnumerator(GameObject go){
      transform = go.transform;
    }

    #region Field
    
    public object Current
    {
      get{
        return transform.GetChild(_index).gameObject;
      }
    }



    public IEnumerator GetEnumerator ()
    {
      return this;
    }


    #endregion Field

    #region IEnumerator

    public bool MoveNext ()
    {

      // Pre-increments, so the first call moves to child 0. childCount is read on every call,
      // which means children added or removed during a walk change where it ends.
      return (++_index) < transform.childCount;
    }

    public void Reset ()
    {
      _index = -1;
    }
    #endregion IEnumerator
  }
  public class CompEnumerator<T> : IEnumerator, IEnumerable where T : Component
  {
    private int _index = -1;
    public Transform transform;
    
    public CompEnumerator(GameObject go){
      transform = go.transform;
    }
    
    
    #region Field
    
    public object Current
    {
      get{
        // Yields null for a child that has no T rather than skipping that child.
        return transform.GetChild(_index).GetComponent<T>();
      }
    }
    
    
    
    public IEnumerator GetEnumerator ()
    {
      return this;
    }
    
    
    #endregion Field
    
    #region IEnumerator
    
    public bool MoveNext ()
    {
      
      return (++_index) < transform.childCount;
    }
    
    public void Reset ()
    {
      _index = -1;
    }
    #endregion IEnumerator
  }
}
