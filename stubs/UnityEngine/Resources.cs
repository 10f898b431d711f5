// Stand-in for the Unity engine (UnityEngine): Resources (layout prefabs and PNG sprites), Texture2D, Sprite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32, DXT1, DXT5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Texture2D : Object
    {
        byte[] mData;

        public Texture2D(int pWidth, int pHeight) : this(pWidth, pHeight, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// pMipChain is ignored in this stub, unlike Unity, where it decides whether the texture
        /// gets mipmap levels.
        /// </summary>
        public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipChain) => (width, height, format) = (pWidth, pHeight, pFormat);

        public int width { get; private set; }
        public int height { get; private set; }
        public TextureFormat format { get; private set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }

        /// <summary>
        /// The array is kept as given, with no check of its length against size and format, unlike
        /// Unity, which throws when too little data is passed.
        /// </summary>
        public void LoadRawTextureData(byte[] pData) => mData = pData;

        public bool LoadImage(byte[] pData)
        {
            try
            {
                ImageResult lImage = ImageResult.FromMemory(pData, ColorComponents.RedGreenBlueAlpha);
                (width, height, format, mData) = (lImage.Width, lImage.Height, TextureFormat.RGBA32, lImage.Data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Apply uploads changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Rect and pivot are ignored in this stub, unlike Unity, which cuts the sprite from that
        /// area of the texture and places it by that pivot.
        /// </summary>
        public static Sprite Create(Texture2D pTexture, Rect pRect, Vector2 pPivot) => new Sprite { texture = pTexture, name = pTexture.name };
    }

    public static class Resources
    {
        static readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>();

        public static T Load<T>(string pName) where T : Object => Load(pName, typeof(T)) as T;
        public static Object Load(string pName) => Load(pName, typeof(Object));

        /// <summary>
        /// This stub reads loose .layout and .png files under Application.dataPath/Resources,
        /// unlike Unity, which loads assets built into the player.
        /// </summary>
        static Object Load(string pName, Type pType)
        {
            string lPath = Path.Combine(Application.dataPath, "Resources", pName);
            string lName = Path.GetFileName(pName);
            if (pType.IsAssignableFrom(typeof(GameObject)) && File.Exists(lPath + ".layout"))
            {
                return new GameObject(lName, false) { mLayout = File.ReadAllLines(lPath + ".layout") };
            }
            Texture2D lTexture = new Texture2D(2, 2) { name = lName };
            if ((pType == typeof(Texture2D) || pType.IsAssignableFrom(typeof(Sprite))) && File.Exists(lPath + ".png") && lTexture.LoadImage(File.ReadAllBytes(lPath + ".png")))
            {
                return pType == typeof(Texture2D) ? lTexture : Sprite.Create(lTexture, new Rect(0, 0, lTexture.width, lTexture.height), new Vector2(0.5f, 0.5f));
            }
            return null;
        }

        // Layout line: "Path/To/Object: Comp1 Comp2 [size W H]". All objects are made first, then the components.
        internal static GameObject Build(string pName, string[] pLines)
        {
            Dictionary<string, GameObject> lObjects = new Dictionary<string, GameObject>();
            List<(GameObject, string[])> lComponents = new List<(GameObject, string[])>();
            foreach (string lLine in pLines.Select(pLine => pLine.Trim()).Where(pLine => pLine.Length > 0 && pLine[0] != '#'))
            {
                string[] lParts = (lLine + ":").Split(':');
                string[] lWords = lParts[1].Split(new[] { ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                int lSize = Array.IndexOf(lWords, "size");
                string lPath = lParts[0].Trim();
                string lParent = lPath.Contains('/') ? lPath.Substring(0, lPath.LastIndexOf('/')) : null;
                if (lObjects.Count > 0 && (lParent == null || !lObjects.ContainsKey(lParent)))
                {
                    throw new InvalidDataException("Layout '" + pName + "': no parent line before '" + lPath + "'");
                }
                GameObject lObject = new GameObject(lObjects.Count == 0 ? pName : Path.GetFileName(lPath));
                RectTransform lRect = lObject.AddComponent<RectTransform>();
                lRect.SetParent(lObjects.Count == 0 ? null : lObjects[lParent].transform);
                lObjects[lPath] = lObject;
                if (lSize < 0)
                {
                    (lRect.anchorMin, lRect.anchorMax, lRect.sizeDelta) = (Vector2.zero, Vector2.one, Vector2.zero);
                }
                else
                {
                    lRect.sizeDelta = new Vector2(float.Parse(lWords[lSize + 1], CultureInfo.InvariantCulture), float.Parse(lWords[lSize + 2], CultureInfo.InvariantCulture));
                }
                lComponents.Add((lObject, lSize < 0 ? lWords : lWords.Take(lSize).ToArray()));
            }
            foreach ((GameObject lObject, string[] lNames) in lComponents)
            {
                Array.ForEach(lNames, pTypeName => lObject.AddComponent(FindType(pTypeName)));
            }
            return lComponents[0].Item1;
        }

        static Type FindType(string pName)
        {
            if (!mTypes.TryGetValue(pName, out Type lType))
            {
                lType = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes).FirstOrDefault(pType => pType.Name == pName && typeof(Component).IsAssignableFrom(pType) && !pType.IsAbstract);
                mTypes[pName] = lType ?? throw new InvalidDataException("Layout: unknown component '" + pName + "'");
            }
            return lType;
        }

        static IEnumerable<Type> SafeTypes(System.Reflection.Assembly pAssembly)
        {
            try
            {
                return pAssembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException lException)
            {
                return lException.Types.Where(pType => pType != null);
            }
        }
    }
}
