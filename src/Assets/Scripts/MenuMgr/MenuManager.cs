using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ouvre le menu d'un noeud (la mise en page de sa classe, Init avec le style de la classe, puis OnOpen)
/// et tient le fil d'ariane : un item par noeud de la racine au noeud courant.
/// </summary>
public class MenuManager : MonoBehaviour
{
    DataNode mRoot;
    Transform mMenus;
    Transform mBreadcrumbBar;
    IMenu<InfosEnum, InfosEnum> mCurrentMenu;
    List<IMenu<InfosEnum, InfosEnum>> mBreadcrumb = new List<IMenu<InfosEnum, InfosEnum>>();

    public void Init(DataNode pRoot, Canvas pCanvas)
    {
        mRoot = pRoot;
        mMenus = pCanvas.transform.Find("Menus");
        mBreadcrumbBar = pCanvas.transform.Find("Breadcrumb");
    }

    /// <summary>
    /// Ouvre le menu du noeud de cette url : une popup s'ouvre par dessus le menu courant, un autre menu le remplace.
    /// </summary>
    public void NavigateTo(string pUrl)
    {
        DataNode lNode = mRoot.Find(pUrl);
        if (lNode == null)
        {
            Debug.LogError("Unknown url : " + pUrl);
            return;
        }
        IMenu<InfosEnum, InfosEnum> lMenu = CreateMenu(lNode.Behaviour.Template);
        if (!lMenu.IsPopup)
        {
            if (mCurrentMenu != null)
            {
                StartCoroutine(mCurrentMenu.OnClose());
            }
            mCurrentMenu = lMenu;
            UpdateBreadcrumb(lNode);
        }
        Open(lMenu, lNode, lNode.Behaviour.Template, mMenus);
    }

    /// <summary>Ouvre un menu de cette classe pour ce noeud, sous pParent.</summary>
    public IMenu<InfosEnum, InfosEnum> Open(DataNode pNode, string pClassName, Transform pParent)
    {
        return Open(CreateMenu(pClassName), pNode, pClassName, pParent);
    }

    IMenu<InfosEnum, InfosEnum> Open(IMenu<InfosEnum, InfosEnum> pMenu, DataNode pNode, string pClassName, Transform pParent)
    {
        pMenu.Init(pNode, pParent, Style.GetStyle(pClassName));
        if ((MonoBehaviour)pMenu != null)
        {
            StartCoroutine(pMenu.OnOpen());
        }
        return pMenu;
    }

    IMenu<InfosEnum, InfosEnum> CreateMenu(string pClassName)
    {
        return Instantiate(Resources.Load<GameObject>(pClassName)).GetComponent<IMenu<InfosEnum, InfosEnum>>();
    }

    void UpdateBreadcrumb(DataNode pNode)
    {
        List<DataNode> lPath = new List<DataNode>();
        for (DataNode lNode = pNode; lNode != null; lNode = lNode.Parent)
        {
            lPath.Insert(0, lNode);
        }
        int lKept = 0;
        while (lKept < mBreadcrumb.Count && lKept < lPath.Count && mBreadcrumb[lKept].CurrentData == lPath[lKept])
        {
            lKept++;
        }
        for (int i = mBreadcrumb.Count - 1; i >= lKept; i--)
        {
            StartCoroutine(mBreadcrumb[i].OnClose());
            mBreadcrumb.RemoveAt(i);
        }
        for (int i = lKept; i < lPath.Count; i++)
        {
            mBreadcrumb.Add(Open(lPath[i], ConfigurationManager.Breadcrumb, mBreadcrumbBar));
        }
    }
}
