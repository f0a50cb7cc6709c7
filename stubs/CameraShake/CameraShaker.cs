// Stands in for CameraShaker of the EZ Camera Shake asset, as customised by the game (global
// namespace, lower-case API). It keeps the shakes it is given and the shake amount; nothing is
// drawn, so the camera does not move.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera's shaker; the one in the scene is reachable through instance.
/// </summary>
public class CameraShaker : MonoBehaviour
{
    /// <summary>
    /// The shaker of the scene, set when it wakes.
    /// </summary>
    public static CameraShaker instance;

    /// <summary>
    /// How strongly the continuous shakes play, 0..1 (the game sets it from the tap multiplier).
    /// </summary>
    public float shakeAmount;

    /// <summary>
    /// The shakes added so far.
    /// </summary>
    public List<CameraShakeInstance> ShakeInstances = new List<CameraShakeInstance>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Keeps the shake and hands it back.
    /// </summary>
    public CameraShakeInstance AddShake(CameraShakeInstance shake)
    {
        ShakeInstances.Add(shake);
        return shake;
    }
}
