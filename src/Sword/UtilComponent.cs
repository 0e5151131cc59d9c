/*
 * Looks up a named child under a component's transform and returns either its GameObject or one of
 * its components. It gives null when the root, the child or the component is missing.
 */
using UnityEngine;

namespace Sword
{
  public static class UtilComponent
  {
    public static GameObject GetChild(this Component root,string name)
    {
      GameObject go = null;
      if(root!=null){
        Transform child = root.transform.FindChild(name);
        if(child!=null){
          go = child.gameObject;
        }
      }
      return go;
    }

    public static T GetChild<T>(this Component root,string name) where T : Component
    {
      var gameObject = root.GetChild(name);
      // Uses Unity's object-to-bool check, so a missing child returns null before GetComponent is
      // reached.
      if (!gameObject)
      {
        return null;
      }
      return gameObject.GetComponent<T>();
    }

  
  }
}
