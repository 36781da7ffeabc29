using System;
using System.Collections.Generic;
using System.Linq;
using BrileRia.I18n;
using BrileRia.Utils;

namespace BrileRia.Storage
{
    /// <summary>
    /// Base for settings whose values are chosen from a keyed list of texts; the settings pages
    /// read it through Setting.
    /// </summary>
    public abstract class SettingKindDict : SettingKind
    {
        protected Dictionary<string, I18nString> _availableSettings;
        public event EventHandler<KeyValuePair<string, I18nString>> SettingAdded;

        protected SettingKindDict(KeyValuePair<string, string> pair) : base(pair) { }

        /// <summary>
        /// The text of a setting value, by its text id.
        /// </summary>
        protected static I18nString Require(string identification)
        {
            return new I18nString(identification);
        }

        public event EventHandler<KeyValuePair<string, I18nString>> SettingRemoved;

        public virtual Dictionary<string, I18nString> AvailableSettings { get; }
        public override I18nString ValueTitle { get; }

        public virtual void RemoveSettingValue(string key) { }

        public void AddSettingValue(string key, I18nString value) { }

        public virtual void RenameValueTitle(string key, I18nString title) { }

        public virtual int CurrentSelectedSetting { get; }
        public virtual bool IsMinorSetting { get; }
        public virtual bool IsEnabled { get; }
        public virtual bool IsReducedVisible { get; }

        private SettingData _setting;
        private int _collectionSelected;

        /// <summary>
        /// The setting as the settings pages show it: its values with their texts, the page a click opens.
        /// </summary>
        public SettingData Setting => _setting ?? (_setting = new SettingData(this));

        /// <summary>
        /// The name the settings pages know the setting by.
        /// </summary>
        public string SettingIndex => Setting.SettingIndex;

        /// <summary>
        /// The position of the stored value among the setting's values; set, it stores the value at that position.
        /// </summary>
        public int Index
        {
            // The position follows the key order of ContentData; it is -1 when the stored value is
            // not one of the keys.
            get => Setting.ContentData.Keys.ToList().IndexOf(Value);
            // A position outside 0 to Count - 1 makes ElementAt throw, and then Value is left as
            // it was.
            set => Value = Setting.ContentData.Keys.ElementAt(value);
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", and the comparison is case-sensitive, so a stored
        /// "true" reads as off.
        /// </summary>
        public bool IsOn { get => Value == true.ToString(); set => Value = value.ToString(); }

        /// <summary>
        /// The row of the values the view shows as chosen.
        /// </summary>
        public int CollectionSelected { get => _collectionSelected; set => _collectionSelected = value; }

        public int SliderValue { get; set; }

        public string KeyMap => Value;

        public object Clone()
        {
            var clone = (SettingKindDict)MemberwiseClone();
            // MemberwiseClone copies only the reference, so without this the clone and the
            // original would share one SettingData and its ContentData. Reading Setting builds it
            // first, so the clone always gets its own.
            clone._setting = Setting.Copy();
            return clone;
        }

        /// <summary>
        /// What the settings pages show of a setting.
        /// </summary>
        public class SettingData
        {
            /// <summary>
            /// Maps setting keys to the names the settings pages use; a key not listed here is used
            /// as its own name.
            /// </summary>
            private static readonly Dictionary<string, string> SettingNames = new Dictionary<string, string>
            {
                { "appLanguage", "Language" },
                { "pots", "Pots" },
                { "altitude", "Altitude" },
                { "stove", "Stove" },
            };

            public SettingData(SettingKindDict setting)
            {
                // A null AvailableSettings gives an empty ContentData, which makes the page a
                // Content page below.
                ContentData = new EnhancedObservableDictionary<string, I18nString>(setting.AvailableSettings ?? new Dictionary<string, I18nString>());
                SettingIndex = SettingNames.TryGetValue(setting.Key, out var name) ? name : setting.Key;
                // A setting with at least one value opens a value list; one with none opens a
                // content page.
                SubPageType = ContentData.Count > 0 ? SettingType.Value : SettingType.Content;
            }

            public EnhancedObservableDictionary<string, I18nString> ContentData { get; set; }
            public SettingType SubPageType { get; set; }
            public string SettingIndex { get; set; }
            public string SubKey { get; set; }
            public string SingleButtonData { get; set; }
            public string OtherMaskText { get; set; }
            public int SettingValueIndex { get; set; }
            public int Value { get; set; }
            public SliderLevel Setting { get; set; } = new SliderLevel();

            public SettingData Copy()
            {
                var copy = (SettingData)MemberwiseClone();
                // The copy gets its own ContentData, so changes to its values do not reach the
                // original. The SliderLevel in Setting is still shared.
                copy.ContentData = new EnhancedObservableDictionary<string, I18nString>(ContentData);
                return copy;
            }
        }

        /// <summary>
        /// The level of a slider setting.
        /// </summary>
        public class SliderLevel
        {
            public int Index { get; set; }
            public int Percent { get; set; }
            public int StepSizePercent { get; set; }
        }
    }
}
