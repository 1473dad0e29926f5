/*
 * Lists the InitialDataTypeEnum values offered on a form.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.InitialData;

public class InitialDataFormContract
{
    public IList<EnumContract<InitialDataTypeEnum>> Types { get; set; }
}
