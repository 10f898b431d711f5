/*
 * Shows or hides the map objects of a list of nodes by activating or deactivating their
 * GameObjects. AddGroup and ShowData show them, and HideData and RemoveGroup hide them, all
 * through SetVisible. Nodes whose MapObject is null are skipped.
 */
using System.Collections.Generic;

/// <summary>
/// L'affichage 3D : montre ou cache les objets de la carte des noeuds.
/// </summary>
public class Display3D
{
    public void AddGroup(string pGroup, List<DataNode> pNodes)
    {
        SetVisible(pNodes, true);
    }

    public void ShowData(List<DataNode> pNodes, string pGroup)
    {
        SetVisible(pNodes, true);
    }

    public void HideData(List<DataNode> pNodes, string pGroup)
    {
        SetVisible(pNodes, false);
    }

    public void RemoveGroup(string pGroup, List<DataNode> pNodes)
    {
        SetVisible(pNodes, false);
    }

    static void SetVisible(List<DataNode> pNodes, bool pVisible)
    {
        foreach (DataNode lNode in pNodes)
        {
            if (lNode.MapObject != null)
            {
                lNode.MapObject.gameObject.SetActive(pVisible);
            }
        }
    }
}
