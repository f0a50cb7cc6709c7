/*
 * A shake preset with fixed magnitude and roughness. It builds its shake with the preset's fade-in
 * and fade-out times.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShakePreset - OneShot", menuName = "ShakePresets/OneShot - ShakePreset", order = 1)]
public class OneShotShakePreset : ShakePreset {
    public float magnitude;
    public float roughness;

    public override CameraShakeInstance GetShakeInstance() {
        CameraShakeInstance instance = new CameraShakeInstance(fadeInTime, fadeOutTime);
        InitInstance(instance);
        return instance;
    }

    /// <summary>
    /// Time is ignored; every sample returns the same value.
    /// </summary>
    public override float GetMagnitude(float time) {
        return magnitude;
    }

    public override float GetRoughness(float time) {
        return roughness;
    }
}
