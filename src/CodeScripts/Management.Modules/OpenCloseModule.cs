using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Les états ouvert/fermé des lieux (id -> true/false), lus dans le fichier nommé par la configuration.
/// </summary>
public class OpenCloseModule : MonoBehaviour, IModule
{
    JSONNode mStates;

    public IEnumerator Setup(Style pStyle, List<DataNode> pNode = null, string pLanguage = "fr")
    {
        mStates = BaseApplication.ReadJson(ConfigurationManager.OpenCloseFile);
        yield break;
    }

    /// <summary>Vrai si l'état de ce lieu est connu ; pOpen dit alors s'il est ouvert.</summary>
    public bool GetInfoIfExists(string pId, out bool pOpen)
    {
        JSONNode lState = mStates[pId];
        pOpen = lState.AsBool;
        return lState != null;
    }

    public void Activate()
    {
    }

    public void Deactivate()
    {
    }

    public bool SetMode(int pMode)
    {
        return false;
    }

    public void UpdateModule()
    {
    }

    public void UpdateLanguage()
    {
    }
}
