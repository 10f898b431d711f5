using System.IO;
using UnityEngine;

/// <summary>
/// Les fichiers médias (images, cartes, caches) du dossier des médias de la configuration.
/// </summary>
public class MediaManager
{
    static MediaManager mInstance;

    public string MediaFolder { get; private set; }

    public MediaManager(string pMediaFolder)
    {
        MediaFolder = pMediaFolder;
        mInstance = this;
    }

    public static MediaManager GetInstance()
    {
        return mInstance;
    }

    /// <summary>Le fichier d'un nom ou d'une url dans le dossier des médias.</summary>
    public string GetFile(string pNameOrUrl)
    {
        return Path.Combine(MediaFolder, Path.GetFileName(pNameOrUrl));
    }

    public Sprite GetSprite(string pNameOrUrl, FilterMode pFilter, TextureWrapMode pWrap)
    {
        Texture2D lTexture = TexturesUtils.TextureFromFile(GetFile(pNameOrUrl), pFilter, pWrap);
        return lTexture == null ? null : Sprite.Create(lTexture, new Rect(0, 0, lTexture.width, lTexture.height), new Vector2(0.5f, 0.5f));
    }
}
