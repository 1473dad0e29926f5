/*
 * Maps one sync checkpoint per user and client in table SyncCheckpoints of schema cxm. The
 * composite key on UserId and ClientId allows only one ulong Checkpoint for each pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("SyncCheckpoints", Schema = "cxm")]
    [PrimaryKey(nameof(UserId), nameof(ClientId))]
    public class SyncCheckpoint
    {
        [MaxLength(265)]
        public string UserId { get; set; } = string.Empty;

        [MaxLength(265)]
        public string ClientId { get; set; } = string.Empty;
        public ulong Checkpoint { get; set; }
    }
}
