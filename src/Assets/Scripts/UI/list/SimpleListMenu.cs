/*
 * Defines the style and data descriptors for "SimpleListMenu" and the list menu itself. Init must
 * run before OnOpen, because it sets mScroll and points RectTr at the ScrollRect content that
 * items are parented to. OnOpen runs CreateAllItems, which opens one item menu per child and then
 * restores the saved scroll position and attaches Paging. OnClose stores the scroll position for
 * the node. Subclasses change the list through CreateAllItems, CreateItem, OnClose and Select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SimpleListMenuStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }
    public override string GetRefClassName()
    {
        return "SimpleListMenu";
    }
    public override InfosEnum.MenuType GetMenuType()
    {
        return InfosEnum.MenuType.Main;
    }
    public SimpleListMenuStyle(string name, InfosType type, string desc) : base(name, type, desc, null)
    {
    }

    public static SimpleListMenuStyle BackgroundColor = new SimpleListMenuStyle("SimpleListMenu_background_color", InfosType.Color, "Couleur de fond");
    public static SimpleListMenuStyle SeparatorColor = new SimpleListMenuStyle("SimpleListMenu_separator_color", InfosType.Color, "Couleur des séparateurs");
    public static SimpleListMenuStyle SeparatorTextColor = new SimpleListMenuStyle("SimpleListMenu_separator_textColor", InfosType.Color, "Couleur du texte des séparateurs");
}

public class SimpleListMenuData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }
    public override string GetRefClassName()
    {
        return "SimpleListMenu";
    }
    public override MenuType GetMenuType()
    {
        return MenuType.Main;
    }
    public SimpleListMenuData(string name, InfosType type, string desc) : base(name, type, desc, null)
    {
    }
}

/// <summary>
/// Liste des enfants du noeud courant dans une ScrollRect : un item (menu de la classe d'item de l'enfant) par enfant.
/// </summary>
public class SimpleListMenu : MonoBehaviour, IMenu<SimpleListMenuStyle, SimpleListMenuData>
{
    /// <summary>Position de défilement de chaque liste fermée, rendue à sa réouverture.</summary>
    protected static Dictionary<DataNode, float> saveScrollPositionByData = new Dictionary<DataNode, float>();

    /// <summary>
    /// Items are stored in the order of CurrentData.Children, and subclasses read this list to show
    /// or hide entries.
    /// </summary>
    protected List<IMenu<InfosEnum, InfosEnum>> mCurrentItems = new List<IMenu<InfosEnum, InfosEnum>>();
    protected ScrollRect mScroll;

    /// <summary>La liste qui contient les items.</summary>
    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    public bool IsSelected { get; set; }
    public bool IsPopup { get { return false; } }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        CurrentData = pDesc;
        transform.SetParent(pParent);
        GetComponent<Image>().color = pStyle.GetColor(SimpleListMenuStyle.BackgroundColor);
        mScroll = GetComponent<ScrollRect>();
        RectTr = mScroll.content;
    }

    public IEnumerator OnOpen()
    {
        yield return StartCoroutine(CreateAllItems());
    }

    protected virtual IEnumerator CreateAllItems()
    {
        foreach (DataNode lChild in CurrentData.Children)
        {
            mCurrentItems.Add(CreateItem(lChild));
        }
        // After waiting a frame, the content layout is rebuilt so that its size is known before
        // the scroll position is restored and Paging measures the child heights.
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(RectTr);
        float lPosition;
        // Positions are keyed by node instance. The dictionary is static, so saved positions
        // outlive each list and are shared by every list menu.
        if (saveScrollPositionByData.TryGetValue(CurrentData, out lPosition))
        {
            mScroll.normalizedPosition = new Vector2(0, lPosition);
        }
        // A new Paging object is created on each open, and it destroys itself when the module is
        // off or there are too few pages.
        Instantiate(Resources.Load<GameObject>("Paging")).GetComponent<Paging>().SetPages(mScroll.viewport, mScroll, this);
    }

    protected virtual IMenu<InfosEnum, InfosEnum> CreateItem(DataNode pNode)
    {
        // MenuMgr opens the node's ItemTemplate under the content rect, and the returned menu
        // becomes the list item.
        return BaseApplication.GetInstance().MenuMgr.Open(pNode, pNode.Behaviour.ItemTemplate, RectTr);
    }

    public virtual IEnumerator OnClose()
    {
        // The position is saved before the deferred Destroy, and each close replaces the earlier
        // value for this node.
        saveScrollPositionByData[CurrentData] = mScroll.normalizedPosition.y;
        Destroy(gameObject);
        yield break;
    }

    public virtual void Select(DataNode pNode)
    {
    }

    public void Deselect(DataNode pNode)
    {
    }
}
