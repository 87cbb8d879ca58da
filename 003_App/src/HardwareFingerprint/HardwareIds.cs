/*
 * Holds five hardware identifier strings, which Newtonsoft.Json maps to the camel-case keys named
 * in each attribute.
 */
using Newtonsoft.Json;

namespace HardwareFingerprint
{
    public class HardwareIds
    {
        [JsonProperty("biosId")] public string BiosId { get; set; }
        [JsonProperty("boardId")] public string BoardId { get; set; }
        [JsonProperty("cpuId")] public string CpuId { get; set; }
        [JsonProperty("diskId")] public string DiskId { get; set; }
        /// <summary>
        /// The JSON key is vidId, not videoId.
        /// </summary>
        [JsonProperty("vidId")] public string VideoId { get; set; }
    }
}
