/*
 * Groups found-at and current map addresses under one timeline location symbol.
 */
using Common.Enums.EntityEnums;


namespace DomainServices.Contracts.Victims
{
    public class VictimLocationHint
    {
        public TimelineLocationSymbolEnum TimelineLocationSymbol { get; set; }
        public List<string> FoundAtMapAddresses { get; set; }
        public List<string> CurrentMapAddresses { get; set; }

        /// <summary>
        /// Fixes the symbol and starts both address lists empty, so callers can add to them at once
        /// without a null check.
        /// </summary>
        public VictimLocationHint(TimelineLocationSymbolEnum timelineLocationSymbolEnum)
        {
            TimelineLocationSymbol = timelineLocationSymbolEnum;
            FoundAtMapAddresses = new List<string>();
            CurrentMapAddresses = new List<string>();
        }
    }
}
