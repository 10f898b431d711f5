/*
 * Shows a small label with a node's name that floats next to the node's map object in screen
 * space, with at most one label per node. NamePopupStyle and NamePopupData describe the style and
 * data keys of "NamePopup" as a Popup menu type, and NamePopup reads Size, Delta, Color and
 * TxtColor from them. The static currentOpen list records nodes that have a label: Init destroys a
 * duplicate, and OnClose removes the entry once its animation ends. Each frame, Update moves the
 * label to follow the object and closes it when it drifts too far or the object is deactivated; a
 * click on the label also closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NamePopupStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }
    public override string GetRefClassName()
    {
        return "NamePopup";
    }
    public override InfosEnum.MenuType GetMenuType()
    {
        return InfosEnum.MenuType.Popup;
    }
    public NamePopupStyle(string name, InfosType type, string desc) : base(name, type, desc, null)
    {
    }

    /// <summary>
    /// x is the opened width (the text area is 20 narrower) and y is the height, which stays fixed
    /// during both animations.
    /// </summary>
    public static NamePopupStyle Size = new NamePopupStyle("NamePopup_Size", InfosType.Vector2, "Taille de la popup");
    public static NamePopupStyle Delta = new NamePopupStyle("NamePopup_Delta", InfosType.Vector2, "Delta appliquer à la position du menu");
    public static NamePopupStyle Color = new NamePopupStyle("NamePopup_Color", InfosType.Color, "Couleur du fond de popup");
    public static NamePopupStyle TxtColor = new NamePopupStyle("NamePopup_TxtColor", InfosType.Color, "Couleur du text de popup");
}

public class NamePopupData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }
    public override string GetRefClassName()
    {
        return "NamePopup";
    }
    public override MenuType GetMenuType()
    {
        return MenuType.Popup;
    }
    public NamePopupData(string name, InfosType type, string desc) : base(name, type, desc, null)
    {
    }
}

public class NamePopup : MonoBehaviour, IMenu<NamePopupStyle, NamePopupData>
{
    Style currentStyle;
    /// <summary>
    /// This list is shared by all instances. A node stays in it until the end of the closing
    /// animation, so a new label for that node is refused until then.
    /// </summary>
    public static List<DataNode> currentOpen = new List<DataNode>();
    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    Vector2 size = new Vector2();
    Vector2 delta = new Vector2();
    Vector3 worldPos = new Vector3();
    Camera cam;
    Vector2 startPos;
    public bool IsPopup { get { return true; } }
    public bool IsSelected { get; set; }
    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        // On a duplicate, Init returns before cam is set, so Update does nothing for the short
        // time before the object is destroyed.
        if (currentOpen.Contains(pDesc))
        {
            Destroy(gameObject);
            return;
        }
        currentOpen.Add(pDesc);
        RectTr = GetComponent<RectTransform>();
        RectTr.transform.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        // Being the first sibling draws the label behind the other children of the canvas.
        RectTr.SetAsFirstSibling();
        CurrentData = pDesc;
        currentStyle = pStyle;
        cam = BaseApplication.GetInstance().CameraMgr.GetCamera();

        GetComponent<Image>().color = currentStyle.GetColor(NamePopupStyle.Color);
        Text lText = this.transform.GetComponentInChildren<Text>();
        lText.color = currentStyle.GetColor(NamePopupStyle.TxtColor);
        lText.text = pDesc.Name;
        size = currentStyle.GetVec2(NamePopupStyle.Size);
        delta = currentStyle.GetVec2(NamePopupStyle.Delta);

        // The width starts at 0 and the height at full size, so the open animation only grows the
        // label horizontally.
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
        lText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x - 20);
        lText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
        worldPos = pDesc.MapObject.gameObject.transform.position;
        // startPos is kept as the reference point for the drift test in Update.
        RectTr.anchoredPosition = startPos = RectTransformUtility.WorldToScreenPoint(cam, worldPos) + delta;

        GetComponent<Button>().onClick.AddListener(Close);
    }

    public IEnumerator OnOpen()
    {
        // The label grows to full size over 0.3 s with Berp; closing shrinks only the width back
        // to 0 over 0.1 s with Lerp.
        UIAnim_ChangeSize lAnimOpen = new UIAnim_ChangeSize(0.3f, RectTr, size, InterpolationType.Berp, 0f);
        yield return lAnimOpen.DoAnimation();
    }

    public IEnumerator OnClose()
    {
        UIAnim_ChangeSize lAnimClose = new UIAnim_ChangeSize(0.1f, RectTr, new Vector2(0, size.y), InterpolationType.Lerp, 0f);
        yield return lAnimClose.DoAnimation();
        // The entry is removed only after the shrink animation finishes.
        currentOpen.Remove(CurrentData);
        try
        {
            Destroy(this.gameObject);
        }
        catch
        {
            //	we had to go to close
        }
    }

    /// <summary>
    /// Update can call Close on every frame while its condition holds; this flag makes sure that
    /// only one closing coroutine starts.
    /// </summary>
    bool close = false;
    void Close()
    {
        if (close)
            return;
        close = true;
        StartCoroutine(OnClose());
    }

    void Update()
    {
        if (cam != null)
        {
            RectTr.anchoredPosition = RectTransformUtility.WorldToScreenPoint(cam, worldPos) + delta;

            // Squared lengths are compared, so no square root is needed. The limit is 10% of the
            // screen width; for example, a screen 1920 wide closes the label once it has moved
            // more than 192 px from startPos.
            if ((startPos - RectTr.anchoredPosition).sqrMagnitude > Screen.width * 0.1f * Screen.width * 0.1f
                || !CurrentData.MapObject.gameObject.activeSelf)
            {
                Close();
            }
        }
    }

    public void Select(DataNode pNode)
    {
    }
    public void Deselect(DataNode pNode)
    {
    }
}
