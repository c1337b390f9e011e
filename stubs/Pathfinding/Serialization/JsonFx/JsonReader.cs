// Working replacement for JsonFx's JsonReader (hands the work to System.Text.Json, public fields included).
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonSerializer.Deserialize<T>(value, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
