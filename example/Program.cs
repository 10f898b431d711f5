// The host's part: plays the Unity player for the application. It creates the GameObject with
// BaseApplication, runs frames, and reads commands on standard input, one a line:
// `frames N` (in real time), `click PATH`, `dump` (the screen: each active object), `quit`.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player plays the application without a screen. Start builds it and Frames runs its loop. Click,
/// Find and Dump walk the live hierarchy with the same path scheme, so any path printed by Dump can
/// be given back to click.
/// </summary>
public static class Player
{
    public static void Start()
    {
        PlayerLoop.Reset();
        new GameObject("Application").AddComponent<BaseApplication>();
    }

    /// <summary>
    /// Frames run back to back with no wait. Only Main's frames command, which calls this once per
    /// frame with a sleep, runs in real time.
    /// </summary>
    public static void Frames(int pCount)
    {
        for (int i = 0; i < pCount; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>Invokes the Button, or flips the Toggle, of the active object at that path.</summary>
    public static bool Click(string pPath)
    {
        GameObject lObject = Find(pPath);
        Button lButton = lObject == null ? null : lObject.GetComponent<Button>();
        Toggle lToggle = lObject == null ? null : lObject.GetComponent<Toggle>();
        // A Button is invoked in preference to a Toggle on the same object. The result is false
        // when no active object has that path or the object has neither component.
        bool lClickable = lButton != null || lToggle != null;
        if (lButton != null)
        {
            lButton.onClick.Invoke();
        }
        else if (lToggle != null)
        {
            // Setting isOn to a new value raises the Toggle's onValueChanged, as a user click
            // would.
            lToggle.isOn = !lToggle.isOn;
        }
        return lClickable;
    }

    /// <summary>The active object at that path (a name shared by siblings takes its rank: Name[1]).</summary>
    public static GameObject Find(string pPath)
    {
        // Uses the same depth-first order as Dump and returns the first match. An object under an
        // inactive parent is never reached, even if its own activeSelf is true.
        foreach (GameObject lObject in ActiveObjects())
        {
            if (PathOf(lObject.transform) == pPath)
            {
                return lObject;
            }
        }
        return null;
    }

    /// <summary>The screen: each active object's path with its text, sprite, colour and size.</summary>
    public static string Dump()
    {
        StringBuilder lDump = new StringBuilder();
        foreach (GameObject lObject in ActiveObjects())
        {
            lDump.Append(PathOf(lObject.transform));
            RectTransform lRect = lObject.GetComponent<RectTransform>();
            if (lRect != null)
            {
                lDump.Append(" size=" + lRect.rect.width + "x" + lRect.rect.height);
            }
            Graphic lGraphic = lObject.GetComponent<Graphic>();
            if (lGraphic != null)
            {
                lDump.Append(" color=" + lGraphic.color);
            }
            Image lImage = lObject.GetComponent<Image>();
            if (lImage != null && lImage.sprite != null)
            {
                lDump.Append(" sprite=" + lImage.sprite.name);
            }
            Text lText = lObject.GetComponent<Text>();
            if (lText != null)
            {
                lDump.Append(" text=\"" + lText.text + "\"");
            }
            lDump.AppendLine();
        }
        return lDump.ToString();
    }

    /// <summary>
    /// Pre-order depth-first walk. Roots and children are pushed in reverse so they pop in index
    /// order: roots A and B, with A's children A1 and A2, yield A, A1, A2, B. An inactive object is
    /// skipped along with its whole subtree, because its children are never pushed.
    /// </summary>
    static IEnumerable<GameObject> ActiveObjects()
    {
        Stack<Transform> lStack = new Stack<Transform>();
        List<GameObject> lRoots = new List<GameObject>(PlayerLoop.Roots);
        for (int i = lRoots.Count - 1; i >= 0; i--)
        {
            lStack.Push(lRoots[i].transform);
        }
        while (lStack.Count > 0)
        {
            Transform lTransform = lStack.Pop();
            if (lTransform.gameObject.activeSelf)
            {
                yield return lTransform.gameObject;
                for (int i = lTransform.childCount - 1; i >= 0; i--)
                {
                    lStack.Push(lTransform.GetChild(i));
                }
            }
        }
    }

    static string PathOf(Transform pTransform)
    {
        string lName = pTransform.name;
        if (pTransform.parent != null)
        {
            // lRank counts the earlier siblings with the same name, and lSame counts them all.
            // With three children named Item, the third gets Parent/Item[2]; a name unique among
            // its siblings gets no bracket.
            int lRank = 0;
            int lSame = 0;
            for (int i = 0; i < pTransform.parent.childCount; i++)
            {
                Transform lSibling = pTransform.parent.GetChild(i);
                if (lSibling.name == lName)
                {
                    lRank = lSibling == pTransform ? lSame : lRank;
                    lSame++;
                }
            }
            // The recursion builds the path from root to leaf. A root has no parent, so it never
            // gets a rank suffix.
            lName = PathOf(pTransform.parent) + "/" + (lSame > 1 ? lName + "[" + lRank + "]" : lName);
        }
        return lName;
    }

    static void Main()
    {
        Start();
        string lLine;
        // Input ends at end of stream or at a line reading quit, with surrounding spaces trimmed.
        while ((lLine = Console.ReadLine()) != null && lLine.Trim() != "quit")
        {
            // Splitting at the first space only keeps spaces inside a click path. Unknown commands
            // are ignored.
            string[] lWords = lLine.Trim().Split(' ', 2);
            if (lWords[0] == "frames")
            {
                // Each frame is followed by a 20 ms sleep, about 50 frames per second of wall
                // time.
                for (int i = int.Parse(lWords[1]); i > 0; i--)
                {
                    Frames(1);
                    System.Threading.Thread.Sleep(20);
                }
            }
            else if (lWords[0] == "click")
            {
                Console.WriteLine(Click(lWords[1]) ? "clicked " + lWords[1] : "nothing to click at " + lWords[1]);
            }
            else if (lWords[0] == "dump")
            {
                Console.Write(Dump());
            }
        }
    }
}
