using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Un module créé par BaseApplication depuis configuration.json ; Setup est lancé au démarrage.
/// </summary>
public interface IModule
{
    void Activate();
    void Deactivate();
    bool SetMode(int pMode);
    IEnumerator Setup(Style pStyle, List<DataNode> pNode = null, string pLanguage = "fr");
    void UpdateModule();
    void UpdateLanguage();
}
