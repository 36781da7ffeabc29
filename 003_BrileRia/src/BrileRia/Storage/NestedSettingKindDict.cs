/*
 * An abstract setting whose value is spread to a collection of child settings of type T. Writing
 * Value copies the same string into every child in NestedSettings. Reading ValueTitle looks for a
 * single child whose value is "True" and titles the whole setting after that child's key. Each
 * child whose changes should count must be passed to RegisterSetting, which subscribes to it but
 * does not add it to NestedSettings. A change in any subscribed child is raised again as a change
 * of this object's Value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using BrileRia.I18n;

namespace BrileRia.Storage
{
    public abstract class NestedSettingKindDict<T> : SettingKindDict
        where T : SettingKindDict, new()
    {
        static Dictionary<string, I18nString> Settings { get; } = new Dictionary<string, I18nString>
        {
            { "comfortHigh", I18nString.String_ComfortHigh },
            { "comfortLow", I18nString.String_ComfortLow },
            { "comfortLowSpeed", I18nString.String_ComfortLowSpeed },
        };

        /// <summary>
        /// NestedSettings is created empty here, so it is never null, but the key/value pair passed
        /// to the base class fills nothing into it.
        /// </summary>
        protected NestedSettingKindDict(KeyValuePair<string, string> pair) : base(pair)
        {
            NestedSettings = new ObservableCollection<T>();
        }

        /// <summary>
        /// Only subscribes to the child's PropertyChanged; the caller must also add the child to
        /// NestedSettings for Value and ValueTitle to see it. Calling this twice for one child
        /// attaches the handler twice.
        /// </summary>
        public virtual void RegisterSetting(T setting)
        {
            setting.PropertyChanged += SettingChanged;
        }

        public virtual void UnRegisterSetting(T setting)
        {
            setting.PropertyChanged -= SettingChanged;
        }

        /// <summary>
        /// Any property change of a child is reported as a change of Value, so listeners on this
        /// setting hear about edits made directly to a child.
        /// </summary>
        void SettingChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Value));
        }

        public override string Value
        {
            // Only the setter is overridden here; with no children in NestedSettings the
            // assignment changes nothing.
            set
            {
                // inform all nested settings
                foreach (var setting in NestedSettings)
                    setting.Value = value;
            }
        }

        public override I18nString ValueTitle
        {
            get
            {
                // return depending on the value set

                var queryKeyValue = NestedSettings.Where(setting => setting.Value == true.ToString());
                // Exactly one child must hold "True", the text of true.ToString(). With three
                // children of which two hold "True", or none does, the result is
                // String_SettingUnknown.
                if (queryKeyValue.Count() == 1)
                {
                    return new I18nString(queryKeyValue.First().Key);
                }
                return I18nString.String_SettingUnknown;
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the collection can change, but the property is only
        /// replaced inside this class.
        /// </summary>
        public ObservableCollection<T> NestedSettings { get; private set; }
    }
}
