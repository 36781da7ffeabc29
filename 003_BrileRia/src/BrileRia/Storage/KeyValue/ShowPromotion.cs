using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the promotion (SharedConsts.Promotions) is still shown to the user.
    /// </summary>
    public class ShowPromotion : StorableBoolean
    {
        public ShowPromotion() : base(new KeyValuePair<string, string>("showPromotion", true.ToString())) { }
    }
}
