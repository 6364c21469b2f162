/*
 * Builds a new GameObject under an optional parent and resets its local position, rotation and
 * scale, so the returned transform sits exactly on the parent's origin.
 */
using UnityEngine;

namespace JalveTia.Comp
{
    public static class CompUtil
    {
        public static Transform Create(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            Transform transform = go.transform;
            // With a null parent the object stays at the scene root, and the local values set
            // below are then world values.
            if (parent != null)
            {
                transform.SetParent(parent);
            }
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.localRotation = Quaternion.identity;
            go.name = name;
            return transform;
        }

    }
}
