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
