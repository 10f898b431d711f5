/*
 * End-to-end tests drive the application through Player: they start it, run frames, then inspect
 * the scene by path. The first two check the home list and the breadcrumb built from the shipped
 * data and styles, including colours and a text dump of the screen. The others reload Style from
 * inline JSON to check how menus and Style handle missing or unusual values. Tests run one at a
 * time, per the assembly attribute, because BaseApplication, its module list, ConfigurationManager
 * and Style all keep static state.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
    /// <summary>
    /// Item paths below name the VertikeasyBreadcrumb class under the list content, with an index
    /// to pick an item.
    /// </summary>
    const string cList = "MainCanvas/Menus/SimpleListMenu/Viewport/Content";
    const string cBreadcrumb = "MainCanvas/Breadcrumb";

    static string TextAt(string pPath)
    {
        // Reads the first Text found under the object at the path, which is the item's label.
        return Player.Find(pPath).GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void StartShowsTheHomeListAndOneBreadcrumb()
    {
        Player.Start();
        // Twenty frames let the OnOpen coroutines started by MenuManager run before anything is
        // checked.
        Player.Frames(20);

        Assert.Equal(2, Player.Find(cList).transform.childCount);
        Assert.Equal("A visiter", TextAt(cList + "/VertikeasyBreadcrumb[0]"));
        Assert.Equal("Marchés", TextAt(cList + "/VertikeasyBreadcrumb[1]"));
        // A single crumb on the home page means the home node is the root, since UpdateBreadcrumb
        // opens one crumb per node from the root down.
        Assert.Equal(1, Player.Find(cBreadcrumb).transform.childCount);
        GameObject lCrumb = Player.Find(cBreadcrumb + "/VertikeasyBreadcrumb");
        // Colours are written as byte/255 so they compare equal to colours parsed from #RRGGBB
        // style values.
        Assert.Equal(new Color(0x1D / 255f, 0x35 / 255f, 0x57 / 255f, 1), lCrumb.GetComponent<Image>().color);
        Assert.Equal(Vector3.one, lCrumb.transform.localScale);
        // Dump describes the screen as text, each object's path followed by fields such as size,
        // color, text and sprite, which the Contains checks search.
        string lScreen = Player.Dump();
        Assert.Contains("MainCanvas/Breadcrumb/VertikeasyBreadcrumb/Text size=", lScreen);
        Assert.Contains("color=" + new Color(1, 1, 1, 0xCC / 255f) + " text=\"Accueil\"", lScreen);
        Assert.Contains("MainCanvas/Breadcrumb/VertikeasyBreadcrumb/Icon size=60x60 color=" + new Color(0xE9 / 255f, 0x4E / 255f, 0x1B / 255f, 1) + " sprite=icon", lScreen);
        Assert.Contains("MainCanvas/Menus/SimpleListMenu size=1920x1080 color=" + new Color(0xF2 / 255f, 0xEF / 255f, 0xE6 / 255f, 1), lScreen);
    }

    [Fact]
    public void ClickingAnItemOpensItsListAndTheBreadcrumbLeadsBack()
    {
        Player.Start();
        Player.Frames(20);

        // Click must succeed; clicking the first home item navigates to that node.
        Assert.True(Player.Click(cList + "/VertikeasyBreadcrumb[0]"));
        Player.Frames(20);
        Assert.Equal(4, Player.Find(cList).transform.childCount);
        Assert.Equal("Cathédrale", TextAt(cList + "/VertikeasyBreadcrumb[0]"));
        Assert.Equal("Accueil", TextAt(cBreadcrumb + "/VertikeasyBreadcrumb[0]"));
        // The breadcrumb now lists the root and then the clicked node.
        Assert.Equal("A visiter", TextAt(cBreadcrumb + "/VertikeasyBreadcrumb[1]"));

        // Clicking the root crumb goes back: UpdateBreadcrumb keeps the one-crumb common prefix
        // and closes the second crumb.
        Assert.True(Player.Click(cBreadcrumb + "/VertikeasyBreadcrumb[0]"));
        Player.Frames(20);
        Assert.Equal(2, Player.Find(cList).transform.childCount);
        Assert.Equal("A visiter", TextAt(cList + "/VertikeasyBreadcrumb[0]"));
        Assert.Equal(1, Player.Find(cBreadcrumb).transform.childCount);
        Assert.Equal("Accueil", TextAt(cBreadcrumb + "/VertikeasyBreadcrumb"));
    }

    [Fact]
    public void ABreadcrumbWhoseTextStyleNamesNoStyleOpensWithItsOwnColours()
    {
        Player.Start();
        Player.Frames(1);
        // Style is reloaded after start so that VertikeasyBreadcrumb has only a background, a text
        // colour and a text style naming a style that does not exist.
        Style.Load(JSON.Parse("{\"VertikeasyBreadcrumb\": {\"VertikeasyBreadcrumbStyle_Background\": \"#102030\", \"VertikeasyBreadcrumbStyle_TextColor\": \"#405060\", \"VertikeasyBreadcrumb_textStyle\": \"Nowhere\"}}"));

        // The public Open creates the menu from its prefab, runs Init with the class's style and
        // starts OnOpen; the node has no url, so its Url is its id.
        IMenu<InfosEnum, InfosEnum> lCrumb = BaseApplication.GetInstance().MenuMgr.Open(new DataNode(JSON.Parse("{\"id\": \"x\", \"name\": \"X\"}"), null), "VertikeasyBreadcrumb", BaseApplication.GetInstance().MainCanvas.transform);
        Player.Frames(20);

        Text lText = lCrumb.RectTr.GetComponentInChildren<Text>();
        Assert.Equal("X", lText.text);
        // The crumb keeps its own text colour, and the size is 14 when the named text style cannot
        // be found.
        Assert.Equal(new Color(0x40 / 255f, 0x50 / 255f, 0x60 / 255f, 1), lText.color);
        Assert.Equal(14, lText.fontSize);
        Assert.Equal(new Color(0x10 / 255f, 0x20 / 255f, 0x30 / 255f, 1), lCrumb.RectTr.GetComponent<Image>().color);
        // The reloaded style names no icon, so the icon is left without a sprite.
        Assert.Null(lCrumb.RectTr.Find("Icon").GetComponent<Image>().sprite);
    }

    [Fact]
    public void StyleParsesEachValueTypeAndAnswersMissingKeysAndStyles()
    {
        Player.Start();
        Player.Frames(1);
        // Style K mixes keys of two menu classes, and T is a text style that K refers to by name.
        Style.Load(JSON.Parse("{\"K\": {\"KomuraMenu_homBgColor\": \"#FF800040\", \"KomuraMenu_headerHeight\": 12.5, \"KomuraMenu_logo\": \"icon.png\", \"KomuraMenu_LanguageBlocPosition\": [1, 2], \"VertikeasyBreadcrumb_textPadding\": [1, 2, 3, 4], \"VertikeasyBreadcrumb_textStyle\": \"T\", \"KomuraMenu_header\": \"\"},"
            + "\"T\": {\"fontSize\": 30, \"fontStyle\": \"Italic\", \"color\": \"#FF0000\"}}"));
        Style lStyle = Style.GetStyle("K");

        // An undefined style gives null rather than an empty style.
        Assert.Null(Style.GetStyle("Nowhere"));
        Assert.Equal(new Color(1, 0x80 / 255f, 0, 0x40 / 255f), lStyle.GetColor(KomuraMenuStyle.HomeBackgroundColor));
        // A colour key missing from K reads as white.
        Assert.Equal(Color.white, lStyle.GetColor(KomuraMenuStyle.startColor));
        // The same value 12.5 reads as 12 through GetInteger and as 12.5 through GetFloat.
        Assert.Equal(12, lStyle.GetInteger(KomuraMenuStyle.headerHeight));
        Assert.Equal(12.5f, lStyle.GetFloat(KomuraMenuStyle.headerHeight));
        Assert.Equal(0, lStyle.GetInteger(KomuraMenuStyle.ButtonsBackgroundColor));
        Assert.Equal(new Vector2(1, 2), lStyle.GetVec2(KomuraMenuStyle.LanguageBlocPosition));
        // The four-number array reads as a Vector3 from its first three values and as a Vector4 in
        // full.
        Assert.Equal(new Vector3(1, 2, 3), lStyle.GetVec3(VertikeasyBreadcrumbStyle.TextPadding));
        Assert.Equal(new Vector4(1, 2, 3, 4), lStyle.GetVec4(VertikeasyBreadcrumbStyle.TextPadding));
        Assert.Equal("T", lStyle.GetString(VertikeasyBreadcrumbStyle.TextStyle));
        Assert.Equal("", lStyle.GetString(VertikeasyBreadcrumbStyle.Icon));
        // The logo names icon.png, loaded from the media folder as a texture 8 pixels wide; the
        // missing partners key gives a null sprite.
        Assert.Equal(8, lStyle.GetSprite(KomuraMenuStyle.logo).texture.width);
        Assert.Null(lStyle.GetSprite(KomuraMenuStyle.partners));
        // The header key exists but holds an empty string, so InfoExist is true while
        // InfoExistAndNotNullOrEmpty is false.
        Assert.True(lStyle.InfoExist(KomuraMenuStyle.header.Value));
        Assert.False(lStyle.InfoExistAndNotNullOrEmpty(KomuraMenuStyle.header));
        Assert.True(lStyle.InfoExistAndNotNullOrEmpty(KomuraMenuStyle.logo));
        Assert.False(lStyle.InfoExist(KomuraMenuStyle.partners.Value));

        Text lText = new GameObject("t").AddComponent<Text>();
        // With false the style's colour is not applied and the text stays white; with true the
        // style's #FF0000 is applied.
        Style.GetStyle("T").ApplyOnText(lText, false);
        Assert.Equal(30, lText.fontSize);
        Assert.Equal(FontStyle.Italic, lText.fontStyle);
        Assert.Equal(Color.white, lText.color);
        Style.GetStyle("T").ApplyOnText(lText, true);
        Assert.Equal(new Color(1, 0, 0, 1), lText.color);
    }
}
