/*
 * Conversions of the text the game stores (database cells, CSV fields) and searches of the object
 * tree: below an object by name, and up from an object for a component.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace CustomET
{
    public static class ExtensionTool
    {
        /// <summary>An empty text (e.g. a label not yet written) reads as 0.</summary>
        public static int ToInt(this string s)
        {
            return string.IsNullOrEmpty(s) ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads "true"/"True"/"false"/"False", as bool.ToString and the tables write them.</summary>
        public static bool ToBool(this string s)
        {
            return bool.Parse(s);
        }

        public static T ToEnum<T>(this string s)
        {
            return (T)Enum.Parse(typeof(T), s);
        }

        /// <summary>"1|2.5|3" with '|' gives the three values.</summary>
        public static T[] ToArray<T>(this string s, char separator)
        {
            string[] parts = s.Split(separator);
            T[] result = new T[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = (T)Convert.ChangeType(parts[i], typeof(T), CultureInfo.InvariantCulture);
            }
            return result;
        }

        public static string ToString<T>(this List<T> list, char separator)
        {
            return string.Join(separator.ToString(), list);
        }

        /// <summary>The first object below root (at any depth, inactive ones too) with the name, or null.</summary>
        public static Transform FindChildByName(this Transform root, string name)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (child.name == name) return child;
            }
            for (int i = 0; i < root.childCount; i++)
            {
                Transform found = FindChildByName(root.GetChild(i), name);
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject FindChildByName(this GameObject root, string name)
        {
            Transform found = FindChildByName(root.transform, name);
            return found == null ? null : found.gameObject;
        }

        /// <summary>The component on the object itself or the nearest parent that has it, or null.</summary>
        public static T FindComponentInParents<T>(this Transform t) where T : Component
        {
            for (Transform cur = t; cur != null; cur = cur.parent)
            {
                T c = cur.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }
}
