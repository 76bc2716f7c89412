using System;

namespace SyreDex.Communication
{
    /// <summary>
    /// Tells a connect or disconnect handler the new state and which device it concerns.
    /// </summary>
    public class NetworkEventArgs : EventArgs
    {
        private ConnectState _state;
        private Parallel4212Device _device;

        public NetworkEventArgs(ConnectState state, Parallel4212Device device)
        {
            _state = state;
            _device = device;
        }

        public ConnectState State
        {
            get { return _state; }
        }

        public Parallel4212Device Device
        {
            get { return _device; }
        }
    }
}
