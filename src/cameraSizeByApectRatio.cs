/*
 * Sets the camera's orthographic size once on wake, taking it from a curve keyed on the screen's
 * aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraSizeByApectRatio : MonoBehaviour {

    private Camera _thisCam;
    public AnimationCurve sizeByAspecRatio = new AnimationCurve(
            new Keyframe(2.2857144f, 5.96f),
            new Keyframe(1.7777778f, 4.62f),
            new Keyframe(1.6f, 4.16f),
            new Keyframe(1.3333334f, 3.48f),
            new Keyframe(1.1428572f, 2.99f)
            );

	private void Awake ()
    {
        _thisCam = GetComponent<Camera>();
        // The ratio is always the larger side over the smaller, so orientation does not matter.
        float width = Screen.width;
        float height = Screen.height;
        float ratio;

        if (height > width)
        {
            ratio = height / width;
        }
        else
        {
            ratio = width / height;
        }
        // The curve interpolates between keys; a 1920x1080 screen gives a ratio of 1.7778 and a
        // size of 4.62.
        _thisCam.orthographicSize = sizeByAspecRatio.Evaluate(ratio);
    }
}
