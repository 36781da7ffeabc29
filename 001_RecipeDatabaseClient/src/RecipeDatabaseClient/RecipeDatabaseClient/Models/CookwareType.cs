using System;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// The kinds of cookware, as flags: a set of them selects recipes (one bit number per kind in the query).
    /// </summary>
    [Flags]
    public enum CookwareType
    {
        None = 0,
        DuromaticComfort = 1,
        DuromaticCooker = 2,
        DuromaticFryingPan = 4,
        DurothermHotpan = 8,
        Pot = 16,
        MetalPlate = 32,
        Wok = 64,
        UniversalCookware = 128
    }
}
