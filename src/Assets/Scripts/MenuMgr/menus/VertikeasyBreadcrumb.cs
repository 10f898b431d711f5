/*
 * Builds and animates one breadcrumb entry and declares the style and data key sets it uses. Init
 * reads a sprite, colors, padding and a named text style from the given Style. It then parents the
 * RectTransform at zero scale and wires the button to navigate to the node's Url through the
 * application's MenuMgr. The OnOpen coroutine grows the entry from zero to full scale over 0.15 s.
 * The interface's OnClose coroutine shrinks it back over 0.1 s and destroys the GameObject. Init
 * must run before either coroutine, because both use RectTr.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each key here reports Style, the class name "VertikeasyBreadcrumb" and the Breadcrumb menu type.
/// Init reads all six of them.
/// </summary>
public class VertikeasyBreadcrumbStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "VertikeasyBreadcrumb";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.Breadcrumb;
    }

    public VertikeasyBreadcrumbStyle(string name, InfosType type, string desc) : base(name, type, desc) { }

    public static VertikeasyBreadcrumbStyle Icon = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_icon", InfosType.Image, "Icone afficher sur le poi");
    public static VertikeasyBreadcrumbStyle IconColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_iconColor", InfosType.Color, "Couleur de l'icone");
    public static VertikeasyBreadcrumbStyle BackgroundColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_Background", InfosType.Color, "Couleur de fond");
    public static VertikeasyBreadcrumbStyle TextColor = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumbStyle_TextColor", InfosType.Color, "Couleur de texte");
    /// <summary>
    /// Init reads this Vector4 as x = left, y = top, z = right and w = bottom inset of the text.
    /// </summary>
    public static VertikeasyBreadcrumbStyle TextPadding = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumb_textPadding", InfosType.Vector4, "Padding du texte");
    /// <summary>
    /// Holds the name of another style. Init resolves it with Style.GetStyle and applies it to the
    /// label only when a style is found.
    /// </summary>
    public static VertikeasyBreadcrumbStyle TextStyle = new VertikeasyBreadcrumbStyle("VertikeasyBreadcrumb_textStyle", InfosType.String, "Référence sur le style de texte à appliquer");
}

/// <summary>
/// Declares no key instances, so Init reads nothing from this set.
/// </summary>
public class VertikeasyBreadcrumbData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }

    public override string GetRefClassName()
    {
        return "VertikeasyBreadcrumb";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.Breadcrumb;
    }

    public VertikeasyBreadcrumbData(string name, InfosType type, string desc) : base(name, type, desc) { }

}

public class VertikeasyBreadcrumb : MonoBehaviour, IMenu<VertikeasyBreadcrumbStyle, VertikeasyBreadcrumbData>
{
    /// <summary>
    /// Stays unset until Init runs. OnOpen and the interface OnClose both dereference it.
    /// </summary>
    public RectTransform RectTr { get; set; }

    public DataNode CurrentData { get; set; }

    public bool IsSelected { get; set; }

    /// <summary>
    /// Always false for a breadcrumb entry.
    /// </summary>
    public bool IsPopup { get { return false; } }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        CurrentData = pDesc;
        RectTr = GetComponent<RectTransform>();

        // Requires a direct child named Icon holding an Image, and looks it up twice, once for the
        // sprite and once for the color.
        RectTr.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite = pStyle.GetSprite(VertikeasyBreadcrumbStyle.Icon);
        RectTr.Find("Icon").GetComponent<UnityEngine.UI.Image>().color = pStyle.GetColor(VertikeasyBreadcrumbStyle.IconColor);

        // Takes the first active Text found on this object or its children. The node's Name
        // becomes the label.
        UnityEngine.UI.Text txt = GetComponentInChildren<UnityEngine.UI.Text>();
        txt.text = CurrentData.Name;
        txt.color = pStyle.GetColor(VertikeasyBreadcrumbStyle.TextColor);

        // If no style has the given name, s is null and the label keeps only the color set above.
        Style s = Style.GetStyle(pStyle.GetString(VertikeasyBreadcrumbStyle.TextStyle));
        if (s != null)
        {
            s.ApplyOnText(txt, false);
        }

        Vector4 padding = pStyle.GetVec4(VertikeasyBreadcrumbStyle.TextPadding);
        // Example: padding (10, 5, 20, 8) gives offsetMin (10, 8) and offsetMax (-20, -5). That
        // insets the text 10 left, 8 bottom, 20 right and 5 top.
        txt.rectTransform.offsetMin = new Vector2(padding.x, padding.w);
        txt.rectTransform.offsetMax = new Vector2(-padding.z, -padding.y);


        RectTr.SetParent(pParent);
        RectTr.anchoredPosition = Vector3.zero;
        // Starting at zero scale keeps the entry invisible until OnOpen animates it in.
        RectTr.localScale = Vector3.zero;

        // The delegate reads CurrentData when clicked rather than when wired, so it navigates to
        // whatever node is current at that moment.
        GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(
            delegate
            {
                BaseApplication.GetInstance().MenuMgr.NavigateTo(CurrentData.Url);
            });

        // The root Image carries the background color, separate from the Icon child.
        GetComponent<UnityEngine.UI.Image>().color = pStyle.GetColor(VertikeasyBreadcrumbStyle.BackgroundColor);
    }

    /// <summary>
    /// Does nothing. Calls made through the IMenu interface reach the animated OnClose further down
    /// instead.
    /// </summary>
    public void OnClose()
    {

    }

    /// <summary>
    /// The loop checks lTime before recomputing it, so the last frame can pass a value just above
    /// 1. Example: with duration 0.15 and frames at 0.14 s and 0.16 s, lTime goes 0.93 then 1.07.
    /// The scale is set exactly to one after the loop.
    /// </summary>
    public IEnumerator OnOpen()
    {
        RectTr.localScale = Vector3.zero;
        float lStartTime = Time.time;
        float lTime = 0;
        float duration = 0.15f;

        while(lTime <= 1)
        {
            lTime = (Time.time - lStartTime) / (duration);
            RectTr.localScale = Mathfx.Hermite(Vector3.zero, Vector3.one, lTime);
            yield return null;
        }
        RectTr.localScale = Vector3.one;
    }

    /// <summary>
    /// Explicit implementation with the same timing pattern as OnOpen, shrinking over 0.1 s. The
    /// object is destroyed only after the scale reaches zero.
    /// </summary>
    IEnumerator IMenu< VertikeasyBreadcrumbStyle, VertikeasyBreadcrumbData>.OnClose()
    {
        float lStartTime = Time.time;
        float lTime = 0;
        float duration = 0.1f;

        while (lTime <= 1)
        {
            lTime = (Time.time - lStartTime) / (duration);
            RectTr.localScale = Mathfx.Hermite(Vector3.one, Vector3.zero, lTime);
            yield return null;
        }
        RectTr.localScale = Vector3.zero;
        if (this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Select and Deselect are empty, so IsSelected is changed only by whoever sets it.
    /// </summary>
    public void Select(DataNode pNode)
    {
    }

    public void Deselect(DataNode pNode)
    {
    }
}
