// Stand-in for the SimpleJSON library (the usual Unity JSON library, not on NuGet): only the members
// the project calls, written from its callers; the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string pJson)
        {
            return new JSONNode(JsonNode.Parse(pJson));
        }
    }

    /// <summary>
    /// A node of the tree; a missing key or index gives a node that compares equal to null
    /// and still answers (empty Value, Count 0), so that lookups can be chained.
    /// </summary>
    public class JSONNode
    {
        readonly JsonNode mNode;

        public JSONNode(JsonNode pNode)
        {
            mNode = pNode;
        }

        public JSONNode this[string pKey]
        {
            get
            {
                JsonObject lObject = mNode as JsonObject;
                return new JSONNode(lObject != null && lObject.ContainsKey(pKey) ? lObject[pKey] : null);
            }
        }

        public JSONNode this[int pIndex]
        {
            get
            {
                JsonArray lArray = mNode as JsonArray;
                return new JSONNode(lArray != null && pIndex >= 0 && pIndex < lArray.Count ? lArray[pIndex] : null);
            }
        }

        public int Count
        {
            get
            {
                if (mNode is JsonArray)
                {
                    return ((JsonArray)mNode).Count;
                }
                return mNode is JsonObject ? ((JsonObject)mNode).Count : 0;
            }
        }

        public IEnumerable<string> Keys
        {
            get
            {
                JsonObject lObject = mNode as JsonObject;
                return lObject == null ? new List<string>() : (IEnumerable<string>)((IDictionary<string, JsonNode>)lObject).Keys;
            }
        }

        public string Value
        {
            get
            {
                if (mNode is JsonValue)
                {
                    string lString;
                    return ((JsonValue)mNode).TryGetValue(out lString) ? lString : mNode.ToJsonString();
                }
                // An object or array gives its JSON text here, unlike SimpleJSON, where Value of
                // an object or array is an empty string.
                return mNode == null ? "" : mNode.ToJsonString();
            }
        }

        public int AsInt
        {
            get { return (int)AsFloat; }
        }

        public float AsFloat
        {
            get
            {
                float lValue;
                return float.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out lValue) ? lValue : 0;
            }
        }

        public bool AsBool
        {
            // Only the exact text true counts here, unlike SimpleJSON, which parses the value as a
            // bool ignoring case and otherwise gives true for any non-empty value.
            get { return Value == "true"; }
        }

        public static implicit operator string(JSONNode pNode)
        {
            return ReferenceEquals(pNode, null) ? null : pNode.Value;
        }

        public static bool operator ==(JSONNode pNode, object pOther)
        {
            bool lNull = ReferenceEquals(pNode, null) || pNode.mNode == null;
            if (pOther == null)
            {
                return lNull;
            }
            return !lNull && ReferenceEquals(pNode.mNode, (pOther as JSONNode)?.mNode);
        }

        public static bool operator !=(JSONNode pNode, object pOther)
        {
            return !(pNode == pOther);
        }

        public override bool Equals(object pOther)
        {
            return this == pOther;
        }

        public override int GetHashCode()
        {
            return mNode == null ? 0 : mNode.GetHashCode();
        }

        public override string ToString()
        {
            return mNode == null ? "null" : mNode.ToJsonString();
        }
    }
}
