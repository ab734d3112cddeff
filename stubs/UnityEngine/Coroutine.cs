// Stand-in for the Unity engine (UnityEngine): coroutines and their yield values, stepped by the player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private float _waitUntil;
        private Coroutine _waitFor;
        internal bool _endOfFrame;
        internal bool _done;
        internal int _lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool Ready()
        {
            if (_done || _endOfFrame || _lastFrame == Time.frameCount)
            {
                return false;
            }
            if (_waitFor != null && !_waitFor._done)
            {
                return false;
            }
            return Time.time + 1e-4f >= _waitUntil;
        }

        internal void Stop()
        {
            _done = true;
            _stack.Clear();
            _owner._coroutines.Remove(this);
        }

        internal void Step()
        {
            _lastFrame = Time.frameCount;
            _waitUntil = 0f;
            _waitFor = null;
            _endOfFrame = false;
            while (_stack.Count > 0 && !_done)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other)
                {
                    if (other._done)
                    {
                        continue;
                    }
                    _waitFor = other;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    _waitUntil = Time.time + w._seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    _endOfFrame = true;
                }
                return;
            }
            Stop();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
