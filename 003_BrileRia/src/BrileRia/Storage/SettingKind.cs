/*
 * Abstract base for a stored key/value setting that adds a title for its current value, plus a
 * kind title and image path. Those two are write-only here, and ValueTitle returns its default
 * unless a subclass overrides it.
 */
using System.Collections.Generic;
using BrileRia.I18n;

namespace BrileRia.Storage
{
    public abstract class SettingKind : StorableKeyValue
    {
        I18nString _kindTitle;
        string _kindImagePath;

        protected SettingKind(KeyValuePair<string, string> pair) : base(pair) { }

        public virtual I18nString ValueTitle { get; }
        public virtual I18nString KindTitle { set => _kindTitle = value; }
        public virtual string KindImagePath { set => _kindImagePath = value; }
    }
}
