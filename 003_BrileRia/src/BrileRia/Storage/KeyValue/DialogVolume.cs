using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the low-audio-volume dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogVolume : StorableBoolean
    {
        public DialogVolume() : base(new KeyValuePair<string, string>("dialogVolume", true.ToString())) { }
    }
}
