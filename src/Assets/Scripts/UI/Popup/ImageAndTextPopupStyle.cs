/// <summary>
/// Two key sets for the ImageAndTextPopup menu. ImageAndTextPopupStyle names the keys read from its
/// style object, and ImageAndTextPopupData names the keys read from a node's data; both report the
/// Popup menu type. In each static field the first argument is the JSON key. InfosEnum's
/// constructor takes the type and French description as well, but keeps only the key, as Value.
/// </summary>
public class ImageAndTextPopupStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }
    public override string GetRefClassName()
    {
        return "ImageAndTextPopup";
    }
    public override MenuType GetMenuType()
    {
        return MenuType.Popup;
    }
    public ImageAndTextPopupStyle(string pName, InfosType pType, string pDesc) : base(pName, pType, pDesc) { }

    /// <summary>
    /// Image keys go to Style.GetSprite, Float keys to GetFloat and String keys to GetString, so
    /// each key's JSON value must match its stated type.
    /// </summary>
    public static ImageAndTextPopupStyle background = new ImageAndTextPopupStyle("background", InfosType.Image, "Fond");
    /// <summary>
    /// These two values are style names, not texts: each names another entry in styles.json, meant
    /// for Style.ApplyOnText.
    /// </summary>
    public static ImageAndTextPopupStyle titleTextStyle = new ImageAndTextPopupStyle("titleTextStyle", InfosType.String, "Style du titre");
    public static ImageAndTextPopupStyle descriptionTextStyle = new ImageAndTextPopupStyle("descriptionTextStyle", InfosType.String, "Style du texte");
    public static ImageAndTextPopupStyle width = new ImageAndTextPopupStyle("width", InfosType.Float, "Largeur");
    public static ImageAndTextPopupStyle height = new ImageAndTextPopupStyle("height", InfosType.Float, "Hauteur");
    /// <summary>
    /// Read with GetVec3, which keeps only the first three numbers of the array.
    /// </summary>
    public static ImageAndTextPopupStyle position = new ImageAndTextPopupStyle("position", InfosType.Vector3, "Position");
    /// <summary>
    /// The padding keys hold four-number arrays, read with GetVec4.
    /// </summary>
    public static ImageAndTextPopupStyle padding_image = new ImageAndTextPopupStyle("padding_image", InfosType.Vector4, "Marges de l'image");
    public static ImageAndTextPopupStyle padding_title = new ImageAndTextPopupStyle("padding_title", InfosType.Vector4, "Marges du titre");
    public static ImageAndTextPopupStyle padding_description = new ImageAndTextPopupStyle("padding_description", InfosType.Vector4, "Marges du texte");
}

public class ImageAndTextPopupData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }
    public override string GetRefClassName()
    {
        return "ImageAndTextPopup";
    }
    public override MenuType GetMenuType()
    {
        return MenuType.Popup;
    }
    public ImageAndTextPopupData(string pName, InfosType pType, string pDesc) : base(pName, pType, pDesc) { }

    /// <summary>
    /// The field is called DescriptionCard, but the key in the data is "description".
    /// </summary>
    public static ImageAndTextPopupData DescriptionCard = new ImageAndTextPopupData("description", InfosType.String, "Description");
    public static ImageAndTextPopupData Images = new ImageAndTextPopupData("images", InfosType.ImageArray, "Images");
}
