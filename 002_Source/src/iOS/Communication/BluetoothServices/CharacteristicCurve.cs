/*
 * Parses a length-prefixed byte payload into a cooking-level count and that many curve bytes.
 */
using System;

namespace HobController.Communication.BluetoothServices
{
    public class CharacteristicCurve
    {
        public byte NumberOfCookingLevels { get; private set; }
        public byte[] Curve { get; private set; }

        /// <summary>
        /// Byte 0 gives the count N and bytes 1..N are copied. For example, {3,10,20,30,99} gives 3
        /// levels and the curve {10,20,30}, and the trailing 99 is ignored. Data shorter than N+1
        /// bytes makes Array.Copy throw.
        /// </summary>
        public CharacteristicCurve(byte[] data)
        {
            Byte[] numberOfLevelsArray = new byte[1];
            Array.Copy(data, 0, numberOfLevelsArray, 0, 1);
            int numLength = numberOfLevelsArray[0];
            Byte[] curveData = new byte[numLength];
            Array.Copy(data, 1, curveData, 0, numLength);
            NumberOfCookingLevels = numberOfLevelsArray[0]; 
            Curve = curveData;
        }
    }
}
