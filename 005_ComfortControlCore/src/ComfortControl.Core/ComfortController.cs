using System;
using System.IO;
using ComfortControl.Facade;

namespace ComfortControl
{
    /// <summary>
    /// Builds the comfort controller: the shell chain Core ← Stove ← Pan ← Control ← Food.
    /// </summary>
    public static class ComfortController
    {
        /// <summary>
        /// Folder of the cook log files
        /// </summary>
        public static string LogPath = Path.GetTempPath();

        /// <summary>
        /// Builds the controller for the stove, pot, control and food kind and links every layer's shell
        /// to the outermost layer.
        /// </summary>
        /// <param name="sp">Stove parameters (stove kind, control kind, power levels)</param>
        /// <param name="cp">Cook parameters (pot size and food kind), default pot and food if <c>null</c></param>
        /// <returns>The outermost layer</returns>
        public static IComfort Instance(StoveParameters sp, CookParameters cp = null)
        {
            // Built first. Each later layer takes its Core from the layer inside it, so linking
            // has to run from here outward.
            ComfortCore core = new ComfortCore();

            ComfortStove stove;
            switch (sp.Kind)
            {
                case StoveKind.Gas: stove = new ComfortGasStove(core); break;
                case StoveKind.Glass_Ceramic: stove = new ComfortGlassCeramicStove(core); break;
                case StoveKind.Cast_Iron: stove = new ComfortCastIronStove(core); break;
                // Induction and any other stove kind fall to the default.
                default: stove = new ComfortInductionStove(core); break;
            }
            Link(stove, core);

            // A null cp counts as Duromatic here, so it gets the Telladex pan.
            ComfortPan pan = PotTypeOf(cp) == PotType.Hotpan ? new ComfortHotpanPan(stove) : new ComfortTelladexPan(stove);
            Link(pan, stove);

            ComfortControl control = sp.Control == ControlKind.Automatic ? new ComfortAutoControl(pan) : new ComfortManualControl(pan);
            Link(control, pan);

            // Without cook parameters the food is liquid, which takes the standard food layer.
            FoodKind food = cp != null ? cp.FoodKind : FoodKind.liquid;
            ComfortFood outer = food == FoodKind.pasty || food == FoodKind.big_in_liquid
                ? new ComfortMiscellaneousFood(control)
                : new ComfortStandardFood(control);
            Link(outer, control);

            // Walks from the outermost layer inward and stops after the core, so core.Inner is
            // never read. Every layer, the core included, gets the outermost layer as its shell.
            for (Comfort layer = outer; layer != null; layer = layer == core ? null : layer.Inner)
            {
                layer.SetShell(outer);
            }

            // Runs only after every layer is linked and every shell is set.
            outer.InitConstants();
            outer.SetStoveSettings(new StoveSettings
            {
                Stovekind = sp.Kind,
                ControlKind = sp.Control,
                PowerLevels = sp.PowerLevels,
                HasBoost = sp.HasBoost,
                PowerCurve = sp.PowerCurve
            });
            return outer;
        }

        /// <summary>
        /// Pot type of the pot size: Hotpan (HP) or Duromatic (DM).
        /// </summary>
        public static PotType PotTypeOf(CookParameters cp)
        {
            if (cp == null)
            {
                return PotType.Duromatic;
            }
            // Only pot sizes whose enum name starts with "HP" (case-sensitive) are Hotpan; every
            // other size is Duromatic.
            return cp.PotSize.ToString().StartsWith("HP", StringComparison.Ordinal) ? PotType.Hotpan : PotType.Duromatic;
        }

        static void Link(Comfort layer, Comfort inner)
        {
            layer.Inner = inner;
            inner.Outer = layer;
            // Core is copied from the inner layer as it stands, so a layer must be linked after
            // its inner one.
            layer.Core = inner.Core;
        }
    }
}
