using UnityEngine;

namespace States
{
    /// <summary>
    /// Marks the place in a connector where a prefab (e.g. an animated title) is put.
    /// </summary>
    public class InjectPrefab : MonoBehaviour
    {
    }
}
