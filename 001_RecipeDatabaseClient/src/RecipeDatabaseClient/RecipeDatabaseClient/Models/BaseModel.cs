/*
 * Base for database records, mapping id, label, creation and modification times to their JSON keys
 * through backing fields.
 */
using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    public abstract class BaseModel : JsonModel
    {
        private Guid _id;
        private string _label;
        private DateTime _created;
        private DateTime _modified;


        #region Serialization
        [JsonProperty("id")]
        public Guid Id { get => _id; set => _id = value; }
        [JsonProperty("label")]
        public string Label { get => _label; set => _label = value; }
        /// <summary>
        /// If "created" or "modified" is absent, the DateTime keeps its default value rather than
        /// being null.
        /// </summary>
        [JsonProperty("created")]
        public DateTime Created { get => _created; set => _created = value; }
        [JsonProperty("modified")]
        public DateTime Modified { get => _modified; set => _modified = value; }
        #endregion Serialization
    }
}
