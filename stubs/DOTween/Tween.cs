// Stands in for DG.Tweening.Tween (DOTween): a value animated over scaled time, advanced by
// DOTween.Tick from the player loop.
namespace DG.Tweening
{
    /// <summary>
    /// Called when a tween completes.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// A tween or a sequence. It plays from creation, and is killed when it completes unless
    /// SetAutoKill(false) keeps it for Restart.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float position;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool autoKill = true;
        internal bool started;
        internal TweenCallback onComplete;

        /// <summary>
        /// Moves the tween to a position (seconds from its start) and applies the values there;
        /// reaching the end completes it and raises OnComplete.
        /// </summary>
        internal void Goto(float to)
        {
            if (!started)
            {
                started = true;
                Startup();
            }

            position = to;
            Render(to);

            if (to >= duration && !isComplete)
            {
                isComplete = true;
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Goes back to the start values, not complete.
        /// </summary>
        internal virtual void Rewind()
        {
            if (started)
            {
                Render(0f);
            }

            position = 0f;
            isComplete = false;
        }

        /// <summary>
        /// Reads the start values, once, when the tween first moves.
        /// </summary>
        internal virtual void Startup()
        {
        }

        internal abstract void Render(float at);

        /// <summary>
        /// True when an animated object has been destroyed; DOTween's safe mode then kills the
        /// tween.
        /// </summary>
        internal abstract bool TargetDestroyed();
    }
}
