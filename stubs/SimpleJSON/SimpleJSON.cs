// Stand-in for SimpleJSON, which no registry serves: JSON.Parse and JSONNode as the scripts call
// them, on System.Text.Json. A key or index that is not there gives a node that indexes on to the
// same and reads as a null string, Value "", AsInt 0, AsBool false, Count 0.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone());
    }

    public class JSONNode
    {
        readonly JsonElement? element;

        internal JSONNode(JsonElement? element) { this.element = element; }

        public JSONNode this[string aKey] =>
            new JSONNode(element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out JsonElement v) ? v : null);

        public JSONNode this[int aIndex] =>
            new JSONNode(element?.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.Value.GetArrayLength() ? element.Value[aIndex] : null);

        public string Value => element == null ? "" : element.Value.ValueKind == JsonValueKind.String ? element.Value.GetString() : element.Value.GetRawText();

        public int AsInt => double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? (int)d : 0;

        public bool AsBool => bool.TryParse(Value, out bool b) && b;

        public int Count => element?.ValueKind switch
        {
            JsonValueKind.Array => element.Value.GetArrayLength(),
            JsonValueKind.Object => System.Linq.Enumerable.Count(element.Value.EnumerateObject()),
            _ => 0,
        };

        public static implicit operator string(JSONNode d) => d?.element == null ? null : d.Value;
    }
}
