/*
 * Pairs a HobDevice with an RSSI reading for event handlers. Setting it does not change the
 * device's own Rssi property.
 */
using System;

namespace HobController.Communication
{
    public class RssiReadEventArgs : EventArgs
    {
        private HobDevice _device;
        public HobDevice Device
        {
            get => _device;
            set => _device = value;
        }
        private int _rssi;
        public int Rssi
        {
            get => _rssi;
            set => _rssi = value;
        }
    }
}
