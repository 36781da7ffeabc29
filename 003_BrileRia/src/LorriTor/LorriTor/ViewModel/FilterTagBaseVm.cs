/*
 * Shared base for filter entries: a set-only checked flag resets the sublist state to IDLE
 * whenever it changes, and subclasses supply the sublist and zero-in-filter flags.
 */
namespace BrileRia.ViewModel
{
    public abstract class FilterTagBaseVm
    {
        private bool _isChecked;

        bool sublistVisible = false;
        public virtual bool HasSublist { get; }

        public bool selfVisible = false;

        public bool isChecked
        {
            set
            {
                // Setting the same value again leaves SublistState as it was.
                if (value != _isChecked)
                {
                    _isChecked = value;
                    SublistState =  SublistAction.IDLE;
                }
            }
        }

        public virtual bool zeroInFilter { get; }

        public SublistAction SublistState { get; private set; }

        public enum SublistAction { UNVISIBLE, SHOW, IDLE, REMOVEHOOKS, HOOKALL}

    }
}
