/*
 * Decodes the hob's configuration record: the width and height as signed 16-bit values at offsets
 * 0 and 2, and the number of control areas as the single byte at offset 4. The setters are
 * private, so the values are fixed once construction ends.
 */
namespace HobController.Communication.BluetoothServices
{
    using System;

    public class HobConfiguration
    {
        private int hobWidth;

        private int hobHeight;

        private int numberOfControlAreas;

        public int HobWidth
        {
            get
            {
                return this.hobWidth;
            }

            private set
            {
                this.hobWidth = value;
            }
        }

        public int HobHeight
        {
            get
            {
                return this.hobHeight;
            }

            private set
            {
                this.hobHeight = value;
            }
        }

        public int NumberOfControlAreas
        {
            get
            {
                return this.numberOfControlAreas;
            }

            private set
            {
                this.numberOfControlAreas = value;
            }
        }

        public HobConfiguration(byte[] data)
        {
            // A null buffer, or one shorter than six bytes, does not throw. It leaves all three
            // values at zero. Byte 5 is needed to pass the length check but is never read.
            if (data != null && data.Length >= 6)
            {
                this.HobWidth = BitConverter.ToInt16(data, 0);
                this.HobHeight = BitConverter.ToInt16(data, 2);
                this.NumberOfControlAreas = data[4];
            }
        }
    }
}
