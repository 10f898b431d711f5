/*
 * A list menu for items that the OpenCloseModule can mark as open or closed. CreateAllItems
 * activates the module, moves a toggle child out to the parent, builds the items through the base
 * class, and then registers the children as a Disp3D group and shows them. CreateItem adds an open
 * or closed icon to items whose behaviour has the "open_close" function and whose id the module
 * knows. When the toggle is on, list entries and 3D data that are not known to be open are hidden;
 * when it is off, everything is shown again. OnClose unwires the toggle, restores the entries,
 * removes the group, runs the base close and destroys both the toggle and the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class OpenCloseListMenu : SimpleListMenu
{

    /// <summary>
    /// Because this toggle is moved under the parent, destroying the menu does not remove it, so
    /// OnClose destroys it explicitly.
    /// </summary>
    RectTransform FakeBreadcrumbButton;

    protected override IEnumerator CreateAllItems()
    {
        OpenCloseModule lModule = null;
        if (BaseApplication.GetModule<OpenCloseModule>(out lModule))
        {
            lModule.Activate();
        }
        // The toggle is reparented beside the list as the last sibling, which draws it on top, and
        // it is then given zero offsets and a height of 60.
        FakeBreadcrumbButton = transform.Find(cOpenAllButton_Breadcrumb).GetComponent<RectTransform>();
        FakeBreadcrumbButton.SetParent(this.transform.parent);
        FakeBreadcrumbButton.SetAsLastSibling();
        FakeBreadcrumbButton.offsetMin = Vector2.zero;
        FakeBreadcrumbButton.offsetMax = Vector2.zero;
        FakeBreadcrumbButton.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 60);
        Toggle lToggle = FakeBreadcrumbButton.GetComponentInChildren<Toggle>();

        lToggle.onValueChanged.AddListener( (bool on) => { OnToggleClick(on); });

        yield return StartCoroutine(base.CreateAllItems());

        // Unity fires onValueChanged only when the value changes. If the toggle was on, this runs
        // OnToggleClick(false) and shows every entry; if it was already off, nothing fires.
        lToggle.isOn = false;

        // All children are registered under groupIdForDisp3D and shown, which matches the
        // toggle-off state.
        BaseApplication.GetInstance().Disp3D.AddGroup(groupIdForDisp3D, CurrentData.Children);
        BaseApplication.GetInstance().Disp3D.ShowData(CurrentData.Children, groupIdForDisp3D);
    }

    const string cOpenCloseIndicator = "OpenCloseIndicator";
    const string cOpenAllButton_Breadcrumb = "OpenAllButton_Breadcrumb";

    const string cOpenImage = "Open";
    const string cCloseImage = "Closed";

    const string cOpenableTag = "open_close";

    const string groupIdForDisp3D = "openCloseList";

    void OnToggleClick(bool pValue)
    {
        Select(CurrentData);

        if (pValue)
        {
            List<DataNode> lListOpen = new List<DataNode>();
            List<DataNode> lListClosed = new List<DataNode>();

            foreach (IMenu<InfosEnum, InfosEnum> lCurrentItem in mCurrentItems)
            {
                // An entry stays visible only if the module exists and records its id as open;
                // unknown ids and a missing module both hide it.
                bool lVisible = false;

                OpenCloseModule lModule = null;
                bool lValue;
                if (BaseApplication.GetModule<OpenCloseModule>(out lModule) && lModule.GetInfoIfExists(lCurrentItem.CurrentData.ContentNode["id"].Value, out lValue))
                {
                    lVisible = lValue;
                }

                lCurrentItem.RectTr.gameObject.SetActive(lVisible);

                // Only nodes that have a MapObject go into the 3D show and hide lists. Other nodes
                // are only hidden or shown in the UI list.
                if (lCurrentItem.CurrentData.MapObject != null)
                {
                    if (lVisible)
                    {
                        lListOpen.Add(lCurrentItem.CurrentData);
                    }
                    else
                    {
                        lListClosed.Add(lCurrentItem.CurrentData);
                    }

                }

            }

            BaseApplication.GetInstance().Disp3D.ShowData(lListOpen, groupIdForDisp3D);
            BaseApplication.GetInstance().Disp3D.HideData(lListClosed, groupIdForDisp3D);

        }
        else
        {
            // Turning the toggle off restores every list entry and shows all children in 3D.
            foreach (IMenu<InfosEnum, InfosEnum> lCurrentItem in mCurrentItems)
            {
                lCurrentItem.RectTr.gameObject.SetActive(true);
            }
            BaseApplication.GetInstance().Disp3D.ShowData(CurrentData.Children, groupIdForDisp3D);
        }
    }

    protected override IMenu<InfosEnum, InfosEnum> CreateItem(DataNode pNode)
    {
        var lCurrentItem = base.CreateItem(pNode);

        // The lookup yields null when the behaviour has no "open_close" function, and such items
        // get no icon.
        var lFunctionNode = pNode.Behaviour.FunctionsNode[cOpenableTag];
        if (lFunctionNode != null)
        {
            OpenCloseModule lModule = null;
            bool lValue;
            // The icon appears only when the module has a value for the item's id, and that value
            // picks the "Open" or "Closed" sprite.
            if (BaseApplication.GetModule<OpenCloseModule>(out lModule) && lModule.GetInfoIfExists(lCurrentItem.CurrentData.ContentNode["id"].Value, out lValue))
            {
                var lOpenCloseModuleIndicator = Resources.Load<GameObject>(cOpenCloseIndicator);
                if (lOpenCloseModuleIndicator != null)
                {
                    var lOpenCloseInstance = GameObject.Instantiate(lOpenCloseModuleIndicator);
                    lOpenCloseInstance.transform.SetParent(lCurrentItem.RectTr);
                    if (lValue)
                    {
                        lOpenCloseInstance.GetComponent<Image>().sprite = Resources.Load<Sprite>(cOpenImage);
                    }
                    else
                    {
                        lOpenCloseInstance.GetComponent<Image>().sprite = Resources.Load<Sprite>(cCloseImage);
                    }
                    // The icon is placed 35 units to the left of its anchor inside the item.
                    lOpenCloseInstance.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-35, 0, 0);
                }
                else
                {
                    Debug.LogError("No prefab named : OpenCloseIndicator");
                }
            }
        }
        return lCurrentItem;
    }

    public override IEnumerator OnClose()
    {
        // Any exception here is swallowed, so the group removal and the base close below still
        // run.
        try
        {
            FakeBreadcrumbButton.GetComponentInChildren<Toggle>().onValueChanged.RemoveAllListeners();

            foreach (IMenu<InfosEnum, InfosEnum> lCurrentItem in mCurrentItems)
            {
                lCurrentItem.RectTr.gameObject.SetActive(true);
            }
        }
        catch
        {
        }
        BaseApplication.GetInstance().Disp3D.RemoveGroup(groupIdForDisp3D, CurrentData.Children);
        // The base close saves the scroll position under CurrentData and queues this object for
        // destruction.
        yield return base.OnClose();
        try
        {
            // If the filter toggle was on, the saved position is replaced by 1, which is the top
            // of the ScrollRect, so the list reopens at the top.
            if (FakeBreadcrumbButton.GetComponentInChildren<Toggle>().isOn && saveScrollPositionByData.ContainsKey(CurrentData))
            {
                saveScrollPositionByData[CurrentData] = 1;
            }
        }
        catch
        {
        }
        Destroy(FakeBreadcrumbButton.gameObject);
        Destroy(this.gameObject);
    }

    public override void Select(DataNode pNode)
    {
        base.Select(pNode);
    }
}
