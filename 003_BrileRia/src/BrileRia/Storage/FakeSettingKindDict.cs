/*
 * A setting kind that keeps its pair's key as Identifier and holds a table from region keys to the
 * texts of its values.
 */
namespace BrileRia.Storage
{
    using System.Collections.Generic;
    using BrileRia.I18n;

    /// <summary>
    /// Contains a setting dictionary and a default value.
    /// </summary>
    public class FakeSettingKindDict : SettingKindDict
    {
        public virtual string Identifier { get; private set; }

        public FakeSettingKindDict(KeyValuePair<string, string> pair) : base(pair)
        {
            Identifier = pair.Key;
        }

        private static Dictionary<string, I18nString> Settings
        {
            // Each read builds a new dictionary, so edits to one result never reach the next.
            get => new Dictionary<string, I18nString>()
            {
                { Regions.WESTERN, Require("Buchstabe") },
                { Regions.CHINESE, Require("Chinesisch") },
                { Regions.JAPANESE, Require("Japanisch") },
            };
        }
    }
}
