using System;

namespace IXVEVO.SCCM.DalvoTec
{
    /// <summary>
    /// Thrown when a server call fails; keeps the command that failed and the data it sent.
    /// </summary>
    public class SELBELIAException : Exception
    {
        public CMD command;
        public string dataparam;

        public SELBELIAException(string message, Exception inner, CMD command, string dataparam) : base(message, inner)
        {
            this.command = command;
            this.dataparam = dataparam;
        }
    }
}
