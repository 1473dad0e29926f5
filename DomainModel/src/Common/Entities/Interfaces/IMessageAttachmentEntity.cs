/*
 * Attachment shape: a name, a file category and the id of a document archive file.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
	public interface IMessageAttachmentEntity
	{
		string Name { get; set; }
		FileCategoryEnum FileCategory { get; set; }
		Guid DocumentArchiveFileId { get; set; }
	}
}
