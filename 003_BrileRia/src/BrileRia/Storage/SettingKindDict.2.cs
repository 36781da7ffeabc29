using System;
using System.Collections.Generic;
using BrileRia.I18n;

namespace BrileRia.Storage
{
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
    }
}
