// Stand-in for LitJson (LitJson.JsonMapper), written from this project's callers (GameDataMgr's save and load); hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
            DateParseHandling = DateParseHandling.None
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T ToObject<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
