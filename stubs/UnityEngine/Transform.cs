// Stand-in for the Unity engine (UnityEngine): Transform, RectTransform, Camera, Canvas, LineRenderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        internal Vector3 mLocalPosition;

        public Transform parent { get => mParent; set => SetParent(value); }
        public int childCount => mChildren.Count;
        public Vector3 localScale { get; set; } = Vector3.one;
        public virtual Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }

        public Vector3 position
        {
            // Unlike Unity, world position here is only the sum of parent positions; parent
            // rotation and scale are ignored.
            get => mParent == null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent == null ? value : value - mParent.position;
        }


        /// <summary>
        /// Unlike Unity's SetParent, which by default keeps the world position, this keeps
        /// localPosition, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform pParent)
        {
            if (!ReferenceEquals(pParent, mParent))
            {
                Detach();
                mParent = pParent;
                pParent?.mChildren.Add(this);
            }
        }

        public Transform GetChild(int pIndex) => mChildren[pIndex];

        public Transform Find(string pPath)
        {
            Transform lCurrent = this;
            foreach (string lStep in pPath.Split('/'))
            {
                lCurrent = lCurrent?.mChildren.Find(pChild => pChild.gameObject.name == lStep);
            }
            return lCurrent;
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public int GetSiblingIndex() => mParent == null ? 0 : mParent.mChildren.IndexOf(this);

        public void SetSiblingIndex(int pIndex)
        {
            if (mParent != null && mParent.mChildren.Remove(this))
            {
                mParent.mChildren.Insert(Math.Clamp(pIndex, 0, mParent.mChildren.Count), this);
            }
        }

        internal void Detach()
        {
            mParent?.mChildren.Remove(this);
            mParent = null;
        }

        internal Transform ReplaceBy(Transform pNew)
        {
            if (mParent != null)
            {
                mParent.mChildren[GetSiblingIndex()] = pNew;
            }
            (pNew.mParent, pNew.mChildren, pNew.mLocalPosition, pNew.localScale) = (mParent, mChildren, mLocalPosition, localScale);
            mChildren.ForEach(pChild => pChild.mParent = pNew);
            (mParent, mChildren, mDestroyed) = (null, new List<Transform>(), true);
            return pNew;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector3 anchoredPosition3D { get => mLocalPosition; set => mLocalPosition = value; }

        // localPosition is (anchoredPosition.x, anchoredPosition.y, z): both read the same storage.
        public Vector2 anchoredPosition
        {
            get => mLocalPosition;
            set => mLocalPosition = new Vector3(value.x, value.y, mLocalPosition.z);
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Mul(sizeDelta, pivot);
            set
            {
                Vector2 lOffset = value - offsetMin;
                sizeDelta -= lOffset;
                anchoredPosition += Mul(lOffset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Mul(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 lOffset = value - offsetMax;
                sizeDelta += lOffset;
                anchoredPosition += Mul(lOffset, pivot);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 lSize = Stretched() + sizeDelta;
                return new Rect(-pivot.x * lSize.x, -pivot.y * lSize.y, lSize.x, lSize.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis pAxis, float pSize)
        {
            Vector2 lSize = pSize * Vector2.one - Stretched();
            sizeDelta = pAxis == Axis.Horizontal ? new Vector2(lSize.x, sizeDelta.y) : new Vector2(sizeDelta.x, lSize.y);
        }

        Vector2 Stretched() => Mul(mParent is RectTransform lParent ? lParent.rect.size : new Vector2(Screen.width, Screen.height), anchorMax - anchorMin);

        static Vector2 Mul(Vector2 pA, Vector2 pB) => new Vector2(pA.x * pB.x, pA.y * pB.y);
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera pCamera, Vector3 pWorld) => pCamera == null ? pWorld : pCamera.WorldToScreenPoint(pWorld);
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;

        public Vector3 WorldToScreenPoint(Vector3 pWorld)
        {
            // In perspective (a 60° field of view, looking down) the orthographic size is ignored.
            Vector3 lEye = transform.position;
            float lK = Screen.height / (2 * (orthographic ? orthographicSize : (lEye.y - pWorld.y) * (float)Math.Tan(Math.PI / 6)));
            return new Vector3(Screen.width / 2f + (pWorld.x - lEye.x) * lK, Screen.height / 2f + (pWorld.z - lEye.z) * lK, 0);
        }
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }

    public class LineRenderer : Component
    {
        Vector3[] mPositions = new Vector3[0];

        public int positionCount { get => mPositions.Length; set => Array.Resize(ref mPositions, value); }

        public void SetPositions(Vector3[] pPositions) => mPositions = (Vector3[])pPositions.Clone();
        public Vector3 GetPosition(int pIndex) => mPositions[pIndex];
    }
}
