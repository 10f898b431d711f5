/*
 * These tests cover the list of places with open or closed states, its paging and OpenCloseModule,
 * all driven through Player. OpenList starts the application, sets the Paging entry of the
 * reloaded configuration to true or false, and clicks a home item to open its list. Indicator
 * gives the sprite name of an item's open/closed indicator, or null when the item or its indicator
 * is absent.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListsTests
{
    const string cMenus = "MainCanvas/Menus/";
    const string cItem = cMenus + "OpenCloseListMenu/Viewport/Content/VertikeasyBreadcrumb";
    const string cToggle = cMenus + "OpenAllButton_Breadcrumb";
    const string cPages = cMenus + "OpenCloseListMenu/Paging";

    static void OpenList(int pItem, string pPaging = "true")
    {
        Player.Start();
        Player.Frames(20);
        // The configuration is reloaded after start, so the change only affects menus opened
        // afterwards; Replace only matches the exact text "Paging": true in the file.
        ConfigurationManager.Load(JSON.Parse(File.ReadAllText(Application.streamingAssetsPath + "/configuration.json").Replace("\"Paging\": true", "\"Paging\": " + pPaging)));
        Player.Click(cMenus + "SimpleListMenu/Viewport/Content/VertikeasyBreadcrumb[" + pItem + "]");
        Player.Frames(20);
    }

    static string Indicator(int pItem)
    {
        // The ?. gives null for a missing indicator, but an indicator without a sprite would throw
        // on .name.
        return Player.Find(cItem + "[" + pItem + "]/OpenCloseIndicator")?.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void ToggleKeepsOpenPlacesAndClosingRemovesIt()
    {
        OpenList(1);
        Assert.Equal("Open", Indicator(0));
        Assert.Equal("Closed", Indicator(1));
        Assert.Null(Indicator(2));

        // The toggle keeps only open places: the first item stays, while the other items and map
        // points m2 and m3 disappear.
        Player.Click(cToggle);
        Player.Frames(1);
        Assert.NotNull(Player.Find(cItem + "[0]"));
        Assert.Null(Player.Find(cItem + "[1]"));
        Assert.Null(Player.Find(cItem + "[2]"));
        Assert.Null(Player.Find("Map/m2"));
        Assert.Null(Player.Find("Map/m3"));

        // A second click brings the items and map points back.
        Player.Click(cToggle);
        Player.Frames(1);
        Assert.NotNull(Player.Find(cItem + "[2]"));
        Assert.NotNull(Player.Find("Map/m3"));

        // After going back to the root, neither the toggle nor Map/m1 can be found.
        Player.Click("MainCanvas/Breadcrumb/VertikeasyBreadcrumb[0]");
        Player.Frames(20);
        Assert.Null(Player.Find(cToggle));
        Assert.Null(Player.Find("Map/m1"));
    }

    [Fact]
    public void Page2ScrollsThereAndGrowsItsButton()
    {
        OpenList(1);
        // Paging is on in the shipped configuration, and this list gets three page buttons.
        Assert.Equal(3, Player.Find(cPages).transform.childCount);

        Assert.True(Player.Click(cPages + "/Page[1]"));
        Player.Frames(20);
        // Choosing the middle of three pages scrolls to 0.5 vertically, and that page's button
        // grows to 40 wide.
        Assert.Equal(new Vector2(0, 0.5f), Player.Find(cMenus + "OpenCloseListMenu").GetComponent<ScrollRect>().normalizedPosition);
        Assert.Equal(40, Player.Find(cPages + "/Page[1]").GetComponent<RectTransform>().rect.width);
    }

    [Fact]
    public void NoPagesWithPagingOffOrAShortList()
    {
        // With paging off there is no Paging object; with paging on, the first item's list, which
        // is short, gets none either.
        OpenList(1, "false");
        Assert.Null(Player.Find(cPages));
        OpenList(0);
        Assert.Null(Player.Find(cMenus + "SimpleListMenu/Paging"));
    }

    [Fact]
    public void A3500PixelListMakesFourPages()
    {
        Player.Start();
        Player.Frames(1);
        BaseApplication lApp = BaseApplication.GetInstance();
        string lChild = "{\"behaviour\":{\"item\":\"VertikeasyBreadcrumb\"}}";
        // Thirty-five children use the breadcrumb item to make the list the 3500 pixels of the
        // test name; the menu is opened directly under the canvas, so Paging is looked up at
        // MainCanvas/SimpleListMenu.
        DataNode lNode = new DataNode(JSON.Parse("{\"children\":[" + string.Join(",", Enumerable.Repeat(lChild, 35)) + "]}"), null);
        lApp.MenuMgr.Open(lNode, "SimpleListMenu", lApp.MainCanvas.transform);
        Player.Frames(5);
        Assert.Equal(4, Player.Find("MainCanvas/SimpleListMenu/Paging").transform.childCount);
    }

    [Fact]
    public void ModuleAnswersFalseForAnUnknownId()
    {
        Player.Start();
        Player.Frames(1);
        OpenCloseModule lModule;
        bool lOpen;
        // GetModule only succeeds if start created OpenCloseModule, so the configuration must
        // switch it on.
        Assert.True(BaseApplication.GetModule(out lModule));
        // For an unknown id both the result and pOpen must be false, and the || checks both at
        // once.
        Assert.False(lModule.GetInfoIfExists("nowhere", out lOpen) || lOpen);
    }
}
