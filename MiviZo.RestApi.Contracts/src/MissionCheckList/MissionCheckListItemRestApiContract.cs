/*
 * One checklist entry: id, label and whether it is checked.
 */
using System;

namespace MiviZo.RestApi.Contracts.MissionCheckList
{
    public class MissionCheckListItemRestApiContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }
    }
}
