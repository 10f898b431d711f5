/// <summary>
/// Defines the style keys for the KomuraMenu template. Each static field is one key instance
/// holding a key name, a value type and a French description. The three overrides give every
/// instance the same tags: a Style entry, the class name "KomuraMenu" and the Template menu type.
/// The keys cover the home page, the header, the partner panel, the start, home and back buttons, a
/// summer/winter switch with winter versions of the header and logo, and the language block. Only
/// style keys are declared; there is no matching data key class here.
/// </summary>
public class KomuraMenuStyle : InfosEnum
{
    public KomuraMenuStyle(string name, InfosType type, string description) : base(name, type, description) { }

    /// <summary>
    /// Every key in this class reports Style, never Data, so these entries only describe
    /// appearance.
    /// </summary>
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    /// <summary>
    /// Every key name below starts with this string followed by an underscore (for example
    /// KomuraMenu_logo). New keys should keep that prefix to match the others.
    /// </summary>
    public override string GetRefClassName()
    {
        return "KomuraMenu";
    }

    /// <summary>
    /// Every key here reports Template, whereas the breadcrumb keys report Breadcrumb and the
    /// detail sheet keys report Main.
    /// </summary>
    public override MenuType GetMenuType()
    {
        return MenuType.Template;
    }

    /// <summary>
    /// ButtonsBackgroundColor and TextButtonsBackgroundColor both apply to the home and back
    /// buttons, per their descriptions. homeColor and backColor further down tint the icons of
    /// those buttons separately.
    /// </summary>
    public static KomuraMenuStyle HomeBackgroundColor = new KomuraMenuStyle("KomuraMenu_homBgColor", InfosType.Color, "Couleur de fond de la page d'accueil");
    public static KomuraMenuStyle ButtonsBackgroundColor = new KomuraMenuStyle("KomuraMenu_ButtonsBgColor", InfosType.Color, "Couleur de fond des boutons accueil et retoure");
    public static KomuraMenuStyle TextButtonsBackgroundColor = new KomuraMenuStyle("KomuraMenu_ButtonsTxtColor", InfosType.Color, "Couleur de text des boutons accueil et retoure");

    public static KomuraMenuStyle header = new KomuraMenuStyle("KomuraMenu_header", InfosType.Image, "Image d'en tête présente sur tous les menus de navigation");
    /// <summary>
    /// This is an Integer measured in pixels. It goes with the header image above, which appears on
    /// every navigation menu.
    /// </summary>
    public static KomuraMenuStyle headerHeight = new KomuraMenuStyle("KomuraMenu_headerHeight", InfosType.Integer, "Hauteur du header, en pixel");

    public static KomuraMenuStyle logo = new KomuraMenuStyle("KomuraMenu_logo", InfosType.Image, "Image affichée sur la page d'accueil");
    /// <summary>
    /// The image must be 500 px wide and either 145 px or 530 px tall. At 530 px only the top 100
    /// px show at first, and a click reveals the rest laid over the start buttons.
    /// </summary>
    public static KomuraMenuStyle partners = new KomuraMenuStyle("KomuraMenu_partners", InfosType.Image, "Image des partenaires doit respectés les règles : 500px de large et soit 145 de hauteur, soit 530px, dans ce cas on affichera les 100px du haut de base, et on devra cliquer pour afficher le reste de l'image qui se superposera sur les boutons de démarrage");
    public static KomuraMenuStyle partnersColor = new KomuraMenuStyle("KomuraMenu_partners-color", InfosType.Color, "Couleur du bouton partenaire");
    public static KomuraMenuStyle byEvlarel = new KomuraMenuStyle("KomuraMenu_byEvlarel", InfosType.Image, "Image du bas de l'accueil avec logo Evlarel en général (500px de large par 40px de haut)");
    public static KomuraMenuStyle partners_fgColor = new KomuraMenuStyle("KomuraMenu_partners_fg-color", InfosType.Color, "Couleur du texte du bouton partenaire");
    public static KomuraMenuStyle startArrow = new KomuraMenuStyle("KomuraMenu_startArrow", InfosType.Image, "Flèche sur le bouton démarrer");
    public static KomuraMenuStyle startColor = new KomuraMenuStyle("KomuraMenu_start-color", InfosType.Color, "Couleur du bouton démarrer");
    public static KomuraMenuStyle home = new KomuraMenuStyle("KomuraMenu_home-icon", InfosType.Image, "Icone Accueil");
    public static KomuraMenuStyle homeColor = new KomuraMenuStyle("KomuraMenu_home-color", InfosType.Color, "Couleur icon accueil");
    public static KomuraMenuStyle back = new KomuraMenuStyle("KomuraMenu_back-icon", InfosType.Image, "Icone retour");
    public static KomuraMenuStyle backColor = new KomuraMenuStyle("KomuraMenu_back-color", InfosType.Color, "Couleur Icone retour");

    /// <summary>
    /// Winter versions are declared only for the header and the home logo. No winter version exists
    /// for the other images, buttons or colors.
    /// </summary>
    public static KomuraMenuStyle header_winter = new KomuraMenuStyle("KomuraMenu_header_winter", InfosType.Image, "header utilisé en hiver");
    public static KomuraMenuStyle header_bgColor = new KomuraMenuStyle("KomuraMenu_header_bgColor", InfosType.Color, "Couleur de fond du header");
    public static KomuraMenuStyle logo_winter = new KomuraMenuStyle("KomuraMenu_logo_winter", InfosType.Image, "Image d'accueil utilisée en hiver");
    public static KomuraMenuStyle navigationButtonBorderColor = new KomuraMenuStyle("KomuraMenu_navigationButtonBorderColor", InfosType.Color, "Couleur des bordures des boutons de navigations");
    /// <summary>
    /// Per the descriptions, the selected text color belongs to winter and the unselected one to
    /// summer. The other switch keys name the season directly.
    /// </summary>
    public static KomuraMenuStyle toggleTextColor_selected = new KomuraMenuStyle("KomuraMenu_toggleText_selected", InfosType.Color, "Couleur text hiver du switch été/hiver");
    public static KomuraMenuStyle toggleTextColor_unselected = new KomuraMenuStyle("KomuraMenu_toggleText_unselected", InfosType.Color, "Couleur text été switch été/hiver");
    public static KomuraMenuStyle toggleImage_winter = new KomuraMenuStyle("KomuraMenu_toggleImage_winter", InfosType.Image, "Icone hiver du switch été/hiver");
    public static KomuraMenuStyle toggleImage_summer = new KomuraMenuStyle("KomuraMenu_toggleImage_summer", InfosType.Image, "Icone été switch été/hiver");
    public static KomuraMenuStyle toggleColor_winter = new KomuraMenuStyle("KomuraMenu_toggleColor_winter", InfosType.Color, "Couleur hiver du losange du switch été/hiver");
    public static KomuraMenuStyle toggleColor_summer = new KomuraMenuStyle("KomuraMenu_toggleColor_summer", InfosType.Color, "Couleur été du losange du switch été/hiver");
    public static KomuraMenuStyle toggleBgColor_winter = new KomuraMenuStyle("KomuraMenu_toggleBgColor_winter", InfosType.Color, "Couleur hiver du fond switch été/hiver");
    public static KomuraMenuStyle toggleBgColor_summer = new KomuraMenuStyle("KomuraMenu_toggleBgColor_summer", InfosType.Color, "Couleur été du fond switch été/hiver");
    /// <summary>
    /// All three language block keys use the Vector2 type, including the icon and name keys below.
    /// </summary>
    public static KomuraMenuStyle LanguageBlocPosition = new KomuraMenuStyle("KomuraMenu_LanguageBlocPosition", InfosType.Vector2, "Position du bloc language");
    /// <summary>
    /// This name ends with an underscore because it is a prefix. Per its description, the key
    /// actually used has a suffix such as fr appended, one per language. LanguageName follows the
    /// same pattern.
    /// </summary>
    public static KomuraMenuStyle LanguageIcon = new KomuraMenuStyle("KomuraMenu_LanguageIcon_", InfosType.Vector2, "le nom doit être suffixé, ex : 'KomuraMenu_LanguageIcon_fr'");
    public static KomuraMenuStyle LanguageName = new KomuraMenuStyle("KomuraMenu_LanguageName_", InfosType.Vector2, "le nom doit être suffixé, ex : 'KomuraMenu_LanguageIcon_fr'");
}
