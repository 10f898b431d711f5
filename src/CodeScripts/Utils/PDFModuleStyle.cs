/// <summary>
/// Declares the style entries of the PDF module. Each static field is one named key with its value
/// type and a description, and the overrides tag every entry as a Style enumeration under the
/// Module menu, tied by name to the class PDFModule. The three padding entries are Vector4 values
/// ordered left, top, right, bottom, and MapCoords is a Vector3 pixel point to centre when the map
/// opens.
/// </summary>
public class PDFModuleStyle : InfosEnum
{
    public PDFModuleStyle(string name, InfosType type, string desc) : base(name, type, desc) { }

    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "PDFModule";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.Module;
    }

    public static PDFModuleStyle MapLogo = new PDFModuleStyle("PDFModule_mapLogo", InfosType.Image, "Logo affiché sur la carte agrandie");
    public static PDFModuleStyle MapButtonPadding = new PDFModuleStyle("PDFModule_mapButtonPadding", InfosType.Vector4, "Marges du logo (gauche, haut, droite, bas)");
    public static PDFModuleStyle MapQR = new PDFModuleStyle("PDFModule_mapQR", InfosType.Image, "QR code affiché sur la carte agrandie");
    public static PDFModuleStyle MapQRPadding = new PDFModuleStyle("PDFModule_mapQRPadding", InfosType.Vector4, "Marges du QR code (gauche, haut, droite, bas)");
    public static PDFModuleStyle CloseMapIcon = new PDFModuleStyle("PDFModule_closeMapIcon", InfosType.Image, "Icone du bouton de fermeture");
    public static PDFModuleStyle CloseMapPadding = new PDFModuleStyle("PDFModule_closeMapPadding", InfosType.Vector4, "Marges du bouton de fermeture (gauche, haut, droite, bas)");
    public static PDFModuleStyle MapCoords = new PDFModuleStyle("PDFModule_mapCoords", InfosType.Vector3, "Point de la carte à centrer à l'ouverture, en pixels");
}
