/*
 * Logs one application event per row in ApplicationEventLog: its message, details, priority and
 * type, plus the sending machine's IP address, DNS name, version, memory, CPU, GPU and operating
 * system.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("ApplicationEventLog")]
    public class ApplicationEventLog : SitedEntity
    {
        #region Properties

        public DateTime Date { get; set; }
        
        public string UserModules { get; set; }
        
        public Guid UserId { get; set; }
        
        public string IpAddress { get; set; }
        
        public string DnsName { get; set; }
        
        public string Version { get; set; }
        
        /// <summary>
        /// Memory sizes are kept as text, not numbers, so they are stored in whatever format the
        /// writer used.
        /// </summary>
        public string AvailableMemory { get; set; }
        
        public string TotalPhysicalMemory { get; set; }
        
        public string Gpu { get; set; }
        
        public int NumberOfCpu { get; set; }
        
        public string Cpu { get; set; }
        
        public string OperatingSystem { get; set; }
        
        public string Message { get; set; }
        
        public string Details { get; set; }
        
        public ErrorPriorityEnum Priority { get; set; }
        
        /// <summary>
        /// Nullable, so an event can be logged without a department; UserId has no such option.
        /// </summary>
        public Guid? DepartmentId { get; set; }

        public ApplicationEventTypeEnum EventType { get; set; }

        #endregion
    }
}
