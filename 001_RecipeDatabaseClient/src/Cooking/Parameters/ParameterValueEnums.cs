namespace RecipeDatabaseClient.Cooking.Parameters
{
    /// <summary>
    /// How the cook controller cooks: boiling, or soft cooking below the boil.
    /// </summary>
    public enum CookStrategyKind
    {
        Boil,
        Softcook
    }

    /// <summary>
    /// The kind of food in the pot.
    /// </summary>
    public enum FoodKindEnum
    {
        Vegetables,
        Macaronis,
        Rice,
        Others
    }

    /// <summary>
    /// When the food goes into the pot: before or after the cooking temperature is reached, or during cooking.
    /// </summary>
    public enum FoodAddPointEnum
    {
        BeforeReach,
        AfterReach,
        DuringCook
    }

    /// <summary>
    /// The ring of the pressure cooker's valve that shows the pressure to cook at.
    /// </summary>
    public enum PressureLevelRing
    {
        High,
        Mid,
        NoPressure,
        PreCook,
        Low
    }

    /// <summary>
    /// How the steam is released after pressure cooking.
    /// </summary>
    public enum PressureReleaseKind
    {
        Fast,
        Natural,
        Slow
    }

    /// <summary>
    /// The amount of water in the pot.
    /// </summary>
    public enum WaterAmountEnum
    {
        Low,
        High,
        Mid,
        Niet,
        Yes
    }
}
