/*
 * A shake preset with curve-driven magnitude and roughness. It builds an instant shake using the
 * preset's fade-in and fade-out times, unlike the continuous preset, which passes no fade times.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShakePreset - OneShotCurve", menuName = "ShakePresets/OneShotCurve - ShakePreset",
    order = 2)]
public class OneShotCurveShakePreset : ShakePreset {
    public AnimationCurve magnitude = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.2f));
    public AnimationCurve roughness = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 3));

    public override CameraShakeInstance GetShakeInstance() {
        // The instant flag is set here because InitInstance only copies magnitude, roughness,
        // influences, the delete flag and the preset.
        CameraShakeInstance instance = new CameraShakeInstance(fadeInTime, fadeOutTime) {instant = true};

        InitInstance(instance);
        return instance;
    }

    public override float GetMagnitude(float time) {
        return magnitude.Evaluate(time);
    }

    public override float GetRoughness(float time) {
        return roughness.Evaluate(time);
    }
}
