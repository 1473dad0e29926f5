/*
 * Holds SQL helpers for the database context: a hex-string-to-bytes converter and scripts that
 * create and drop the GetMessageNumber stored procedure. The procedure hands out sequence numbers
 * for messages, scoped by mission, kind, site, nesting level and parent message. When a message
 * already has a number, the procedure returns that number instead of issuing a new one.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainModel.Helpers
{
    public static partial class ContextExtension
    {
        /// <summary>
        /// Skips the first two characters, then parses each following pair of hex digits into one
        /// byte, so "0x0AFF" reads "0A" and "FF" and returns { 10, 255 }. Integer division drops a
        /// trailing odd digit. Input shorter than two characters throws, and a pair that is not hex
        /// throws FormatException.
        /// </summary>
        private static byte[] ConvertVarBinary(string varBinary)
        {
            var result = new List<byte>();
            var bytesString = varBinary.Substring(2);
            for (var i = 0; i < bytesString.Length / 2; i++)
            {
                var hex = bytesString.Substring(i * 2, 2);
                result.Add(Convert.ToByte(Convert.ToInt32(hex, 16)));
            }
            return result.ToArray();
        }

        public static string CreateGetMessageNumberStoredProcedureSql()
        {
            // xact_abort makes any error roll back the whole transaction. The updlock and holdlock
            // hints keep the read range locked until commit, so concurrent callers in the same
            // scope wait instead of both computing max plus one. Example: if numbers 1 and 2 exist
            // at level 1, a new top-level message gets 3. A reply gets its parent's level plus
            // one, or level 2 when the parent has no row, and is numbered among that parent's
            // children.
            string storedProcedureSql =
                @"
CREATE PROCEDURE [dbo].[GetMessageNumber]
(
    @MissionId uniqueidentifier,
	@Kind int,
	@MessageId uniqueidentifier,
	@ParentMessageId uniqueidentifier,
	@SiteId uniqueidentifier,
	@Number int = NULL OUTPUT
)
AS
				
	declare @Level int;
	declare @ParentId uniqueidentifier;
    declare @ExistingNumber int;

    set xact_abort on;
    begin transaction;
				
	if (@ParentMessageId is null)
		begin
			set @ParentId = NULL
			set @Level = 1
			set @Number = IsNULL((select max(Number) from MessageNumber with (updlock, holdlock) where ParentId is NULL and MissionId = @MissionId and Kind = @Kind and SiteId = @SiteId and Level = @Level), 0)
			set @ExistingNumber = IsNULL((select top(1) number from MessageNumber where ParentId is NULL and MissionId = @MissionId and Kind = @Kind and SiteId = @SiteId and Level = @Level and MessageId = @MessageId), 0)
        end
	else
		begin
			set @ParentId = (select top(1) Id from MessageNumber where MessageId = @ParentMessageId)
			set @Level = IsNULL((select top(1) [Level] from MessageNumber where MessageId = @ParentMessageId), 1) + 1
			set @Number = IsNULL((select max(Number) from MessageNumber with (updlock, holdlock) where ParentId = @ParentId and MissionId = @MissionId and Kind = @Kind and SiteId = @SiteId  and Level = @Level), 0)
			set @ExistingNumber = IsNULL((select top(1) number from MessageNumber where ParentId = @ParentId and MissionId = @MissionId and Kind = @Kind and SiteId = @SiteId  and Level = @Level and MessageId = @MessageId), 0)
        end

    if (@ExistingNumber > 0)
        begin
            set @Number = @ExistingNumber;
        end
    else
        begin
			set @Number = @Number + 1;
			insert into MessageNumber([MissionId], [Kind], [Number], [Level], [MessageId], [ParentId], [SiteId])
			values (@MissionId, @Kind, @Number, @Level, @MessageId, @ParentId, @SiteId)
        end

    commit transaction;";

            return storedProcedureSql;
        }

        /// <summary>
        /// Removes the procedure that the create script adds.
        /// </summary>
        public static string DropGetMessageNumberStoredProcedureSql()
        {
            return "DROP PROCEDURE [dbo].[GetMessageNumber]";
        }
    }
}
