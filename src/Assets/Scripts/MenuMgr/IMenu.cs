using System.Collections;
using UnityEngine;

/// <summary>
/// Un menu ouvert par le MenuManager : Init avec son noeud de données et le style de sa classe, puis OnOpen.
/// </summary>
public interface IMenu<out TStyle, out TData>
{
    RectTransform RectTr { get; set; }
    DataNode CurrentData { get; set; }
    bool IsSelected { get; set; }
    bool IsPopup { get; }

    void Init(DataNode pDesc, Transform pParent, Style pStyle);
    IEnumerator OnOpen();
    IEnumerator OnClose();
    void Select(DataNode pNode);
    void Deselect(DataNode pNode);
}
