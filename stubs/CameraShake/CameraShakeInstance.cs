// Stands in for CameraShakeInstance of the EZ Camera Shake asset, as customised by the game
// (global namespace): the settings of one shake.
using UnityEngine;

/// <summary>
/// One shake: its strength, roughness, influences, fades and the preset that made it.
/// </summary>
public class CameraShakeInstance
{
    public float magnitude;
    public float roughness;
    public Vector3 positionInfluence;
    public Vector3 rotationInfluence;
    public bool deleteOnInactive;
    public bool instant;

    /// <summary>
    /// The game's ShakePreset that built this shake.
    /// </summary>
    public ScriptableObject preset;

    /// <summary>
    /// Seconds to fade in and out; 0 for a shake that runs until it is removed.
    /// </summary>
    public float fadeInDuration;
    public float fadeOutDuration;

    public CameraShakeInstance()
    {
    }

    public CameraShakeInstance(float fadeInTime, float fadeOutTime)
    {
        fadeInDuration = fadeInTime;
        fadeOutDuration = fadeOutTime;
    }
}
