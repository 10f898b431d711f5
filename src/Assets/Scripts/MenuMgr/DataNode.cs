using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Noeud de l'arbre de données lu dans StreamingAssets/data.json.
/// </summary>
public class DataNode
{
    /// <summary>Le comportement du noeud : son menu, le menu de ses items dans une liste, ses fonctions.</summary>
    public class NodeBehaviour
    {
        public string Template { get; private set; }
        public string ItemTemplate { get; private set; }
        public JSONNode FunctionsNode { get; private set; }

        public NodeBehaviour(JSONNode pNode)
        {
            Template = pNode["template"];
            ItemTemplate = pNode["item"];
            FunctionsNode = pNode["functions"];
        }
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public string Url { get; private set; }
    public JSONNode ContentNode { get; private set; }
    public NodeBehaviour Behaviour { get; private set; }
    public List<DataNode> Children { get; private set; }
    public DataNode Parent { get; private set; }
    public MapObject MapObject { get; set; }

    public DataNode(JSONNode pNode, DataNode pParent)
    {
        Id = pNode["id"];
        Name = pNode["name"];
        Url = pNode["url"] == null ? Id : pNode["url"].Value;
        ContentNode = pNode["content"];
        Behaviour = new NodeBehaviour(pNode["behaviour"]);
        Parent = pParent;
        Children = new List<DataNode>();
        JSONNode lChildren = pNode["children"];
        for (int i = 0; i < lChildren.Count; i++)
        {
            Children.Add(new DataNode(lChildren[i], this));
        }
    }

    /// <summary>Ce noeud ou le premier de ses descendants qui a cette url, null sinon.</summary>
    public DataNode Find(string pUrl)
    {
        if (Url == pUrl)
        {
            return this;
        }
        foreach (DataNode lChild in Children)
        {
            DataNode lFound = lChild.Find(pUrl);
            if (lFound != null)
            {
                return lFound;
            }
        }
        return null;
    }
}
