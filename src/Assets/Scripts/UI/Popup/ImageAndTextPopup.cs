/*
 * Builds a modal popup that shows a node's name as a title, a description and the first image
 * listed in the node's content, with layout values taken from the style. Init fills these parts,
 * sizes and places the "Background" child, applies the paddings, and then shrinks the background
 * to zero size. OnOpen grows it back to the styled size over openDuration with Hermite easing, and
 * only then wires the hidden close button so that a click destroys the popup. OnClose destroys the
 * popup at once, and Select and Deselect do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ImageAndTextPopup : MonoBehaviour, IMenu<ImageAndTextPopupStyle, ImageAndTextPopupData>
{
    /// <summary>
    /// The "Background" child holds the sprite, title, description and image, and it is the rect
    /// that the open animation resizes.
    /// </summary>
    RectTransform mPopup;
    public RectTransform RectTr { get; set; }

    const float openDuration = 0.3f;
    public DataNode CurrentData { get; set; }

    /// <summary>
    /// This is the target size for OnOpen. Init replaces the 900x600 default with the style's width
    /// and height before it is used.
    /// </summary>
    Vector2 size = new Vector2(900, 600);
    public bool IsPopup { get { return true; } }

    public bool IsSelected { get; set; }
    public void Deselect(DataNode pNode)
    {
    }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        RectTr = GetComponent<RectTransform>();
        // The popup is parented to the main canvas rather than to pParent. Zero offsets make its
        // rect match its anchors exactly.
        RectTr.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        RectTr.offsetMax = RectTr.offsetMin = Vector3.zero;
        CurrentData = pDesc;

        mPopup = transform.Find("Background").GetComponent<RectTransform>();
        mPopup.GetComponent<Image>().sprite = pStyle.GetSprite(ImageAndTextPopupStyle.background);

        Text title = mPopup.Find("Title").GetComponent<Text>();
        title.text = CurrentData.Name;
        var lTitleStyle = Style.GetStyle(pStyle.GetString(ImageAndTextPopupStyle.titleTextStyle));
        if (lTitleStyle != null)
        {
            lTitleStyle.ApplyOnText(title, false);
        }

        Text description = mPopup.Find("Description").GetComponent<Text>();
        // The description text is the value stored in the content node under the DescriptionCard
        // key.
        description.text = CurrentData.ContentNode[ImageAndTextPopupData.DescriptionCard.Value].Value;
        var lDescStyle = Style.GetStyle(pStyle.GetString(ImageAndTextPopupStyle.descriptionTextStyle));
        if (lDescStyle != null)
        {
            lDescStyle.ApplyOnText(description, false);
        }

        Image lImage = transform.Find("Background/Image").GetComponent<Image>();
        // Only the first image entry is used. If the list is empty, the Image keeps whatever
        // sprite the prefab already had.
        if (CurrentData.ContentNode[ImageAndTextPopupData.Images.Value].Count > 0)
            lImage.sprite = MediaManager.GetInstance().GetSprite(CurrentData.ContentNode[ImageAndTextPopupData.Images.Value][0], FilterMode.Trilinear, TextureWrapMode.Clamp);

        size.x = pStyle.GetFloat(ImageAndTextPopupStyle.width);
        size.y = pStyle.GetFloat(ImageAndTextPopupStyle.height);

        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);

        mPopup.anchoredPosition3D = pStyle.GetVec3(ImageAndTextPopupStyle.position);

        // Each padding Vector4 is read as x=left, y=top, z=right, w=bottom. For example,
        // (10,20,30,40) gives offsetMin (10,40) and offsetMax (-30,-20), so the element is inset
        // 10 from the left, 40 from the bottom, 30 from the right and 20 from the top.
        var p = pStyle.GetVec4(ImageAndTextPopupStyle.padding_image);
        lImage.rectTransform.offsetMin = new Vector2(p.x, p.w);
        lImage.rectTransform.offsetMax = new Vector2(-p.z, -p.y);
        p = pStyle.GetVec4(ImageAndTextPopupStyle.padding_title);
        title.rectTransform.offsetMin = new Vector2(p.x, p.w);
        title.rectTransform.offsetMax = new Vector2(-p.z, -p.y);
        p = pStyle.GetVec4(ImageAndTextPopupStyle.padding_description);
        description.rectTransform.offsetMin = new Vector2(p.x, p.w);
        description.rectTransform.offsetMax = new Vector2(-p.z, -p.y);

        // Collapsing the background to zero is the start state that OnOpen grows from.
        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
    }

    public IEnumerator OnOpen()
    {
        float start = Time.time;
        float t = 0;

        // t is the elapsed fraction of openDuration; for example, 0.15 s gives t=0.5. On the last
        // frame t can pass 1, so the exact target size is set again after the loop.
        while (t < 1)
        {
            t = (Time.time - start) / openDuration;
            mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathfx.Hermite(0, size.x, t));
            mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathfx.Hermite(0, size.y, t));

            yield return null;
        }

        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
        mPopup.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);

        // The close listener is added only once the growth finishes, so clicks during the
        // animation do nothing. Each call to OnOpen adds another listener.
        transform.Find("HiddenCloseButton").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
    }

    public IEnumerator OnClose()
    {
        // Unity defers Destroy to the end of the frame, so the yield below still runs.
        Destroy(gameObject);
        yield return null;
    }

    public void Select(DataNode pNode)
    {
    }
}
