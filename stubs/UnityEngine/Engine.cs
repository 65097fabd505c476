// Stand-in for the Unity engine: the scene and the frame loop that the engine drives.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A frame: Start for scripts not yet started, Update for every script, coroutines waiting
    /// on `yield return null` (or a download), the destroys of the frame, coroutines waiting on
    /// WaitForEndOfFrame, then the destroys made by those.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static List<IEnumerator> nextFrame = new List<IEnumerator>();
        static List<IEnumerator> endOfFrame = new List<IEnumerator>();

        /// <summary>
        /// Runs frames until Application.Quit, or the given number of frames.
        /// </summary>
        public static void Run(int frames = int.MaxValue)
        {
            for (int i = 0; i < frames && !Application.quitting; i++)
                Frame();
        }

        /// <summary>
        /// Empties the scene: no objects, scripts, coroutines or pending quit remain.
        /// </summary>
        public static void Clear()
        {
            behaviours.Clear();
            colliders.Clear();
            cameras.Clear();
            pendingDestroy.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            Application.quitting = false;
        }

        static void Frame()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && !behaviour.destroyed)
                    behaviour.SendMessage("Update");
            }
            Resume(ref nextFrame);
            DestroyPending();
            Resume(ref endOfFrame);
            DestroyPending();
        }

        // Runs a coroutine up to its next yield, and files it by what it waits on.
        internal static void Step(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            if (routine.Current is WaitForEndOfFrame)
                endOfFrame.Add(routine);
            else
                nextFrame.Add(routine);
        }

        static void Resume(ref List<IEnumerator> waiting)
        {
            List<IEnumerator> due = waiting;
            waiting = new List<IEnumerator>();
            foreach (IEnumerator routine in due)
                Step(routine);
        }

        static void DestroyPending()
        {
            foreach (Object obj in pendingDestroy.ToArray())
                obj.DestroyNow();
            pendingDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
        }
    }
}
