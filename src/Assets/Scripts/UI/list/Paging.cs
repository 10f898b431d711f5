/*
 * Adds a strip of page buttons under a list's scroll view when the "Paging" module is active and
 * the content spans more than two usable view heights. SetPages reads the style, anchors the strip
 * along the bottom of the viewport, inserts spacer objects into the list content so that each
 * page's items end at a page boundary, and creates one numbered button per page. Update watches
 * the vertical scroll position and grows the button nearest to it toward the selected size. A
 * click scrolls to that page over 0.2 s, where page p maps linearly to the normalized position
 * 1-(p-1)/(nbPages-1).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PagingStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }
    public override string GetRefClassName()
    {
        return "Paging";
    }
    public override InfosEnum.MenuType GetMenuType()
    {
        return InfosEnum.MenuType.Main;
    }
    public PagingStyle(string name, InfosType type, string desc) : base(name, type, desc, null)
    {
    }

    public static PagingStyle BackgroundColor = new PagingStyle("Paging_bgColor", InfosType.Color, "Couleur de fond");
    public static PagingStyle ZoneHeight = new PagingStyle("Paging_height", InfosType.Integer, "Hauteur de la zone de fond en pixels");
    public static PagingStyle PageImage = new PagingStyle("Paging_pageImg", InfosType.Image, "Image de fond du bouton de page");
    public static PagingStyle TextStyle = new PagingStyle("Paging_TextStyle", InfosType.String, "Référence sur le style de texte utiliser pour les numéros de pages");
    public static PagingStyle ButtonSpacing = new PagingStyle("Paging_Spacing", InfosType.Integer, "Espace entre les boutons (en pixels), attention, pour le moment nous ne gérons pas le cas du dépassement (si on a trop de pages)");
    public static PagingStyle ButtonSize = new PagingStyle("Paging_PageButtonSize", InfosType.Integer, "Taille des boutons de pages");
    public static PagingStyle ButtonSize_selected = new PagingStyle("Paging_PageButtonSize_selected", InfosType.Integer, "Taille des boutons de pages quand ils sont selectionnées");
}

public class Paging : MonoBehaviour
{
    public RectTransform View;
    public ScrollRect Scroll;
    public SimpleListMenu List;

    /// <summary>
    /// These defaults are replaced by style values in SetPages.
    /// </summary>
    int mButtonsZoneHeight = 60;
    float mButtonsSize = 20;
    float mButtonsSize_selected = 40;

    List<Button> mButtons = new List<Button>();
    /// <summary>
    /// isInit is set only after the buttons exist, so Update does nothing on paths where the object
    /// is destroyed.
    /// </summary>
    bool isInit = false;
    int nbPages = 0;
    float savePosition = 0;


    public void SetPages(RectTransform pView, ScrollRect pScroll, SimpleListMenu pList)
    {
        Style lStyle = Style.GetStyle("Paging");

        mButtonsSize = lStyle.GetInteger(PagingStyle.ButtonSize);
        mButtonsSize_selected = lStyle.GetInteger(PagingStyle.ButtonSize_selected);
        mButtonsZoneHeight = lStyle.GetInteger(PagingStyle.ZoneHeight);

        // The module is treated as off unless the configuration turns it on.
        if (!ConfigurationManager.GetModuleActivation("Paging", false))
        {
            Destroy(this.gameObject);
            return;
        }

        View = pView;
        Scroll = pScroll;
        List = pList;

        this.transform.SetParent(pView);
        RectTransform lRect = (RectTransform)transform;
        // Bottom-edge anchors spanning the full width, a bottom-centre pivot and zero offsets make
        // a strip along the bottom of the view, ZoneHeight tall.
        lRect.anchorMin = Vector2.zero;
        lRect.anchorMax = new Vector2(1, 0);
        lRect.pivot = new Vector2(0.5f, 0f);
        lRect.anchoredPosition3D = Vector3.zero;
        lRect.offsetMax = Vector2.zero;
        lRect.offsetMin = Vector2.zero;
        lRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mButtonsZoneHeight);

        lRect.GetComponent<Image>().color = lStyle.GetColor(PagingStyle.BackgroundColor);
        lRect.GetComponent<HorizontalLayoutGroup>().spacing = lStyle.GetInteger(PagingStyle.ButtonSpacing);
        // This is a first estimate: content height divided by the view height minus the strip. For
        // example, 2500/(1060-60)=2.5 rounds up to 3. It is used only for the threshold below and
        // is recounted afterwards.
        nbPages = Mathf.CeilToInt(List.RectTr.rect.height / (View.rect.height - mButtonsZoneHeight));

        if (nbPages <= 2)
        {
            Destroy(this.gameObject);
        }
        else
        {
            this.gameObject.SetActive(true);
            float height = 0;
            float max = View.rect.height - mButtonsZoneHeight;

            Stack<(int, float)> diffs = new Stack<(int, float)>();

            nbPages = 0;


            // Child heights are summed, and when the sum reaches max, child i starts a new page.
            // The spacer placed before it fills the rest of the page plus the strip height. For
            // example, with max 1000, zone 60 and children of 400: at i=2 the sum is 1200, so the
            // spacer is 60+1000-1200+400=260 and the page totals 800+260=1060, the view height;
            // the sum then restarts at 400.
            for (int i = 0; i < List.RectTr.childCount; i++)
            {
                height += ((RectTransform)List.RectTr.GetChild(i)).rect.height;
                if (height >= max)
                {
                    diffs.Push((i, mButtonsZoneHeight + max - height + ((RectTransform)List.RectTr.GetChild(i)).rect.height));
                    height = ((RectTransform)List.RectTr.GetChild(i)).rect.height;
                    nbPages++;
                }
            }
            // This pads the last partial page. It is skipped when the running height equals the
            // last child's height, as happens when that child itself opened a new page.
            if (height != ((RectTransform)List.RectTr.GetChild(List.RectTr.childCount - 1)).rect.height)
            {
                diffs.Push((List.RectTr.childCount, max - height + mButtonsZoneHeight));
                nbPages++;
            }

            // The stack pops the highest indices first, so each insertion leaves the indices still
            // waiting to be inserted unchanged.
            while (diffs.Count > 0)
            {
                (int index, float height) diff = diffs.Pop();
                GameObject obj = new GameObject("space");
                var rect = obj.AddComponent<RectTransform>();
                rect.SetParent(List.RectTr);
                rect.SetSiblingIndex(diff.index);
                LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
                rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, diff.height);
            }


            // Buttons are built from the "Page" resource. lCurrent is a fresh copy on each pass,
            // so each listener keeps its own page number.
            for (int i = 0; i < nbPages; i++)
            {
                var obj = (GameObject)GameObject.Instantiate(Resources.Load("Page"));

                obj.GetComponentInChildren<Image>().sprite = lStyle.GetSprite(PagingStyle.PageImage);
                obj.GetComponentInChildren<Text>().text = (i + 1).ToString();

                obj.transform.SetParent(this.transform);
                Button lMyButton = obj.GetComponent<Button>();
                mButtons.Add(lMyButton);

                int lCurrent = i + 1;
                lMyButton.onClick.AddListener(() => { GoToPage(lCurrent); });
            }
            isInit = true;
        }
    }

    void Update()
    {
        // The button sizes are recomputed only when the vertical scroll position has changed.
        if (isInit && this.savePosition != Scroll.normalizedPosition.y) {
            savePosition = Scroll.normalizedPosition.y;
            UpdatePageView();
        }
    }

    private void UpdatePageView()
    {
        float pos = Scroll.normalizedPosition.y;

        for (int i = 0; i < mButtons.Count; i++)
        {
            float selectedSize = mButtonsSize;

            float currentIndex = i + 1;

            // For example, with nbPages 5, button 2 has start 0.75, next 0.5 and previous 1.0. At
            // pos 0.6, f=0.4 moves it 40% toward the selected size; at pos 0.9, f=0.6 moves it 60%
            // back toward the normal size. Mathf.Lerp clamps f, so distant buttons stay at the
            // normal size.
            float lStartPos = 1f - (currentIndex - 1f) / (nbPages - 1);
            float lNextPos = 1f - (currentIndex - 1f + 1f) / (nbPages - 1);
            float lPreviousPos = 1f - (currentIndex - 1f - 1f) / (nbPages - 1);

            if (pos < lStartPos)
            {
                float f = (pos - lNextPos) / (lStartPos - lNextPos);
                selectedSize = Mathf.Lerp(mButtonsSize, mButtonsSize_selected, f);
            }
            else
            {
                float f = (pos - lStartPos) / (lPreviousPos - lStartPos);
                selectedSize = Mathf.Lerp(mButtonsSize_selected, mButtonsSize, f);
            }
            mButtons[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, selectedSize);
            mButtons[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, selectedSize);
        }
    }

    bool isAnimated = false;
    void GoToPage(float pPage)
    {
        // Clicks are ignored while a scroll animation is running.
        if (isAnimated)
            return;
        isAnimated = true;

        // Page 1 maps to y=1, the top, and the last page maps to y=0, the bottom.
        StartCoroutine(GotoAnimation(new Vector2(0, 1 - ((pPage - 1) / (nbPages - 1)))));

        UpdatePageView();
    }

    IEnumerator GotoAnimation(Vector2 target)
    {
        // The start position is read one frame later, and the exact target is set again after the
        // loop because time can pass 1 on the last frame.
        yield return null;
        var start = Scroll.normalizedPosition;

        float startTime = Time.time;
        float time = 0;

        while (time < 1)
        {
            time = (Time.time - startTime) / 0.2f;
            Scroll.normalizedPosition = Vector2.Lerp(start, target, time);
            yield return null;
        }
        Scroll.normalizedPosition = target;
        isAnimated = false;
    }
}
