// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.UI): events, graphics, controls and layout groups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction pCall) => mListeners.Add(pCall);
        public void RemoveAllListeners() => mListeners.Clear();

        public void Invoke() => Array.ForEach(mListeners.ToArray(), pCall => pCall());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> pCall) => mListeners.Add(pCall);
        public void RemoveAllListeners() => mListeners.Clear();

        public void Invoke(T0 pArg) => Array.ForEach(mListeners.ToArray(), pCall => pCall(pArg));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture2D texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Text : Graphic
    {
        public string text { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        bool mIsOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get => mIsOn;
            set
            {
                if (value != mIsOn)
                {
                    mIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        RectTransform mContent;
        RectTransform mViewport;
        Vector2 mNormalizedPosition = new Vector2(0, 1);

        public float decelerationRate { get; set; } = 0.135f;

        public RectTransform content
        {
            // When unset, this stub finds the first descendant named Content, unlike Unity, where
            // content stays null until assigned.
            get => mContent ?? (mContent = gameObject.Tree(false).Skip(1).FirstOrDefault(pGo => pGo.name == "Content")?.transform as RectTransform);
            set => mContent = value;
        }

        public RectTransform viewport
        {
            // When unset, this stub returns the scroll view's own RectTransform, unlike Unity,
            // whose viewport getter gives null.
            get => mViewport ?? transform as RectTransform;
            set => mViewport = value;
        }

        public Vector2 normalizedPosition
        {
            get => mNormalizedPosition;
            set
            {
                mNormalizedPosition = value;
                RectTransform lContent = content;
                if (lContent != null)
                {
                    Vector2 lExtra = lContent.rect.size - viewport.rect.size;
                    lContent.anchoredPosition = new Vector2(0 - value.x * Mathf.Max(0, lExtra.x), (1 - value.y) * Mathf.Max(0, lExtra.y));
                }
            }
        }
    }

    // Unity's common base of the two groups: places the active children, the vertical one also fits its own height.
    public class HorizontalOrVerticalLayoutGroup : Behaviour
    {
        internal bool mVertical;

        public float spacing { get; set; }

        /// <summary>
        /// Children keep their measured size along the axis; this stub has none of the padding,
        /// child alignment or child size controls of Unity's groups.
        /// </summary>
        internal void Arrange(RectTransform pSelf)
        {
            RectTransform[] lChildren = pSelf.mChildren.OfType<RectTransform>().Where(pRect => pRect.gameObject.activeSelf).ToArray();
            float lAt = 0;
            foreach (RectTransform lRect in lChildren)
            {
                Vector2 lSize = lRect.rect.size;
                Vector2 lAnchor = mVertical ? new Vector2(0, 1) : new Vector2(0, 0.5f);
                (lRect.anchorMin, lRect.anchorMax, lRect.pivot) = (lAnchor, mVertical ? Vector2.one : lAnchor, mVertical ? new Vector2(0.5f, 1) : lAnchor);
                (lRect.sizeDelta, lRect.anchoredPosition) = mVertical ? (new Vector2(0, lSize.y), new Vector2(0, -lAt)) : (lSize, new Vector2(lAt, 0));
                lAt += (mVertical ? lSize.y : lSize.x) + spacing;
            }
            if (mVertical)
            {
                // The vertical group sets its own height to fit the stacked children, unlike
                // Unity, where a layout group leaves its own size alone unless a ContentSizeFitter
                // is added.
                pSelf.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lChildren.Length == 0 ? 0 : lAt - spacing);
            }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public VerticalLayoutGroup() => mVertical = true;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform pRect) => Rebuild(pRect);

        // Children first, so that a group sees the final sizes of its children.
        internal static void Rebuild(Transform pTransform)
        {
            if (pTransform.gameObject.activeSelf)
            {
                Array.ForEach(pTransform.mChildren.ToArray(), Rebuild);
                foreach (HorizontalOrVerticalLayoutGroup lGroup in pTransform.gameObject.mComponents.OfType<HorizontalOrVerticalLayoutGroup>().Where(pGroup => pGroup.enabled).ToArray())
                {
                    lGroup.Arrange((RectTransform)pTransform);
                }
            }
        }
    }
}
