/*
 * Base asset for camera shake presets. Subclasses build a CameraShakeInstance and supply magnitude
 * and roughness over time, and Activate hands a fresh instance to the camera shaker.
 */
using UnityEngine;

public abstract class ShakePreset : ScriptableObject {
    public float fadeInTime;
    public float fadeOutTime;
    public bool deleteOnInactive = true;
    public Vector3 positionInfluence;
    public Vector3 rotationInfluence;

    public void Activate() {
        CameraShaker.instance.AddShake(GetShakeInstance());
    }
    public abstract CameraShakeInstance GetShakeInstance();

    public abstract float GetMagnitude(float time);
    public abstract float GetRoughness(float time);

    /// <summary>
    /// Seeds the instance with time-zero magnitude and roughness, this preset's influence and
    /// delete settings, and a back-reference to the preset.
    /// </summary>
    protected void InitInstance(CameraShakeInstance instance) {
        instance.magnitude = GetMagnitude(0);
        instance.roughness = GetRoughness(0);
        instance.positionInfluence = positionInfluence;
        instance.rotationInfluence = rotationInfluence;
        instance.deleteOnInactive = deleteOnInactive;
        instance.preset = this;
    }
}
