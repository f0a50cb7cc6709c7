// Stand-in for UnityEngine.Coroutine (Unity engine, not available here): a running coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A running coroutine, returned by StartCoroutine. Yielding it from another coroutine waits
    /// for it to finish. Nested IEnumerators run inside it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private const double Epsilon = 1e-6;

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool finished;

        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private int _yieldFrame;
        private double _resumeScaled = -1;
        private double _resumeUnscaled = -1;
        private Coroutine _waitCoroutine;
        private AsyncOperation _waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
        }

        /// <summary>
        /// Whether the coroutine may resume in this frame.
        /// </summary>
        internal bool Ready()
        {
            if (Time.frameCount <= _yieldFrame)
            {
                return false;
            }

            if (_resumeScaled >= 0 && Time.scaledTime + Epsilon < _resumeScaled)
            {
                return false;
            }

            if (_resumeUnscaled >= 0 && Time.unscaledTimeDouble + Epsilon < _resumeUnscaled)
            {
                return false;
            }

            if (_waitCoroutine != null && !_waitCoroutine.finished)
            {
                return false;
            }

            if (_waitOperation != null && !_waitOperation.isDone)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the coroutine to its next yield (or its end).
        /// </summary>
        internal void Advance()
        {
            _resumeScaled = -1;
            _resumeUnscaled = -1;
            _waitCoroutine = null;
            _waitOperation = null;

            while (!finished)
            {
                if (_stack.Count == 0)
                {
                    finished = true;
                    return;
                }

                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                    return;
                }

                if (finished)
                {
                    return;
                }

                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }

                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }

                // Any yielded value not handled below, null included, resumes on the next frame;
                // this stub has no later point in the same frame, where Unity resumes after
                // WaitForEndOfFrame.
                _yieldFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    _resumeScaled = Time.scaledTime + wait.seconds;
                }
                else if (yielded is WaitForSecondsRealtime waitRealtime)
                {
                    _resumeUnscaled = Time.unscaledTimeDouble + waitRealtime.waitTime;
                }
                else if (yielded is Coroutine other)
                {
                    _waitCoroutine = other;
                }
                else if (yielded is AsyncOperation operation)
                {
                    _waitOperation = operation;
                }

                return;
            }
        }
    }
}
