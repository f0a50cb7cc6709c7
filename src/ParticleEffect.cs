/*
 * Effect stores an intensity and runs a subclass-supplied action whenever it is set.
 * ParticleEffect uses that action to scale a nested UI element by a curve of the intensity.
 */
using UnityEngine;
using UnityEngine.Events;

public class Effect : MonoBehaviour {
    protected float intensity;
    protected UnityAction action;

    public void SetAmount(float amount) {
        intensity = amount;
        if (action != null) {
            action();
        }
    }
}

public class ParticleEffect : Effect {

    [SerializeField]
    private AnimationCurve _intensity;

    [SerializeField]
    private Vector3 _scaleTo = new Vector3(4f, 4f, 4f);

    private RectTransform _rectTransform;
    private Camera _mainCamera;

    void Awake() {
        _mainCamera = Camera.main;
        GetComponent<Canvas>().worldCamera = _mainCamera;
        // Expects a grandchild holding a RectTransform. The action is assigned only here, so
        // SetAmount before Awake just stores the value.
        _rectTransform = transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();

        action = () => {
            // For example, a curve value of 0.5 with the default target gives a scale of (2, 2,
            // 2).
            _rectTransform.localScale = _scaleTo * _intensity.Evaluate(intensity);
        };
    }
}
