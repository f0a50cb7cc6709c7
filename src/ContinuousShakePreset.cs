/*
 * A shake preset whose magnitude and roughness come from animation curves sampled by time. By
 * default the curves go from 0 at time 0 to 0.2 and 3 at time 1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShakePreset - Continuous", menuName = "ShakePresets/Continuous - ShakePreset", order = 2)]
public class ContinuousShakePreset : ShakePreset {
    public AnimationCurve magnitude = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.2f));
    public AnimationCurve roughness = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 3));

    public override CameraShakeInstance GetShakeInstance() {
        // Uses the constructor with no fade times, unlike the one-shot presets.
        CameraShakeInstance instance = new CameraShakeInstance();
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
