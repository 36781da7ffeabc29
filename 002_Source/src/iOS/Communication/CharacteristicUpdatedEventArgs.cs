/*
 * Carries one characteristic notification: the HobDevice it came from, the characteristic UUID as
 * a string, the raw bytes and an optional counter.
 */
using System;

namespace HobController.Communication
{
    public class CharacteristicUpdatedEventArgs : EventArgs
    {
        private HobDevice _device;
        public HobDevice Device
        {
            get => _device;
            set => _device = value;
        }
        private string _uuid;
        public string Uuid
        {
            get => _uuid;
            set => _uuid = value;
        }
        private byte[] _data;
        public byte[] Data
        {
            get => _data;
            set => _data = value;
        }
        /// <summary>
        /// Nullable, so an event can be raised without any counter value.
        /// </summary>
        private int? _counter;
        public int? Counter
        {
            get => _counter;
            set => _counter = value;
        }
    }
}
