/*
 * Id and name of an alarm detail, copied from any DictionaryItem. IAlarmDetailService.GetAll
 * returns a list of these.
 */
using DomainModel.Common.Entities.Abstractions;

namespace DomainServices.Contracts.Administration.AlarmDetails
{
    public class GetAlarmDetailContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        #region Constructors

        public GetAlarmDetailContract(DictionaryItem alarmDetail)
        {
            Id = alarmDetail.Id;
            Name = alarmDetail.Name;
        }
        #endregion
    }
}
