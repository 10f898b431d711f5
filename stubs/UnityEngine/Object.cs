// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Destruction happens at once here, so the object compares equal to null right after this
        /// call, unlike Unity, which destroys it after the current Update loop; no OnDestroy
        /// message is sent either, though Unity sends one.
        /// </summary>
        public static void Destroy(Object pObject)
        {
            if ((object)pObject == null || pObject.mDestroyed)
            {
                return;
            }
            if (pObject is GameObject lGameObject)
            {
                lGameObject.transform.Detach();
                foreach (GameObject lDead in lGameObject.Tree(false))
                {
                    lDead.mDestroyed = true;
                    lDead.mComponents.ForEach(pComponent => pComponent.mDestroyed = true);
                }
                GameObject.mScene.RemoveAll(pGo => pGo.mDestroyed);
                return;
            }
            (pObject as Component)?.gameObject.mComponents.Remove((Component)pObject);
            pObject.mDestroyed = true;
        }

        public static T Instantiate<T>(T pOriginal) where T : Object => (T)Instantiate((Object)pOriginal);

        public static Object Instantiate(Object pOriginal)
        {
            if (pOriginal is GameObject lPrefab && lPrefab.mLayout != null)
            {
                return Resources.Build(lPrefab.name, lPrefab.mLayout);
            }
            throw new NotSupportedException("The stand-in only instantiates prefabs from Resources.Load, not " + pOriginal);
        }

        public static bool operator ==(Object pA, Object pB)
        {
            bool lANull = (object)pA == null || pA.mDestroyed;
            bool lBNull = (object)pB == null || pB.mDestroyed;
            return (object)pA == null || (object)pB == null ? lANull && lBNull : ReferenceEquals(pA, pB);
        }

        public static bool operator !=(Object pA, Object pB) => !(pA == pB);
        public override bool Equals(object pOther) => ReferenceEquals(this, pOther);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> mScene = new List<GameObject>();
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal string[] mLayout;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string pName) : this(pName, true)
        {
        }

        internal GameObject(string pName, bool pInScene)
        {
            name = pName;
            mTransform = new Transform { mGameObject = this };
            mComponents.Add(mTransform);
            if (pInScene)
            {
                mScene.Add(this);
            }
        }

        public Transform transform => mTransform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag here: OnEnable and OnDisable are not called, unlike Unity.
        /// </summary>
        public void SetActive(bool pValue) => activeSelf = pValue;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type pType)
        {
            if (pType == typeof(RectTransform) && !(mTransform is RectTransform))
            {
                mTransform = mTransform.ReplaceBy(new RectTransform { mGameObject = this });
                mComponents[0] = mTransform;
            }
            if (typeof(Transform).IsAssignableFrom(pType))
            {
                return mTransform;
            }
            Component lComponent = (Component)Activator.CreateInstance(pType, true);
            lComponent.mGameObject = this;
            mComponents.Add(lComponent);
            if (lComponent is MonoBehaviour lBehaviour)
            {
                PlayerLoop.Register(lBehaviour);
                // Awake runs here even on an inactive object, unlike Unity, which waits until the
                // object is activated; OnEnable is not called.
                PlayerLoop.Call(lBehaviour, "Awake");
            }
            return lComponent;
        }

        public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => activeInHierarchy ? Tree(true).SelectMany(pGo => pGo.mComponents.OfType<T>()).FirstOrDefault() : default;

        internal IEnumerable<GameObject> Tree(bool pActiveOnly)
        {
            yield return this;
            foreach (Transform lChild in mTransform.mChildren.ToArray())
            {
                if (!pActiveOnly || lChild.gameObject.activeSelf)
                {
                    foreach (GameObject lObject in lChild.gameObject.Tree(pActiveOnly))
                    {
                        yield return lObject;
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject.mTransform;
        public override string name { get => mGameObject.name; set => mGameObject.name = value; }

        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator pRoutine)
        {
            // Starts even on an inactive object, where Unity logs an error and starts nothing.
            Coroutine lCoroutine = new Coroutine(this, pRoutine);
            PlayerLoop.mCoroutines.Add(lCoroutine);
            lCoroutine.Step();
            return lCoroutine;
        }
    }
}
