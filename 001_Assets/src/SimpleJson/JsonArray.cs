namespace SimpleJson
{
    /// <summary>
    /// Represents the json array.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonArray : System.Collections.Generic.List<object>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsonArray"/> class.
        /// </summary>
        public JsonArray() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonArray"/> class.
        /// </summary>
        /// <param name="capacity">The capacity of the json array.</param>
        public JsonArray(int capacity) : base(capacity) { }

        /// <summary>
        /// The string representation of the JSON array.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to an empty string when serialization yields null, so ToString never
            // returns null.
            return SimpleJson.SerializeObject(this) ?? string.Empty;
        }
    }
}
