using Newtonsoft.Json;
using System;

namespace RecipeDatabaseClient.Models
{
    public class KeyValueSetting : JsonModel
    {
        public static class AssignedKeys
        {
            public const string FeedbackEmailAddress = "feedback_email_address";
            public const string FeedbackRecipeEmailAddress = "feedback_recipe_email_address";
            public const string FeedbackRecipeParameter = "feedback_recipe_parameter";
        }

        [JsonProperty("id")]
        public Guid Id { private get; set; }

        [JsonProperty("key")]
        public string Key { private get; set; }

        [JsonProperty("value")]
        public string Value { private get; set; }

        [JsonProperty("created")]
        public DateTime Created { private get; set;}

        [JsonProperty("modified")]
        public DateTime Modified { private get; set; }
    }
}
