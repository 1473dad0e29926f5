/*
 * Command-line options parsed by the CommandLine library; "-d" switches on settings maintenance.
 */
using CommandLine;

namespace MiviZo.Configurator.Dto
{
    public class CommandXConfiguratorArgumentsDto
    {
        [Option('d', "doCommandXSettingsMaintenance", Required = false)]
        public bool DoCommandXSettingsMaintenance { get; set; }
    }
}
