// Stand-in for the SimpleJSON library, built on System.Text.Json. It is not the real library:
// JSON.Parse, node["key"], AsBool, AsInt and ToString only. A missing key gives a node whose
// AsBool is false and AsInt 0.
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new JSONNode(null);
            return new JSONNode(JsonNode.Parse(text));
        }
    }

    public class JSONNode
    {
        private readonly JsonNode node;   // null for a missing key or JSON null

        public JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string key]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                JsonNode child;
                if (obj != null && obj.TryGetPropertyValue(key, out child))
                    return new JSONNode(child);
                return new JSONNode(null);
            }
        }

        // True for JSON true or a string "true" in any case.
        public bool AsBool
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                    return false;
                switch (value.GetValueKind())
                {
                    case JsonValueKind.True: return true;
                    case JsonValueKind.String: return string.Equals(value.GetValue<string>().Trim(), "true", StringComparison.OrdinalIgnoreCase);
                    default: return false;
                }
            }
        }

        // A JSON number or a numeric string; anything else is 0.
        public int AsInt
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                    return 0;
                double number;
                switch (value.GetValueKind())
                {
                    case JsonValueKind.Number:
                        return (int)value.GetValue<double>();
                    case JsonValueKind.String:
                        if (double.TryParse(value.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            return (int)number;
                        return 0;
                    default: return 0;
                }
            }
        }

        // JSON text that JSON.Parse reads back ("null" for a missing node).
        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }
}
