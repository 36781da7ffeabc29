using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class CookwareVariation : JsonModel
    {
        private float? _diameter = null;
        private string _diameterUnit = null;
        private float? _volume = null;
        private string _volumeUnit = null;


        [JsonProperty("diameter")]
        public float? Diameter { set => _diameter = value; }

        [JsonProperty("diameter_unit")]
        public string DiameterUnit { set => _diameterUnit = value; }

        [JsonProperty("volume")]
        public float? Volume { set => _volume = value; }

        [JsonProperty("volume_unit")]
        public string VolumeUnit { set => _volumeUnit = value; }
    }
}
