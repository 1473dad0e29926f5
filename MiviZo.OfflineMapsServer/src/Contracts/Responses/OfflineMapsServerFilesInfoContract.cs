/*
 * Defines read-only file descriptions built from the repository dto, and a success response that
 * holds a list of them.
 */
using System.Collections.Generic;
using MiviZo.OfflineMapsServer.Dto;
using Common.Enums;

namespace MiviZo.OfflineMapsServer.Contracts.Responses
{
    public class OfflineMapsServerFileInfoContract
    {
        public string FileNameWithExtension { get; }
        public OfflineMapsServerFileStatusEnum Status { get; }
        public string FrontEndMainRelativeUrl { get; }
        public string FileType { get; }
        public long CreationTimestamp { get; }

        /// <summary>
        /// Copies each field once; the properties have no setters, so later changes to the dto are
        /// not reflected here, and a null dto throws NullReferenceException.
        /// </summary>
        public OfflineMapsServerFileInfoContract(OfflineMapsServerFileInfoDto dto)
        {
            FileNameWithExtension = dto.FileNameWithExtension;
            Status = dto.Status;
            FrontEndMainRelativeUrl = dto.FrontEndMainRelativeUrl;
            FileType = dto.FileType;
            CreationTimestamp = dto.CreationTimestamp;
        }
    }

    public class OfflineMapsServerFilesInfoContract : OfflineMapsServerSimpleResponseContract
    {
        public IList<OfflineMapsServerFileInfoContract> FilesList { get; set; }

        public OfflineMapsServerFilesInfoContract() : base(isSuccess: true, errorMessage: null)
        {
            // Starts with an empty list so callers can add entries without first checking for
            // null.
            FilesList = new List<OfflineMapsServerFileInfoContract>();
        }
    }
}
