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

        public int HeightAboveSeaLevel_m { set => heightAboveSeaLevel_m = value; }
        public int AirPressure_mbar { set => airPressure_mbar = value; }

        public float CookTime_min { set => _cookTimeMin = value; }                // ComfortControl.cs - Set

        public float CookTemp_C { set => targetTemp = value; }                    // ComfortControl.cs - Set

        public float OrigCookTemp_C { set => origTargetTemp = value; }            // ComfortControl.cs - Set

        public float ModifiedCookTemp_C { set => targetTemp = value; }            // ComfortControl.cs - Set

        public int HeatPower_percent { set => heatPower = value; }                      // ComfortControl.cs - Set

        public FoodAddingPoint? AddFood { set => addFood = value; }                     // ComfortControl.cs, MagicComfort.cs - Set

        // Attention this is the behaviour of the pot and does not indicate the behaviour of the Inductionplate
        public Cooling CoolingBehaviour
        {
            set => rightBehaviour = value;
        }                     // ComfortControl.cs, MagicComfort.cs - Set
        public float VolumeFactor { set => volumeFactor = value; }      // MagicComfort.cs - Set
        public FoodKind? Foodkind { set => foodkind = value; }       // SetRecipe - Set
        public CookControlStrategy? CookStrategy { set => strategy = value; }         // MagicComfort.cs - Set
        public bool UseSieve { set => useSieve = value; }             // MagicComfort.cs - Set

        public bool HotStart
        {
            set => hotStart = value;
        }                     // MagicComfort.cs - Set
        public PotFilling FoodAmount
        {
            set => volumeIndicator = value;
        } // MagicComfort.cs - Set
        public PotSize Potsize { set => potsize = value; }              // MagicComfort.cs - Set
        public PotType Pottype { set => pottype = value; }              // MagicComfort.cs - Set

        /* cooking down times */
        public TimeSpan CookTime { set => internCookTime = value; }                           // ComfortControl.cs - Set

        public TimeSpan SoftCookTime { set => internSoftCookTime = value; }                       // ComfortControl.cs - Set

        /// <summary>
        /// The time amount the user said to the app.
        /// if this is set this time is only used for the display.
        /// The controller uses the times from modified user time
        /// </summary>
        public TimeSpan? UserCookTime { set => _userCookTime = value.GetValueOrDefault(); }             // ComfortControl.cs - Set

        public TimeSpan ModifiedCookTime { set => internModifiedTime = value; }           // ComfortControl.cs - Set
        public TimeSpan ModifiedSoftCookTime { set => _softCookTime = value; }       // ComfortControl.cs - Set
        public TimeSpan? ModifiedUserTime { set => _cookTime = value.GetValueOrDefault(); }           // ComfortControl.cs - Set

        public bool FoamOrSwell { set => foamOrSwell = value; }
    }
}
