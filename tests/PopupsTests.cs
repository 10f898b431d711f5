/*
 * Tests the popups opened from the list of visits: the animated image-and-text popup and the name
 * label placed over a map object. OpenVisits must run first, because clicking the first breadcrumb
 * is what fills the list with places. Timing depends on frame counts, so the number of frames run
 * between steps decides which stage of an animation is seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupsTests
{
    const string cList = "MainCanvas/Menus/SimpleListMenu/Viewport/Content";
    const string cPopup = "MainCanvas/ImageAndTextPopup/Background";
    const string cName = "MainCanvas/NamePopup";

    /// <summary>
    /// Twenty frames after start let the menu build, and twenty after the click let the list of
    /// places appear.
    /// </summary>
    static void OpenVisits()
    {
        Player.Start();
        Player.Frames(20);
        Player.Click(cList + "/VertikeasyBreadcrumb[0]");
        Player.Frames(20);
    }

    static Vector2 Size(string pPath)
    {
        return Player.Find(pPath).GetComponent<RectTransform>().rect.size;
    }

    [Fact]
    public void ClickingAPlaceOpensItsImageAndTextPopupOverTheList()
    {
        OpenVisits();
        Assert.True(Player.Click(cList + "/VertikeasyBreadcrumb[0]"));
        // The popup starts at zero size and grows over the next frames. After 5 frames its width
        // is strictly between 0 and 800, and after 20 more it reaches its full 800×500.
        Assert.Equal(Vector2.zero, Size(cPopup));
        Player.Frames(5);
        Assert.InRange(Size(cPopup).x, 1, 799);
        Player.Frames(20);

        Assert.Equal(new Vector2(800, 500), Size(cPopup));
        Assert.Equal(new Vector3(0, 40, 0), Player.Find(cPopup).transform.localPosition);
        Assert.Equal("Cathédrale", Player.Find(cPopup + "/Title").GetComponent<Text>().text);
        Assert.Equal(40, Player.Find(cPopup + "/Title").GetComponent<Text>().fontSize);
        Assert.Equal("Cathédrale gothique en pierre de Volvic.", Player.Find(cPopup + "/Description").GetComponent<Text>().text);
        Assert.Contains(cPopup + "/Image size=360x460 color=" + Color.white + " sprite=cathedral", Player.Dump());

        Assert.True(Player.Click("MainCanvas/ImageAndTextPopup/HiddenCloseButton"));
        Player.Frames(1);
        Assert.Null(Player.Find(cPopup));
        // Closing the popup leaves the list intact with its four entries.
        Assert.Equal(4, Player.Find(cList).transform.childCount);

        Assert.True(Player.Click(cList + "/VertikeasyBreadcrumb[1]"));
        Player.Frames(20);
        Assert.Equal("Musée d'art.", Player.Find(cPopup + "/Description").GetComponent<Text>().text);
        // A place without an image still gets the Image child, with a null sprite.
        Assert.Null(Player.Find(cPopup + "/Image").GetComponent<Image>().sprite);
    }

    [Fact]
    public void ClickingAPlaceOpensItsNameAboveItsMapObjectAndAClickClosesIt()
    {
        OpenVisits();
        Assert.True(Player.Click(cList + "/VertikeasyBreadcrumb[2]"));
        Player.Frames(30);

        GameObject lLabel = Player.Find(cName);
        Assert.Equal("Place de Jaude", lLabel.GetComponentInChildren<Text>().text);
        Assert.Equal(new Vector2(260, 50), Size(cName));
        // 3 km à l'est, 8 m par pixel, au centre de l'écran, plus le Delta (0, 50).
        Assert.Equal(new Vector3(960 + 375, 540 + 50, 0), lLabel.transform.localPosition);
        Assert.Equal(4, Player.Find(cList).transform.childCount);

        Assert.True(Player.Click(cName));
        Player.Frames(10);
        // Clicking the label itself closes it within 10 frames.
        Assert.Null(Player.Find(cName));
    }

    [Fact]
    public void OpeningTheSamePlaceTwiceMakesOneLabel()
    {
        OpenVisits();
        Player.Click(cList + "/VertikeasyBreadcrumb[2]");
        Player.Frames(5);
        // The second click comes only 5 frames after the first, while the first label may still be
        // opening, yet only one NamePopup exists afterwards.
        Player.Click(cList + "/VertikeasyBreadcrumb[2]");
        Player.Frames(30);

        Assert.NotNull(Player.Find(cName));
        Assert.Null(Player.Find(cName + "[1]"));
    }

    [Fact]
    public void TheLabelClosesWhenItsMapObjectIsHidden()
    {
        OpenVisits();
        Player.Click(cList + "/VertikeasyBreadcrumb[2]");
        Player.Frames(30);

        // Hiding the map object the label points at is enough to close the label, with no click.
        Player.Find("Map/jaude").SetActive(false);
        Player.Frames(10);
        Assert.Null(Player.Find(cName));
    }
}
