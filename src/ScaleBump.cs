/*
 * Plays a reusable punch-scale tween when the object is clicked or Bump is called. The sequence is
 * built once in Awake and restarted only when it is not already playing.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleBump : MonoBehaviour {
    
    [SerializeField]
    private Vector3 _scaleBy = new Vector3(0.1f, 0.1f, 0.1f);
    
    [SerializeField]
    private float _duration = 0.5f;

    private Tweener _currentTween;
    private Sequence _sequence;
    
    private readonly Vector3 _vectorOne = Vector3.one;

    void Awake() {
        transform.localScale = _vectorOne;
        _sequence = DOTween
            .Sequence()
            .Insert(0f, transform.DOPunchScale(_scaleBy, _duration).OnComplete(ResetScale))
            .SetAutoKill(false);
    }

    public void Bump() {
        if (_sequence.IsPlaying() == false) {
            _sequence.Restart();
        }
    }

    private void ResetScale() {
        transform.localScale = _vectorOne;
    }

    void OnMouseDown() {
        Bump();
    }

    // The sequence is kept for Restart, so it is released here.
    void OnDestroy() {
        _sequence.Kill();
    }
}
