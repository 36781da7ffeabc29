using System;

namespace ComfortControl
{
    public class CookProcessData
    {
        FoodKind? foodkind = null;                                      // Comfort.cs - Set
        CookControlStrategy? strategy = null;                        // Comfort.cs - Set
        bool useSieve;                                              // Comfort.cs - Set
        int heatPower;                                              // Comfort.cs - Set
        PotSize potsize;
        PotType pottype;

        int heightAboveSeaLevel_m;
        int airPressure_mbar;

        /* cooking down times */
        TimeSpan _cookTime;
        TimeSpan _softCookTime;                                         // Comfort.cs - Get

        TimeSpan internCookTime;
        TimeSpan internSoftCookTime;

        /* Time amount the user said to the app */
        TimeSpan _userCookTime;

        TimeSpan internModifiedTime;

        float _cookTimeMin;                                             // Comfort.cs - Set

        /* cooking process */
        float origTargetTemp;                                           // Comfort.cs - Get
        float targetTemp;                                               // Comfort.cs - Get, Set

        FoodAddingPoint? addFood = null;                                // Comfort.cs - Set
                                                                        // ComfortControl.cs - Set

        bool foamOrSwell;

        Cooling rightBehaviour; // MagicComfort.cs - Set      // ComfortControl.cs - Get
        float volumeFactor; // MagicComfort.cs - Set          // ComfortControl.cs - Get
        bool heatingControl;
        bool hotStart; // Comfort.cs - Set                   // ComfortControl.cs - Get
        PotFilling volumeIndicator; // MagicComfort.cs - Set   // ComfortControl.cs - Get

        public int HeightAboveSeaLevel_m { get => heightAboveSeaLevel_m; set => heightAboveSeaLevel_m = value; }
        public int AirPressure_mbar { get => airPressure_mbar; set => airPressure_mbar = value; }

        public float CookTime_min { get => _cookTimeMin; set => _cookTimeMin = value; }                // ComfortControl.cs - Set

        public float CookTemp_C { get => targetTemp; set => targetTemp = value; }                    // ComfortControl.cs - Set

        public float OrigCookTemp_C { get => origTargetTemp; set => origTargetTemp = value; }            // ComfortControl.cs - Set

        public float ModifiedCookTemp_C { get => targetTemp; set => targetTemp = value; }            // ComfortControl.cs - Set

        public int HeatPower_percent { get => heatPower; set => heatPower = value; }                      // ComfortControl.cs - Set

        public FoodAddingPoint? AddFood { get => addFood; set => addFood = value; }                     // ComfortControl.cs, MagicComfort.cs - Set

        // Attention this is the behaviour of the pot and does not indicate the behaviour of the Inductionplate
        public Cooling CoolingBehaviour
        {
            get => rightBehaviour;
            set => rightBehaviour = value;
        }                     // ComfortControl.cs, MagicComfort.cs - Set
        public float VolumeFactor { get => volumeFactor; set => volumeFactor = value; }      // MagicComfort.cs - Set
        public FoodKind? Foodkind { get => foodkind; set => foodkind = value; }       // SetRecipe - Set
        public CookControlStrategy? CookStrategy { get => strategy; set => strategy = value; }         // MagicComfort.cs - Set
        public bool UseSieve { get => useSieve; set => useSieve = value; }             // MagicComfort.cs - Set

        public bool HotStart
        {
            get => hotStart;
            set => hotStart = value;
        }                     // MagicComfort.cs - Set
        public PotFilling FoodAmount
        {
            get => volumeIndicator;
            set => volumeIndicator = value;
        } // MagicComfort.cs - Set
        public PotSize Potsize { get => potsize; set => potsize = value; }              // MagicComfort.cs - Set
        public PotType Pottype { get => pottype; set => pottype = value; }              // MagicComfort.cs - Set

        /* cooking down times */
        public TimeSpan CookTime { get => internCookTime; set => internCookTime = value; }                           // ComfortControl.cs - Set

        public TimeSpan SoftCookTime { get => internSoftCookTime; set => internSoftCookTime = value; }                       // ComfortControl.cs - Set

        /// <summary>
        /// The time amount the user said to the app.
        /// if this is set this time is only used for the display.
        /// The controller uses the times from modified user time
        /// </summary>
        public TimeSpan? UserCookTime { get => _userCookTime; set => _userCookTime = value.GetValueOrDefault(); }             // ComfortControl.cs - Set

        public TimeSpan ModifiedCookTime { get => internModifiedTime; set => internModifiedTime = value; }           // ComfortControl.cs - Set
        public TimeSpan ModifiedSoftCookTime { get => _softCookTime; set => _softCookTime = value; }       // ComfortControl.cs - Set
        public TimeSpan? ModifiedUserTime { get => _cookTime; set => _cookTime = value.GetValueOrDefault(); }           // ComfortControl.cs - Set

        public bool FoamOrSwell { get => foamOrSwell; set => foamOrSwell = value; }

        /// <summary>
        /// Returns a copy of this cooking process data.
        /// </summary>
        public CookProcessData Copy()
        {
            return (CookProcessData)MemberwiseClone();
        }
    }
}
