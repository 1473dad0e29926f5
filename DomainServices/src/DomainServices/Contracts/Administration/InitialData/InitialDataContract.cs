/*
 * Carries a single selected InitialDataTypeEnum value.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.InitialData;

public class InitialDataContract
{
    public InitialDataTypeEnum InitialDataType { get; set; }
}
