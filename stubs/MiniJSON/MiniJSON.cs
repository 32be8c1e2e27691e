// Stand-in for MiniJSON (the public-domain single-file JSON reader/writer by Calvin Rien) and the
// game's "...MiniJSON" string/dictionary extensions. Parsing and writing are handed to
// Newtonsoft.Json; values come back in MiniJSON's plain shapes: Dictionary<string, object>,
// List<object>, string, long, double, bool and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Parses JSON text into Dictionary&lt;string, object&gt; / List&lt;object&gt; / string /
        /// long / double / bool / null. Null, empty or malformed text gives null (no exception);
        /// text after the first complete value is ignored.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    if (!reader.Read())
                        return null;
                    JToken token = JToken.ReadFrom(reader);
                    return ToPlain(token);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes JSON for IDictionary (keys by ToString), IList, string, bool, char, numbers and
        /// null; any other value is written as the string of its ToString(), as MiniJSON does.
        /// </summary>
        public static string Serialize(object obj)
        {
            return ToToken(obj).ToString(Formatting.None);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                {
                    var dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties())
                        dict[p.Name] = ToPlain(p.Value);
                    return dict;
                }
                case JTokenType.Array:
                {
                    var list = new List<object>();
                    foreach (JToken item in (JArray)token)
                        list.Add(ToPlain(item));
                    return list;
                }
                case JTokenType.Integer:
                {
                    object v = ((JValue)token).Value;
                    if (v is long)
                        return v;
                    try
                    {
                        return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    }
                    catch (OverflowException)
                    {
                        return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    }
                }
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Boolean:
                    return (bool)((JValue)token).Value;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.String:
                    return (string)((JValue)token).Value;
                default:
                {
                    JValue value = token as JValue;
                    if (value == null || value.Value == null)
                        return null;
                    return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
                }
            }
        }

        private static JToken ToToken(object value)
        {
            if (value == null)
                return JValue.CreateNull();
            if (value is JToken)
                return (JToken)value;
            if (value is string)
                return new JValue((string)value);
            if (value is bool)
                return new JValue((bool)value);
            if (value is char)
                return new JValue(value.ToString());
            if (value is IDictionary)
            {
                var obj = new JObject();
                foreach (DictionaryEntry e in (IDictionary)value)
                    obj[e.Key.ToString()] = ToToken(e.Value);
                return obj;
            }
            if (value is IList)
            {
                var array = new JArray();
                foreach (object item in (IList)value)
                    array.Add(ToToken(item));
                return array;
            }
            if (value is float)
                return new JRaw(((float)value).ToString("R", CultureInfo.InvariantCulture));
            if (value is double)
                return new JRaw(((double)value).ToString("R", CultureInfo.InvariantCulture));
            if (value is decimal)
                return new JRaw(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
            if (value is int || value is uint || value is long || value is sbyte
                || value is byte || value is short || value is ushort || value is ulong)
                return new JRaw(Convert.ToString(value, CultureInfo.InvariantCulture));
            return new JValue(value.ToString());
        }
    }

    /// <summary>The game's shortcut extensions over Json.</summary>
    public static class MiniJsonExtensions
    {
        /// <summary>JSON text of the dictionary.</summary>
        public static string dictionaryToJsonMiniJSON(this Dictionary<string, object> dictionary)
        {
            return Json.Serialize(dictionary);
        }

        /// <summary>The JSON array in the text, or null when it is not an array.</summary>
        public static List<object> listFromJsonMiniJSON(this string json)
        {
            return Json.Deserialize(json) as List<object>;
        }

        /// <summary>The JSON object in the text, or null when it is not an object.</summary>
        public static Dictionary<string, object> dictionaryFromJsonMiniJSON(this string json)
        {
            return Json.Deserialize(json) as Dictionary<string, object>;
        }
    }
}
