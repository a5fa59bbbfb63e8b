using Newtonsoft.Json.Linq;

namespace JsonHelper
{
    public static partial class Json
    {
        /// <summary>
        /// Reads json[key] as a T through ChangeType: a plain value converts (a Guid from its
        /// string, an int from a float, a number to text), an object comes back as a JObject,
        /// and arrays and dictionaries go through ToObject. False for a missing key, a null value
        /// or a failed conversion, with value left at default.
        /// </summary>
        public static bool ParseJObject<T>(JObject json, string key, out T value)
        {
            value = default(T);
            JToken token = json?[key];
            if (token == null) return false;

            object raw = token is JValue jValue ? jValue.Value : token;
            if (raw == null) return false;

            object result = ChangeType(raw, typeof(T), out bool success);
            if (!success && !(token is JValue))
            {
                try
                {
                    result = token.ToObject<T>();
                    success = true;
                }
                catch (System.Exception)
                {
                    success = false;
                }
            }
            if (success) value = (T)result;
            return success;
        }
    }
}
