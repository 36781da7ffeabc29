/*
 * Holds one key/value setting read from JSON, with each property bound to its snake_case field,
 * plus string constants naming known keys.
 */
using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    public class KeyValueSetting : JsonModel
    {
        /// <summary>
        /// Known values for Key, written as they appear in the JSON "key" field.
        /// </summary>
        public static class AssignedKeys
        {
            public const string FeedbackEmailAddress = "feedback_email_address";
            public const string FeedbackRecipeEmailAddress = "feedback_recipe_email_address";
            public const string FeedbackRecipeParameter = "feedback_recipe_parameter";
        }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("created")]
        public DateTime Created { get; set;}

        [JsonProperty("modified")]
        public DateTime Modified { get; set; }
    }
}
