namespace HobController.Communication.BluetoothServices
{
    /// <summary>
    /// A write to the control area change characteristic: the control area change in the layout the hob reads
    /// (byte areaId, byte level type, uint16 level value, little-endian).
    /// </summary>
    public class WriteRequest
    {
        private readonly ControlAreaChange change;

        public ControlAreaChange Change
        {
            get
            {
                return this.change;
            }
        }

        public WriteRequest(ControlAreaChange change)
        {
            this.change = change;
        }

        /// <summary>
        /// The bytes written to the control area change characteristic.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] data = new byte[4];
            data[0] = this.change.AreaId;
            data[1] = (byte)this.change.Level;
            data[2] = (byte)(this.change.LevelValue & 0xff);
            data[3] = (byte)(this.change.LevelValue >> 8);
            return data;
        }
    }
}
