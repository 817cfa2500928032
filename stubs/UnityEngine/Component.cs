// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke) and the
// coroutine yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        /// <summary>
        /// In this stub this is only a flag; in Unity, changing enabled also sends OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            co.Step();
            if (!co.done) EngineHost.Coroutines.Add(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)EngineHost.Call(this, methodName));
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.Invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time });
        }
    }

    public sealed class Coroutine
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Wait wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal void Step()
        {
            if (!routine.MoveNext()) { done = true; return; }
            yieldFrame = Time.frameCount;
            switch (routine.Current)
            {
                case WaitForSeconds w: wait = Wait.Seconds; resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: wait = Wait.EndOfFrame; break;
                // Any other yielded value, including a Coroutine, resumes on the next frame here,
                // whereas Unity waits until a yielded Coroutine finishes.
                default: wait = Wait.NextFrame; break;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
}
