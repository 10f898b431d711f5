/*
 * Keeps named styles in a static dictionary filled from one JSON object: Load replaces the whole
 * set, GetStyle finds one by name, and each instance getter reads a value from that style's own
 * JSON object under the key held in an InfosEnum's Value. Colours are parsed from hex text, and
 * sprites are loaded by file name through MediaManager. Load has to run before GetStyle, or every
 * lookup returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Style nommé lu dans StreamingAssets/styles.json : un objet par nom de style
/// (le nom de classe d'un menu, ou le nom d'un style de texte).
/// </summary>
public class Style
{
    const string cFontSize = "fontSize";
    const string cFontStyle = "fontStyle";
    const string cColor = "color";

    /// <summary>
    /// Shared by every caller. Load clears it first, so styles missing from a newer root are
    /// dropped, and a repeated key keeps its last object.
    /// </summary>
    static Dictionary<string, Style> mStyles = new Dictionary<string, Style>();

    readonly JSONNode mNode;

    Style(JSONNode pNode)
    {
        mNode = pNode;
    }

    public static void Load(JSONNode pRoot)
    {
        mStyles.Clear();
        foreach (string lName in pRoot.Keys)
        {
            mStyles[lName] = new Style(pRoot[lName]);
        }
    }

    /// <summary>Le style de ce nom, null s'il n'existe pas.</summary>
    public static Style GetStyle(string pName)
    {
        Style lStyle;
        // The null check comes first because Dictionary.TryGetValue throws on a null key. An
        // unknown name gives null, and MenuManager still passes that null into Init.
        return pName != null && mStyles.TryGetValue(pName, out lStyle) ? lStyle : null;
    }

    public bool InfoExist(string pKey)
    {
        return mNode[pKey] != null;
    }

    public bool InfoExistAndNotNullOrEmpty(InfosEnum pInfo)
    {
        // False both when the key is missing and when its text is empty.
        return !string.IsNullOrEmpty(mNode[pInfo.Value].Value);
    }

    public string GetString(InfosEnum pInfo)
    {
        return mNode[pInfo.Value].Value;
    }

    public int GetInteger(InfosEnum pInfo)
    {
        return mNode[pInfo.Value].AsInt;
    }

    public float GetFloat(InfosEnum pInfo)
    {
        return mNode[pInfo.Value].AsFloat;
    }

    /// <summary>"#RRGGBB" ou "#RRGGBBAA" ; blanc si absente.</summary>
    public Color GetColor(InfosEnum pInfo)
    {
        return ParseColor(mNode[pInfo.Value].Value);
    }

    public Sprite GetSprite(InfosEnum pInfo)
    {
        // The value is read as a file name or url. MediaManager.GetFile keeps only its file name,
        // and the MediaManager instance must already exist.
        return MediaManager.GetInstance().GetSprite(GetString(pInfo), FilterMode.Bilinear, TextureWrapMode.Clamp);
    }

    public Vector2 GetVec2(InfosEnum pInfo)
    {
        // Vec2 and Vec3 read the same four-entry array and drop the trailing entries, so [1,2,3,4]
        // gives (1,2) for GetVec2.
        Vector4 lVec = GetVec4(pInfo);
        return new Vector2(lVec.x, lVec.y);
    }

    public Vector3 GetVec3(InfosEnum pInfo)
    {
        Vector4 lVec = GetVec4(pInfo);
        return new Vector3(lVec.x, lVec.y, lVec.z);
    }

    public Vector4 GetVec4(InfosEnum pInfo)
    {
        JSONNode lArray = mNode[pInfo.Value];
        return new Vector4(lArray[0].AsFloat, lArray[1].AsFloat, lArray[2].AsFloat, lArray[3].AsFloat);
    }

    /// <summary>Applique la taille, le style et, si pWithColor, la couleur de ce style de texte.</summary>
    public void ApplyOnText(Text pText, bool pWithColor)
    {
        if (InfoExist(cFontSize))
        {
            pText.fontSize = mNode[cFontSize].AsInt;
        }
        if (InfoExist(cFontStyle))
        {
            // Enum.Parse expects a FontStyle member name such as "Bold" or "BoldAndItalic" and
            // throws on any other text.
            pText.fontStyle = (FontStyle)System.Enum.Parse(typeof(FontStyle), mNode[cFontStyle].Value);
        }
        if (pWithColor && InfoExist(cColor))
        {
            pText.color = ParseColor(mNode[cColor].Value);
        }
    }

    static Color ParseColor(string pHex)
    {
        uint lValue;
        // Text shorter than 7 characters, or whose characters after the first are not hex, gives
        // white. The first character is skipped without being checked.
        if (pHex.Length < 7 || !uint.TryParse(pHex.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lValue))
        {
            return Color.white;
        }
        if (pHex.Length < 9)
        {
            // Six hex digits get an opaque alpha byte: "#FF8000" gives 0xFF8000, then 0xFF8000FF.
            lValue = (lValue << 8) | 0xFF;
        }
        // Bytes are read high to low as R, G, B, A, each divided by 255: 0xFF8000FF gives (1,
        // 0.502, 0, 1).
        return new Color((lValue >> 24) / 255f, ((lValue >> 16) & 0xFF) / 255f, ((lValue >> 8) & 0xFF) / 255f, (lValue & 0xFF) / 255f);
    }
}
