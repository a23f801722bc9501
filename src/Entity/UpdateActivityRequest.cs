/*
 * Bundles an id, a RequestType and ActivityData input into one request object for Json.NET
 * serialization; all three start at their defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class UpdateActivityRequest
    {
        private string id;
        private RequestType requestType;
        private ActivityData inputData;
        public UpdateActivityRequest()
        {
        }
        public string Id { get => id; set => id = value; }
        /// <summary>
        /// StringEnumConverter makes Json.NET write and read RequestType by enum member name rather
        /// than by number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RequestType RequestType { get => requestType; set => requestType = value; }
        public ActivityData InputData { get => inputData; set => inputData = value; }
    }
}
