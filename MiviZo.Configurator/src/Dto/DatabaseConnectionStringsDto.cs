/*
 * Groups the three context connections. Each property starts as an empty DTO, so it is never null
 * unless it is set to null.
 */
namespace MiviZo.Configurator.Dto
{
    public class DatabaseConnectionStringsDto
    {
        public ConnectionStringDto CoreEntitiesContext { get; set; } = new ConnectionStringDto();
        public ConnectionStringDto DocumentArchiveContext { get; set; } = new ConnectionStringDto();
        public ConnectionStringDto LogEntitiesContext { get; set; } = new ConnectionStringDto();
    }
}
