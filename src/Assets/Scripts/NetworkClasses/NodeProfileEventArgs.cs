using System;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// Outcome of a profile request: error code 0 is a success. The exception is set when the
    /// server could not be reached.
    /// </summary>
    public class NodeProfileEventArgs : EventArgs
    {
        public readonly bool success;
        public readonly int errorCode;
        public readonly string errorMessage;
        public readonly Exception exception;

        public NodeProfileEventArgs(int errorCode, string errorMessage, Exception exception)
        {
            this.success = errorCode == 0;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
            this.exception = exception;
        }
    }
}
