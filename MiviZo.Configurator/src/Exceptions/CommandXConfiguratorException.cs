/*
 * Exception carrying only a message, for configurator-specific failures.
 */
using System;

namespace MiviZo.Configurator.Exceptions
{
    [Serializable]
    public class CommandXConfiguratorException : Exception
    {
        public CommandXConfiguratorException(string message): base(message)
        {
        }
    }
}
