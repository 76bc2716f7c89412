/*
 * Shared communication types: connection and transaction state enums, plus the delegate signatures
 * for network-connect and data-receive event handlers.
 */
namespace SyreDex
{
    namespace Communication
    {
        public enum ConnectState { NONE, CONNECTED, CONNECTING, DISCONNECTED, LOGGED_IN, NO_CONNECTION };
        public delegate void NetworkConnectEventHandler(object sender, NetworkEventArgs e);
        public delegate void ReceiveDataEventHandler(object sender, ReceiveEventArgs e);
        public enum TransactionState { NONE, WAITING_TRANSACTION_OPEN, TIMEOUT_TRANSACTION_OPEN, TRANSACTION_OPEN, TRANSACTION_CLOSE };
    }
}
