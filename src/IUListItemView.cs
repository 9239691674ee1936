using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the views that fill a row of a list.
    /// </summary>
    public class IUListItemView : MonoBehaviour
    {
    }
}
