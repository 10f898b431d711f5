/*
 * Builds a Texture2D named after a PNG or JPEG file, using the given filter and wrap modes, or
 * returns null when no file exists at the path.
 */
using System.IO;
using UnityEngine;

public static class TexturesUtils
{
    /// <summary>La texture d'un fichier PNG ou JPEG, null s'il n'existe pas.</summary>
    public static Texture2D TextureFromFile(string pPath, FilterMode pFilter, TextureWrapMode pWrap)
    {
        if (!File.Exists(pPath))
        {
            return null;
        }
        Texture2D lTexture = new Texture2D(2, 2);
        lTexture.LoadImage(File.ReadAllBytes(pPath));
        lTexture.name = Path.GetFileNameWithoutExtension(pPath);
        lTexture.filterMode = pFilter;
        lTexture.wrapMode = pWrap;
        return lTexture;
    }
}
