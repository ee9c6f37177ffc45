// Stand-in for the ValueAs* helpers the game calls on LitJson.JsonData (LitJson 0.19.0 lacks them).
using System.Collections.Generic;

namespace LitJson
{
    public static class JsonDataExtensions
    {
        public static IDictionary<string, JsonData> ValueAsObject(this JsonData json)
        {
            Dictionary<string, JsonData> dict = new Dictionary<string, JsonData>();
            foreach (string key in json.Keys)
            {
                dict[key] = json[key];
            }
            return dict;
        }

        public static IList<JsonData> ValueAsArray(this JsonData json)
        {
            List<JsonData> list = new List<JsonData>();
            for (int i = 0; i < json.Count; i++)
            {
                list.Add(json[i]);
            }
            return list;
        }

        public static int ValueAsInt(this JsonData json)
        {
            return json.IsLong ? (int)(long)json : json.IsDouble ? (int)(double)json : (int)json;
        }

        public static double ValueAsDouble(this JsonData json)
        {
            return json.IsInt ? (int)json : json.IsLong ? (long)json : (double)json;
        }

        public static bool ValueAsBoolean(this JsonData json)
        {
            return (bool)json;
        }

        public static string ValueAsString(this JsonData json)
        {
            return (string)json;
        }
    }
}
