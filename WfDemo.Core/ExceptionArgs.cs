/*
 * Event data that carries one exception to event handlers.
 */
using System;

namespace WfDemo.Core
{
    [Serializable]
    public class ExceptionArgs : EventArgs
    {
        public Exception Exception { get; set; }
        public ExceptionArgs(Exception ex)
        {
            this.Exception = ex;
        }
    }
}
