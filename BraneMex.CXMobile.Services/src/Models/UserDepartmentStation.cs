/*
 * Join row linking a user to a department station, with IsMain flagging the main link. Only the
 * User side has a navigation; the station is referenced by id alone.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("UserDepartmentStation")]
    public class UserDepartmentStation : SitedEntity
    {
        public bool IsMain { get; set; }
        [ForeignKey("User")]
        public Guid UserId { get; set; }
        public User User { get; set; } = null!;
        [ForeignKey("DepartmentStation")]
        public Guid DepartmentStationId { get; set; }
    }
}
