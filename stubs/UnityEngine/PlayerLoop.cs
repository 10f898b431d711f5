// Stand-in for the Unity engine (UnityEngine): the player loop, coroutines, Time, Screen, Debug, Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 unless set, unlike Unity, which reports the real
        /// window size and offers no setter.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the standard error stream, not to the Unity console.
        /// </summary>
        public static void Log(object pMessage) => Console.Error.WriteLine(pMessage);
        public static void LogError(object pMessage) => Console.Error.WriteLine("Error: " + pMessage);
    }

    public static class Application
    {
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float pSeconds) => mSeconds = pSeconds;
    }

    // A coroutine is a stack of enumerators: a yielded IEnumerator runs inside it at once.
    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal bool mDone;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        float mResumeTime = float.MinValue;
        Coroutine mAwaited;

        internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
        {
            mOwner = pOwner;
            mStack.Push(pRoutine);
        }

        internal void Step()
        {
            if (mDone || Time.time < mResumeTime || (mAwaited != null && !mAwaited.mDone))
            {
                return;
            }
            try
            {
                while (mStack.Count > 0)
                {
                    if (!mStack.Peek().MoveNext())
                    {
                        mStack.Pop();
                    }
                    else if (mStack.Peek().Current is IEnumerator lNested)
                    {
                        mStack.Push(lNested);
                    }
                    else
                    {
                        object lYielded = mStack.Peek().Current;
                        mAwaited = lYielded as Coroutine;
                        mResumeTime = lYielded is WaitForSeconds lWait ? Time.time + lWait.mSeconds : float.MinValue;
                        return;
                    }
                }
            }
            catch (Exception lException)
            {
                Debug.LogError(lException);
            }
            mDone = true;
        }
    }

    public static class PlayerLoop
    {
        internal static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> mBehaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots => GameObject.mScene.Where(pGo => !pGo.mDestroyed && pGo.transform.mParent == null).ToArray();

        // Starts run before the Updates; coroutines started during this frame wait for the next one.
        public static void RunFrame()
        {
            // Time advances by a fixed 0.02 s per RunFrame, unlike Unity, where it follows elapsed
            // real time.
            Time.time += 0.02f;
            Coroutine[] lCoroutines = mCoroutines.ToArray();
            MonoBehaviour[] lBehaviours = mBehaviours.Where(IsLive).ToArray();
            foreach (MonoBehaviour lBehaviour in lBehaviours.Where(pBehaviour => !pBehaviour.mStarted))
            {
                lBehaviour.mStarted = true;
                if (Call(lBehaviour, "Start") is IEnumerator lRoutine)
                {
                    lBehaviour.StartCoroutine(lRoutine);
                }
            }
            foreach (MonoBehaviour lBehaviour in lBehaviours.Where(IsLive))
            {
                Call(lBehaviour, "Update");
            }
            // Coroutines keep running while their object is inactive, unlike Unity, which stops
            // them when the object is deactivated; here only destruction stops them.
            foreach (Coroutine lCoroutine in lCoroutines.Where(pCoroutine => !pCoroutine.mOwner.mDestroyed))
            {
                lCoroutine.Step();
            }
            mCoroutines.RemoveAll(pCoroutine => pCoroutine.mDone || pCoroutine.mOwner.mDestroyed);
            mBehaviours.RemoveAll(pBehaviour => pBehaviour.mDestroyed);
            foreach (GameObject lRoot in Roots)
            {
                UI.LayoutRebuilder.Rebuild(lRoot.transform);
            }
        }

        public static void Reset()
        {
            foreach (GameObject lRoot in Roots)
            {
                Object.Destroy(lRoot);
            }
            mBehaviours.Clear();
            mCoroutines.Clear();
            Time.time = 0;
        }

        internal static void Register(MonoBehaviour pBehaviour) => mBehaviours.Add(pBehaviour);

        static bool IsLive(MonoBehaviour pBehaviour) => !pBehaviour.mDestroyed && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy;

        // Calls a Unity message (Awake, Start, Update) of any visibility; an exception is logged, as Unity does.
        internal static object Call(MonoBehaviour pBehaviour, string pMethod)
        {
            (Type, string) lKey = (pBehaviour.GetType(), pMethod);
            if (!mMethods.TryGetValue(lKey, out MethodInfo lMethod))
            {
                for (Type lType = lKey.Item1; lType != null && lMethod == null; lType = lType.BaseType)
                {
                    lMethod = lType.GetMethod(pMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                mMethods[lKey] = lMethod;
            }
            try
            {
                return lMethod?.Invoke(pBehaviour, null);
            }
            catch (TargetInvocationException lException)
            {
                Debug.LogError(lException.InnerException);
                return null;
            }
        }
    }
}
