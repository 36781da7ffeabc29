/*
 * A control-area target built from id, level type and value. HobDevice.SetAreaChange stores it per
 * AreaId, replacing any earlier target for that area.
 */
namespace HobController.Communication.BluetoothServices
{
    public class ControlAreaChange : ControlArea
    {
        public ControlAreaChange() { }
        public ControlAreaChange(byte areaId, LevelType level, ushort levelValue)
        {
            AreaId = areaId;
            Level = level;
            LevelValue = levelValue;
        }
    }
}
