/*
 * A filter entry for one piece of cookware on top of FilterTagBaseVm, keeping the cookware and its
 * model in private fields filled through set-only properties.
 */
#pragma warning disable CS1591

using BrileRia.Model;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using RecipeDatabaseClient.Models;

namespace BrileRia.ViewModel
{
    public class CookwareVm : FilterTagBaseVm
    {
        private CookwareModel _cwM;
        private Cookware _thisCw;

        private bool _hasSublist;

        public CookwareModel ThisCwM
        {
            set => _cwM = value;
        }

        public Cookware ThisCw
        {
            set => _thisCw = value;
        }


        public CookwareVm(CookwareModel cwM, bool header)
        {

        }


        /// <summary>
        /// Returns the private flag, so the base class's own HasSublist value is not used here.
        /// </summary>
        public override bool HasSublist => _hasSublist;

        /// <summary>
        /// Fixed to false, so no cookware entry counts as zero in a filter.
        /// </summary>
        public override bool zeroInFilter => false;
    }
}

#pragma warning restore CS1591
