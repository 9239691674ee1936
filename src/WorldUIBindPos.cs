using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the views that stay above a point of the world.
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
    }
}
