/*
 * Stand-in for the Unity engine's player loop. The host sets BuildScene, Log and Quit, runs its
 * commands through Run and calls Frame once a frame with the shared clock. A frame runs the
 * continuations queued before it, Start, Update, the frame hooks and the coroutines, then the scene
 * load asked for during it. Everything runs as a task of the loop's own TaskScheduler, so
 * ContinueWith continuations come back to this loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<int> BuildScene;
        public static Action<string> Log;
        public static Action Quit;
        internal static Action frameHooks;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int sceneToLoad = -1;
        static readonly Loop loop = new Loop();
        internal static TaskScheduler MainThread => loop;

        sealed class Loop : TaskScheduler
        {
            internal readonly List<Task> queue = new List<Task>();
            protected override void QueueTask(Task task) => queue.Add(task);
            protected override bool TryExecuteTaskInline(Task task, bool queued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => queue;
            internal void Execute(Task task) => TryExecuteTask(task);
        }

        // Runs an action as a task of the loop, printing what it throws.
        public static void Run(Action action)
        {
            var task = new Task(action);
            task.RunSynchronously(loop);
            if (task.Exception != null)
                Debug.Log(task.Exception.InnerException);
        }

        public static void Frame(double now)
        {
            time = now;
            Run(() =>
            {
                var queued = loop.queue.ToList();
                loop.queue.Clear();
                queued.ForEach(loop.Execute);
                StartBehaviours();
                foreach (var b in behaviours.ToArray())
                    if (b.update != null && Alive(b))
                        Safe(() => b.update.Invoke(b, null));
                Safe(frameHooks);
                foreach (var c in coroutines.ToList())
                    if (c.resumeAt <= time + 1e-9 && coroutines.Contains(c))
                        Step(c);
                if (sceneToLoad >= 0)
                    LoadScene();
            });
        }

        // Loads the scene asked for: all but the kept objects go, the host builds the scene, and
        // its behaviours get Awake, then Start.
        internal static void LoadScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                o.Remove();
            behaviours.RemoveAll(b => !b.gameObject.alive);
            BuildScene(index);
            StartBehaviours();
        }

        static bool Alive(MonoBehaviour b) => b.gameObject.alive && b.gameObject.components.Contains(b) && b.isActiveAndEnabled;

        static void StartBehaviours()
        {
            behaviours.RemoveAll(b => !b.gameObject.alive);
            var waking = behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList();
            foreach (var b in waking)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.ToList())
                if (b.awoken && !b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                    b.update = Method(b, "Update");
                }
        }

        // Calls a message method (Awake, Start, Update, OnJoinedRoom ...) whatever its access.
        internal static void Call(MonoBehaviour b, string message)
        {
            var method = Method(b, message);
            if (method != null)
                Safe(() => method.Invoke(b, null));
        }

        internal static MethodInfo Method(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);

        internal static void Safe(Action action)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log((e is TargetInvocationException ? e.InnerException : e).ToString());
            }
        }

        internal static Coroutine Start(Coroutine c)
        {
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which) => coroutines.RemoveAll(which);

        // Runs a coroutine to its next yield and schedules when it resumes.
        static void Step(Coroutine c)
        {
            bool more = false;
            Safe(() => more = c.routine.MoveNext());
            if (!more || !c.owner.gameObject.alive)
            {
                coroutines.Remove(c);
                return;
            }
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.resumeAt = time + w.seconds; break;
                case WaitForSecondsRealtime w: c.resumeAt = time + w.seconds; break;
                default: c.resumeAt = time + 1e-6; break;
            }
        }
    }
}
