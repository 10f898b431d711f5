/*
 * Loads a DDS file for a compressed texture. Height and width are the 32-bit values at offsets 12
 * and 16, and the four characters at offset 84 select DXT1, with any other code taken as DXT5. All
 * bytes after the 128-byte header become the image data.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class DDSInfoAndData
{
    public int width;
    public int height;
    public TextureFormat format;
    public byte[] imageDataBytes;
}

/// <summary>
/// Lecture d'un fichier DDS compressé DXT1 ou DXT5 : l'en-tête (128 octets) puis les données.
/// </summary>
public static class DDSHandler
{
    const int cHeaderSize = 128;

    public static DDSInfoAndData ReadDDSInfoAndDataFromFile(string pPath)
    {
        byte[] lBytes = File.ReadAllBytes(pPath);
        DDSInfoAndData lInfo = new DDSInfoAndData();
        lInfo.height = BitConverter.ToInt32(lBytes, 12);
        lInfo.width = BitConverter.ToInt32(lBytes, 16);
        lInfo.format = Encoding.ASCII.GetString(lBytes, 84, 4) == "DXT1" ? TextureFormat.DXT1 : TextureFormat.DXT5;
        lInfo.imageDataBytes = new byte[lBytes.Length - cHeaderSize];
        Array.Copy(lBytes, cHeaderSize, lInfo.imageDataBytes, 0, lInfo.imageDataBytes.Length);
        return lInfo;
    }
}
