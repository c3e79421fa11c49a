namespace SimpleJson
{
    /// <summary>
    /// Represents the json object.
    /// </summary>
    public class JsonObject : System.Collections.Generic.Dictionary<string, object>
    {
        /// <summary>
        /// The string representation of the JSON object.
        /// </summary>
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this) ?? string.Empty;
        }
    }
}
