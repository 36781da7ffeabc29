/*
 * Stages of food handling, from heating up through lid changes to user confirmation.
 */
namespace ComfortControl
{
    public enum FoodStates
    {
        heatingUp,
        userAlerted,
        lidOpen,
        lidClosed,
        foodIn,
        userConfirmed
    }
}
