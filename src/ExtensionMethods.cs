/*
 * Small helpers for parsing enum names, setting transform scale and position, and finding the
 * active toggle.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Small helpers on strings, transforms and toggle groups.
    /// </summary>
    public static class ExtensionMethods
    {
        public static T GetStringEnum<T>(this string value)
        {
            // Enum.Parse is case-sensitive here and throws on a name that is not a member.
            return (T)Enum.Parse(typeof(T), value);
        }

        public static void ResetTrans(this Transform trans, float scale, bool resetPos)
        {
            // Applies one factor to all three axes, so 2 gives (2, 2, 2).
            trans.localScale = Vector3.one * scale;
            if (resetPos)
            {
                trans.localPosition = Vector3.zero;
            }
        }

        public static void SetLocalY(this Transform trans, float y)
        {
            var pos = trans.localPosition;
            pos.y = y;
            trans.localPosition = pos;
        }

        public static Toggle GetActive(this ToggleGroup group)
        {
            // Gives null when no toggle of the group is on.
            return group.ActiveToggles().FirstOrDefault();
        }
    }
}
