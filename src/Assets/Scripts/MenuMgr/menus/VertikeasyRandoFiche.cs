/*
 * Declares the two key sets for a hike detail sheet, tagged with the class name
 * "VertikeasyRandoFiche" and the Main menu type. The style keys name icons for each info block,
 * colors for the sheet and its left banner, QR code appearance, and icons for simulation controls
 * and the touch tutorial. The data keys name the fields of a route's data: description, markup,
 * images, departure, city, topo guide, labels, bike type, distance, elevation, duration, trip
 * type, difficulty, and PDF and GPX links. Difficulty is a Node key, and three keys pass it as
 * their parent, so their short names belong under it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each key here reports Style and the Main menu type, unlike the breadcrumb keys, which report
/// Breadcrumb.
/// </summary>
public class VertikeasyRandoFicheStyle : InfosEnum
{
    public override InfosEnum.EnumerationType GetEnumType()
    {
        return InfosEnum.EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "VertikeasyRandoFiche";
    }

    public override InfosEnum.MenuType GetMenuType()
    {
        return InfosEnum.MenuType.Main;
    }

    public VertikeasyRandoFicheStyle(string name, InfosType type, string desc) : base(name, type, desc) { }

    /// <summary>
    /// Six of these icons match data keys declared below: Duration, TripType, Markup, Elevation,
    /// Distance and Difficulty.
    /// </summary>
    public static VertikeasyRandoFicheStyle TimeIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_TimeIcon", InfosType.Image, "Icone pour la durée");
    public static VertikeasyRandoFicheStyle TripTypeIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_TripTypeIcon", InfosType.Image, "Icone pour le type de trajet");
    public static VertikeasyRandoFicheStyle MarkupIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_MarkupIcon", InfosType.Image, "Icone pour le balisage");
    public static VertikeasyRandoFicheStyle ElevationIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_ElevationIcon", InfosType.Image, "Icone pour le dénivelé");
    public static VertikeasyRandoFicheStyle DistanceIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_DistanceIcon", InfosType.Image, "Icone pour la distance");
    public static VertikeasyRandoFicheStyle DifficultyIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_DifficultyIcon", InfosType.Image, "Icone pour la difficulté");
    /// <summary>
    /// PDF and GPX icons go with the PDF and GPX url data keys at the end of this file.
    /// </summary>
    public static VertikeasyRandoFicheStyle PDFIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_PDFIcon", InfosType.Image, "Icone pdf");
    public static VertikeasyRandoFicheStyle GPXIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_GPXIcon", InfosType.Image, "Icone gpx");

    public static VertikeasyRandoFicheStyle BackgroundColor = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_BackgroundColor", InfosType.Color, "Couleur du fond de fiche");

    public static VertikeasyRandoFicheStyle LeftBackgroundColor = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_LeftBackgroundColor", InfosType.Color, "Couleur de fond du bandeau gauche");
    /// <summary>
    /// Per the description, this one color serves both the titles and the icons of the left banner.
    /// </summary>
    public static VertikeasyRandoFicheStyle LeftForegroundColor = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_LeftForegroundColor", InfosType.Color, "Couleur des titres et icones sur la partie de gauche");

    /// <summary>
    /// The background image is expected at 155x155. The two colors below set the QR modules and
    /// their backdrop.
    /// </summary>
    public static VertikeasyRandoFicheStyle QrBackgroundIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_QRIcon", InfosType.Image, "Image en fond du QRCode (155x155)");
    public static VertikeasyRandoFicheStyle QrForeground = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_QRColorFg", InfosType.Color, "Couleur des 'carrés' du QRCode");
    public static VertikeasyRandoFicheStyle QrBackground = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_QRColorBg", InfosType.Color, "Couleur du fond du QRCode");

    /// <summary>
    /// Play, stop and pause icons are for the route simulation controls.
    /// </summary>
    public static VertikeasyRandoFicheStyle PlayIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_PlayIcon", InfosType.Image, "Icone play simulation");
    public static VertikeasyRandoFicheStyle StopIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_StopIcon", InfosType.Image, "Icone stop simulation");
    public static VertikeasyRandoFicheStyle PauseIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_PauseIcon", InfosType.Image, "Icone de pause simulation");
    public static VertikeasyRandoFicheStyle TutoIcon = new VertikeasyRandoFicheStyle("VertikeasyRandoFiche_TutoIcon", InfosType.Image, "Icone touch du tuto");
}

/// <summary>
/// Each key here reports Data, the same class name as the style keys, and the Main menu type.
/// </summary>
public class VertikeasyRandoFicheData : InfosEnum
{
    /// <summary>
    /// pParent defaults to null, so top-level keys omit it. Only the difficulty children pass a
    /// parent.
    /// </summary>
    public VertikeasyRandoFicheData(string name, InfosType type, string desc, InfosEnum pParent = null) : base(name, type, desc, pParent) { }

    public override InfosEnum.EnumerationType GetEnumType()
    {
        return InfosEnum.EnumerationType.Data;
    }

    public override string GetRefClassName()
    {
        return "VertikeasyRandoFiche";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.Main;
    }

    /// <summary>
    /// Unlike the style keys, these names carry no class prefix. Several are French words and must
    /// be written exactly as given.
    /// </summary>
    public static VertikeasyRandoFicheData DescriptionTrack = new VertikeasyRandoFicheData("description", InfosType.String, "Description du parcours");
    /// <summary>
    /// Markup is a Node. Its title and color keys follow, with the color given as a keyword rather
    /// than a color value.
    /// </summary>
    public static VertikeasyRandoFicheData Markup = new VertikeasyRandoFicheData("balisage", InfosType.Node, "Noeud contenant les information de balisage");
    public static VertikeasyRandoFicheData MarkupTitle = new VertikeasyRandoFicheData("title", InfosType.String, "Nom du balisage (ex : Jaune, Vert, Bleu n°5, Papillon)");
    public static VertikeasyRandoFicheData MarkupColor = new VertikeasyRandoFicheData("color", InfosType.String, "Couleur de balisage. Il s'agit d'un mot clé qui permet de récupérer une icône ou de créé l'icone à la volée.");
    /// <summary>
    /// ImageArray holds several image urls for one route.
    /// </summary>
    public static VertikeasyRandoFicheData Images = new VertikeasyRandoFicheData("images", InfosType.ImageArray, "Urls des images");
    public static VertikeasyRandoFicheData Departure = new VertikeasyRandoFicheData("departure", InfosType.String, "Texte du bloc \"Lieu de départ\", descriptif d'accès au lieu de départ de la randonnée");
    public static VertikeasyRandoFicheData City = new VertikeasyRandoFicheData("city", InfosType.String, "Commune de départ");
    public static VertikeasyRandoFicheData Topo = new VertikeasyRandoFicheData("ref_topoguide", InfosType.String, "Référence  des topoguides liés à la randonnée");
    /// <summary>
    /// Per the description, each string in this array is linked to a style that supplies a text and
    /// an icon.
    /// </summary>
    public static VertikeasyRandoFicheData Labels = new VertikeasyRandoFicheData("labels", InfosType.StringArray, "Liste des labels liés à la rando, chaque item de la liste est lié à un style qui permet d'afficher un texte et une icône pour chaque label");
    /// <summary>
    /// Only Cyclo and VTT are listed values, and they are shown only for bike routes.
    /// </summary>
    public static VertikeasyRandoFicheData BikeType = new VertikeasyRandoFicheData("type_velo", InfosType.String, "Valeurs gérées : Cyclo | VTT. Affiche le type de trajet pour les parcours vélo");
    /// <summary>
    /// Distance is a Float in kilometres and Elevation an Integer in metres. Duration stays a
    /// preformatted String such as 2h30.
    /// </summary>
    public static VertikeasyRandoFicheData Distance = new VertikeasyRandoFicheData("distance", InfosType.Float, "Distance du parcours, en kilomètres");
    public static VertikeasyRandoFicheData Elevation = new VertikeasyRandoFicheData("denivele", InfosType.Integer, "Dénivelé de la randonnée, en mètres");
    public static VertikeasyRandoFicheData Duration = new VertikeasyRandoFicheData("duration", InfosType.String, "Durée de randonnée au format d'affichage. (ex : 2h30, 1jour, 30min, 6h)");
    /// <summary>
    /// Only boucle, aller_simple and aller_retour are listed values.
    /// </summary>
    public static VertikeasyRandoFicheData TripType = new VertikeasyRandoFicheData("type_trajet", InfosType.String, "type du trajet : boucle | aller_simple | aller_retour");
    /// <summary>
    /// Static fields initialize in the order they are written. Difficulty must stay above its three
    /// children, or they would receive a null parent.
    /// </summary>
    public static VertikeasyRandoFicheData Difficulty = new VertikeasyRandoFicheData("difficulty", InfosType.Node, "Difficulté du parcours");
    public static VertikeasyRandoFicheData DifficultyTitle = new VertikeasyRandoFicheData("text", InfosType.String, "Difficulté du parcours", Difficulty);
    /// <summary>
    /// Value and max_value are Integers. For example, value 3 with max_value 5 describes a
    /// difficulty of three out of five.
    /// </summary>
    public static VertikeasyRandoFicheData DifficultyValue = new VertikeasyRandoFicheData("value", InfosType.Integer, "Valeur de difficulté", Difficulty);
    public static VertikeasyRandoFicheData DifficultyMaxValue = new VertikeasyRandoFicheData("max_value", InfosType.Integer, "Valeur de difficulté maximale possible", Difficulty);
    /// <summary>
    /// Both keys hold urls as Strings: one to the route's PDF and one to download its GPX track.
    /// </summary>
    public static VertikeasyRandoFicheData PDF = new VertikeasyRandoFicheData("pdf", InfosType.String, "url vers le pdf associé à la rando");
    public static VertikeasyRandoFicheData GPX = new VertikeasyRandoFicheData("gpx", InfosType.String, "url de téléchargement de la trace gpx");
}
