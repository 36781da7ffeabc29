/*
 * Describes one size of a piece of cookware by diameter and volume, each with its unit given as
 * text.
 */
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class CookwareVariation : JsonModel
    {
        /// <summary>
        /// The measures are nullable, so an absent or null JSON value stays null instead of
        /// becoming 0.
        /// </summary>
        private float? _diameter = null;
        private string _diameterUnit = null;
        private float? _volume = null;
        private string _volumeUnit = null;


        [JsonProperty("diameter")]
        public float? Diameter { get => _diameter; set => _diameter = value; }

        [JsonProperty("diameter_unit")]
        public string DiameterUnit { get => _diameterUnit; set => _diameterUnit = value; }

        [JsonProperty("volume")]
        public float? Volume { get => _volume; set => _volume = value; }

        [JsonProperty("volume_unit")]
        public string VolumeUnit { get => _volumeUnit; set => _volumeUnit = value; }
    }
}
