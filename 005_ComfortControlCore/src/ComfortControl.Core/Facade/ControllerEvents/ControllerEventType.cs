/*
 * Lists controller event kinds: messages, errors, connection, timing, cooking phases, temperature,
 * progress, state and power.
 */
using System;

namespace ComfortControl.Facade.ControllerEvents
{
    public enum ControllerEventType
    {
        Message,
        Error,
        Connection,
        Ordinary,
        Time,
        Heatup,
        Cook,
        Steam,
        Total,
        NextInteraction,
        Temperature,
        Progress,
        ControllerState,
        Power
    }
}
