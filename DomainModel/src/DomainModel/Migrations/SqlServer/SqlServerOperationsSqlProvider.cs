/*
 * Builds SQL Server statements as strings for reading and bulk removal: a grouped message
 * overview, and helpers that turn a query or a list of GUIDs into a SELECT ... INTO temporary
 * table. It also builds batches that delete users, department stations, a landmark object, whole
 * missions, simulation rows, video stream URLs, cached directory users and expired refresh tokens.
 * Nothing is executed here; callers run the text. Several batches share temporary tables by name.
 * A query creating #tempUserIds or #tempMissionIds must be passed into the batch that reads it,
 * and #FailedMissionIds can be read again only on the connection whose mission batch created it.
 */
using Common.Database;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainModel.Migrations.SqlServer
{
	/// <summary>
	/// Has no fields: each method assembles text from its arguments and returns it, so calls do not
	/// influence one another on the C# side. Any ordering rules come from the SQL itself, where
	/// temporary tables created by one statement are read by later ones in the same batch or
	/// session. Most arguments are spliced into the SQL as literal text, so the caller must make
	/// sure they are valid SQL fragments.
	/// </summary>
	internal class SqlServerOperationsSqlProvider : IDatabaseOperationsSqlProvider
	{
		public string GetOverviewMessageContractsQuery(string groupKeyWhere) {

            // Messages sharing MessageGroupKey, ParentMessageId, Category and Text collapse into
            // one row. Its Id is the group's earliest message by DateCreated, and IdMap is the
            // earliest one with a non-empty MapAddress; if there is none, IdMap is NULL and the
            // outer map columns come back NULL. GroupDetailsJson is assembled by hand as an object
            // of arrays, each ordered by GlobalNumber then LocalNumber. When STRING_AGG yields
            // NULL, the array falls back to "", 0 or "?", so a group without receivers gets
            // ReceiverNames [""]. Bit flags pass through 1* because MAX rejects bit. The outer
            // query returns one row per group, newest first.
            return @"	        	        with messages as (select
	        	           m.MessageGroupKey, m.ParentMessageId, m.Category,  m.Text,
	        	           cast(iif(COUNT(DISTINCT MapAddress) <= 1, 1, 0) as bit) as IsSameAddressForAllMessagesInGroup,
	        	           (SELECT TOP 1 m1.Id FROM Message m1 Where m1.MessageGroupKey = m.MessageGroupKey and ((m.ParentMessageId is null and m1.ParentMessageId is null) or m1.ParentMessageId = m.ParentMessageId) and m1.Text=m.Text and m1.Category = m.Category ORDER BY m1.DateCreated) as Id,
	        	           (SELECT TOP 1 m1.Id FROM Message m1 Where m1.MessageGroupKey = m.MessageGroupKey and ((m.ParentMessageId is null and m1.ParentMessageId is null) or m1.ParentMessageId = m.ParentMessageId) and m1.Text=m.Text and m1.Category = m.Category and m1.MapAddress is not null and m1.MapAddress <> '' ORDER BY m1.DateCreated) as IdMap,
	        	           
	        	           
	        	           char(123)+'""Ids"":['+coalesce(STRING_AGG('""'+STRING_ESCAPE(cast(m.Id as nvarchar(MAX)), 'json')+'""', ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber), '""""')+ '],' +
	        	           '""ReceiverNames"":['+coalesce(STRING_AGG('""'+STRING_ESCAPE(cast(mr.Text as nvarchar(MAX)), 'json')+'""', ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber), '""""') + '],' +
	        	           '""Statuses"":['+coalesce(STRING_AGG(cast(m.Status as nvarchar(MAX)), ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber),'0') + '],' +
	        	           '""LocalNumbers"":['+coalesce(STRING_AGG('""'+STRING_ESCAPE(cast(m.LocalNumber as nvarchar(MAX)), 'json')+'""', ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber), '""?""') + '],' +
	        	           '""GlobalNumbers"":['+coalesce(STRING_AGG('""'+STRING_ESCAPE(cast(m.GlobalNumber as nvarchar(MAX)), 'json')+'""', ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber),'""?""') + '],' +
	        	           '""IsViewed"":['+coalesce(STRING_AGG(cast(m.ViewStatus & 1 as nvarchar(MAX)), ',') WITHIN GROUP (ORDER BY m.GlobalNumber, m.LocalNumber), '0') + ']' + char(125) as GroupDetailsJson,
  
	        	           Max(m.Status) as Status, CAST(Max(1*m.IsSituationReport) as bit) as IsSituationReport, cast(Max(1*m.IsPressRelease) as bit) as IsPressRelease,
	        	           CAST(iif(Count(mfr.Id) > 0, 1, 0) as bit) as IsFavourite, cast(Max(1*m.IsNewsMessage) as bit) as IsNewsMessage,
	        	           cast(Max(m.ViewStatus & @viewStatusMask) as bit) as ViewStatus, cast(iif(Count(ma.Id) > 0, 1, 0) as bit) as HasAttachments
	        	        from Message m 
	        	           left join MessageFavouriteForRole mfr on m.Id = mfr.MessageId and mfr.RoleId = @roleId
	        	           left join MessageAttachment ma on m.Id = ma.MessageId
	        	           left join MessageReceiver mr on m.ReceiverId = mr.Id
	        	            where 
	        	        	(m.MissionId = @missionId or m.RelatedMissionId = @missionId or (@isMultiMission = 1 and Exists(select * from Mission where ParentMissionId = @missionId and Id = m.MissionId)))
	        	             and m.Status not in (11, 8, 4, 16) and m.Text is not null and m.Text <> ''
	        			and (" + groupKeyWhere + @")
     
     GROUP BY m.MessageGroupKey, m.ParentMessageId, m.Category, m.Text
     )

SELECT 
    m.Id, coalesce(m.DateCreated, getutcdate()) as DateCreated, mtype.Name as MessageTypeName, msubtype.Name as MessageSubTypeName, coalesce(m.Priority, 0) as Priority,
    m2.IsSameAddressForAllMessagesInGroup,
    ms.Text as SenderName, ms.DepartmentStationId as SenderDepartmentStationId, m2.Status, coalesce(m.Text, '') as Text, m2.IsSituationReport, m2.IsPressRelease, m.TransportWay, m2.IsFavourite,
    m2.IsNewsMessage, @canUpdatePressRelease as CanUpdatePressReleaseFlag, @canUpdateSituationReport as CanUpdateSituationReportFlag, @canUpdateNewsMessageFlag as CanUpdateNewsMessageFlag,
    mmap.MapAddress, mmap.MapLatitude, mmap.MapLongitude, m.LocalNumber as LocalNumberForMessageWithAddress, m.GlobalNumber as GlobalNumberForMessageWithAddress,
    m.MessageSubTypeId, cast((IIF(exists(select msub.id from Mission msub where msub.ParentMissionId = m.MissionId), 1, 0)) as bit) as IsParentMission, cast(iif(m.MissionId is not null, 1, 0) as bit) as IsInMission, m.DateSent, mi.YearId as MissionYearId, mi.StartDate as MissionStartDate, mi.DispatchNumber as DispatchNumber,
    m2.ViewStatus as IsViewed, cast((IIF(exists(select mh.id from MessageHistory mh where mh.MessageId = m.Id), 1, 0)) as bit) as HasChildMessages, m2.HasAttachments, m.MissionId,
    m.MessageGroupKey, m.ParentMessageId, m.Category, GroupDetailsJson
FROM messages m2
    inner join Message m on m.Id = m2.Id
    left join Message mmap on mmap.Id = m2.IdMap
    left join MessageType mtype on m.MessageTypeId = mtype.Id
    left join MessageSubType msubtype on m.MessageSubTypeId = msubtype.Id
    left join MessageSender ms on m.SenderId = ms.Id
    left join Mission mi on m.MissionId = mi.Id
Order by m.DateCreated desc";
        }
        /// <summary>
        /// Turns a plain SELECT into SELECT ... INTO by inserting ' INTO tempTableName ' right
        /// before the first 'FROM ' in the text, matched without regard to case. For 'SELECT Id
        /// FROM Mission WHERE X = 1' and '#t', the result is 'SELECT Id  INTO #t FROM Mission WHERE
        /// X = 1'; the doubled space has no effect. The first match wins. A select list containing
        /// a subquery with FROM, or an identifier ending in 'from' followed by a space, receives
        /// the INTO at that point, so the main FROM has to be the first one in the text.
        /// </summary>
        public string GetSelectIntoTempTableQuery(string selectQuery, string tempTableName)
        {
            // IndexOf returns -1 when no 'FROM ' occurs, and string.Insert then throws
            // ArgumentOutOfRangeException. An occurrence where FROM is followed by a tab or line
            // break instead of a space is not matched. tempTableName is inserted unchecked; a name
            // starting with # makes SQL Server create a session-local temporary table.
            return selectQuery.Insert(selectQuery.IndexOf("FROM ", StringComparison.OrdinalIgnoreCase), $" INTO {tempTableName} ");
        }

        /// <summary>
        /// Materializes GUIDs as a one-column table named tempTableName, whose column Id has type
        /// uniqueidentifier, written as literals rather than parameters. With tempTableName
        /// #tempUserIds or #tempMissionIds, the result fits as the tempTableQuery or
        /// tempMissionIdsQuery argument of the deletion batches below, which look those tables up
        /// by name. Duplicates in ids stay as duplicate rows, and a null collection throws at
        /// ids.Count before any SQL is built.
        /// </summary>
        public string GetSelectIntoTempTableQueryFromIds(
	        IReadOnlyCollection<Guid> ids,
	        string tempTableName)
        {
	        // SELECT ... INTO needs a row source even without ids. The empty case therefore casts
	        // a NULL to uniqueidentifier and filters it out with WHERE 1 = 0, so the table is
	        // created with the same Id column and type as in the non-empty case but holds no rows.
	        // Later EXISTS lookups against it then match nothing, and the mission batch stops at
	        // its emptiness check instead of failing on a missing table.
	        if (ids.Count == 0)
	        {
		        // Empty temp table: only schema, no data
		        return $"SELECT CAST(NULL AS uniqueidentifier) AS Id INTO {tempTableName} WHERE 1 = 0";
	        }

	        // Each id is written in Guid's default hyphenated form between quotes and cast back to
	        // uniqueidentifier. Two ids give (CAST('<first>' AS
	        // uniqueidentifier)),(CAST('<second>' AS uniqueidentifier)). The explicit CAST sets
	        // the column type; a bare quoted literal would make the VALUES column character data.
	        // All ids go into a single statement, however many there are.
	        string valuesList = string.Join(",", ids.Select(id => $"(CAST('{id}' AS uniqueidentifier))"));

	        // Aliasing the derived table as v(Id) names its only column, so the created table gets
	        // the column Id, the same as in the empty branch. Statements that match on i.Id
	        // therefore work with either result.
	        return $"SELECT v.Id INTO {tempTableName} FROM (VALUES {valuesList}) AS v(Id)";
        }

        /// <summary>
        /// Builds the user-removal batch. tempTableQuery comes first and must create #tempUserIds
        /// with an Id column, because every following statement reads that fixed name;
        /// GetSelectIntoTempTableQueryFromIds with tempTableName #tempUserIds produces a fitting
        /// query. Columns that record who created or changed something are reassigned to
        /// currentUserId in some tables and cleared to NULL in others. Either way those rows are
        /// kept while the user rows are removed.
        /// </summary>
        public string GetDeleteUsersSql(string tempTableQuery, string currentUserId)
        {
            // Doubling single quotes keeps the value a single T-SQL literal inside the '...' that
            // the batch wraps it in: ab'c is written as ab''c. It is still spliced in as text
            // rather than bound as a parameter, and the target columns must accept the resulting
            // string as a user id.
            var escapedUserId = currentUserId?.Replace("'", "''");
            // The order matters. First, each listed column that references a removed user is
            // rewritten to the current user or cleared to NULL, so those rows survive. Next,
            // per-user role, department, resource, map, setting and token rows are deleted. [User]
            // goes last, once none of the listed tables still points at the ids. User is bracketed
            // because it is a reserved word in T-SQL. Mission and LandmarkObjectManagerTask each
            // appear twice because each has two user columns: the creator and sender columns are
            // reassigned, while the lock and recipient columns are cleared.
            return $@"{tempTableQuery};
UPDATE ResourcePositionHistory SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = ResourcePositionHistory.UserId);
UPDATE MapHistoricalVersion SET CreatorUserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MapHistoricalVersion.CreatorUserId);
UPDATE Map SET CreatorUserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = Map.CreatorUserId);
UPDATE Mission SET CreatorUserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = Mission.CreatorUserId);
UPDATE Message SET CreatorUserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = Message.CreatorUserId);
UPDATE MissionHistory SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MissionHistory.UserId);
UPDATE MessageHistory SET UserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MessageHistory.UserId);
UPDATE VictimHistory SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = VictimHistory.UserId); 
UPDATE ElsMissionTakeOverHistory SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = ElsMissionTakeOverHistory.UserId);
UPDATE LandmarkObjectHistory SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = LandmarkObjectHistory.UserId);
UPDATE LandmarkObjectManagerTask SET SenderId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = LandmarkObjectManagerTask.SenderId);
UPDATE LandmarkObjectManagerTask SET RecipientId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = LandmarkObjectManagerTask.RecipientId);
UPDATE Mission SET LockedByUserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = Mission.LockedByUserId);
UPDATE MissionResourceHistoryV2 SET UserId = '{escapedUserId}' WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MissionResourceHistoryV2.UserId);
UPDATE MissionResourceStatusHistory SET UserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MissionResourceStatusHistory.UserId);
UPDATE ResourceFMSHistory SET UserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = ResourceFMSHistory.UserId);
UPDATE ResourceHistory SET UserId = NULL WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = ResourceHistory.UserId);
DELETE FROM ResourceTypeDepartmentStation WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = ResourceTypeDepartmentStation.UserId);
DELETE FROM UserDepartmentStation WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserDepartmentStation.UserId);
DELETE FROM UserRole WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserRole.UserId);
DELETE FROM MapUserSetting WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = MapUserSetting.UserId);
DELETE FROM UserResourceRole WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserResourceRole.UserId);
DELETE FROM UserResourceType WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserResourceType.UserId);
DELETE FROM UserRefreshToken WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserRefreshToken.UserId);
DELETE FROM SecurityToken WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = SecurityToken.UserId);
DELETE FROM UserSetting WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = UserSetting.UserId);
DELETE FROM [User] WHERE EXISTS(SELECT 1 FROM #tempUserIds i WHERE i.Id = [User].Id);";
        }

        /// <summary>
        /// Every statement filters with IN (departmentIdsInClause), so one string of
        /// comma-separated id literals drives the whole batch. Its text is not checked. An empty
        /// string gives IN (), a syntax error. Ids that match no station make each statement affect
        /// zero rows without raising an error. The list must fit both the DepartmentStationId-style
        /// columns and the DepartmentId-style columns, since both are compared with it.
        /// </summary>
        public string GetDeleteDepartmentStationsSql(string departmentIdsInClause)
        {
            // Detaching comes before deleting. Message senders and receivers, creator fields,
            // resources, organogram areas, maps, missions and security tokens lose their station
            // reference but stay. Membership, role, synchronization, filter, sharing and settings
            // rows that exist only for a station are removed. DepartmentStation is deleted last,
            // after these references are gone. Mission is updated three times because it refers to
            // departments through three separate columns, and each UPDATE clears only the one it
            // filters on.
            return $@"
UPDATE SimulationMessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE SimulationMessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE PlannedMessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE PlannedMessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageReceiverGroupMember SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE Message SET CreatorDepartmentStationId = NULL WHERE CreatorDepartmentStationId IN ({departmentIdsInClause});

UPDATE ResourceGroupTemplate SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});
UPDATE ResourceHistory SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});
UPDATE Resource SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});

UPDATE OrganogramAreaPredefinedData SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE OrganogramAreaHistory SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE OrganogramArea SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionEnforcementInformation SET PoliceOrganogramDepartmentId = NULL WHERE PoliceOrganogramDepartmentId IN ({departmentIdsInClause});

UPDATE MapHistoricalVersion SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});
UPDATE Map SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});

UPDATE CrmTask SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionChecklistState SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionShareConfiguration SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE Mission SET MainDepartmentStationId = NULL WHERE MainDepartmentStationId IN ({departmentIdsInClause});
UPDATE Mission SET PoliceOrganogramDepartmentId = NULL WHERE PoliceOrganogramDepartmentId IN ({departmentIdsInClause});
UPDATE Mission SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});
UPDATE MissionDepartmentData SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE SecurityToken SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});

DELETE FROM UserDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentStationActiveDirectoryGroup WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM Filter WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentSetting WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM ResourceTypeDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM SynchronizationMasterClientDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM SynchronizationClientAvailableDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM RoleDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM MobileDeviceDepartment WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM LandmarkObjectShareConfiguration WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentStation WHERE Id IN ({departmentIdsInClause});";
        }

        public string GetDeleteLandmarkObjectSql()
        {
            // Child ids (contacts, equipment, fire-department entries, hazards, manager tasks,
            // preventive FP entries and rescue entries) are captured into temp tables before
            // anything is deleted. The grandchild rows are found through those ids, and they could
            // not be located once the child rows are gone. Each grandchild table is emptied right
            // before its parent table. Victim rows are kept but unlinked. ExternalOrder items and
            // documents are reached by joining ExternalOrder to the landmark id, and
            // LandmarkObject itself goes last. An @id that matches nothing leaves every temp table
            // empty and deletes nothing.
            return @"SELECT Id INTO #tempLandmarkObjektIds FROM LandmarkObject WHERE Id = @id;
SELECT landmarkObjectContact.Id INTO #tempLandmarkObjectContact FROM LandmarkObjectContact landmarkObjectContact WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectContact.LandmarkObjectId);
SELECT landmarkObjectEquipment.Id INTO #tempLandmarkObjectEquipment FROM LandmarkObjectEquipment landmarkObjectEquipment WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectEquipment.LandmarkObjectId);
SELECT landmarkObjectFireDepartment.Id INTO #tempLandmarkObjectFireDepartment FROM LandmarkObjectFireDepartment landmarkObjectFireDepartment WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectFireDepartment.LandmarkObjectId);
SELECT LandmarkObjectHazard.Id INTO #tempLandmarkObjectHazardItem FROM LandmarkObjectHazard landmarkObjectHazard WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectHazard.LandmarkObjectId);
SELECT landmarkObjectManagerTask.Id INTO #tempLandmarkObjectManagerTask FROM LandmarkObjectManagerTask landmarkObjectManagerTask WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectManagerTask.LandmarkObjectId);
SELECT landmarkObjectPreventiveFP.Id INTO #tempLandmarkObjectPreventiveFP FROM LandmarkObjectPreventiveFP landmarkObjectPreventiveFP WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectPreventiveFP.LandmarkObjectId);
SELECT landmarkObjectRescue.Id INTO #tempLandmarkObjectRescue FROM LandmarkObjectRescue landmarkObjectRescue WHERE EXISTS (SELECT 1 FROM #tempLandmarkObjektIds as i where i.Id = landmarkObjectRescue.LandmarkObjectId);
UPDATE Victim SET LandmarkObjectId = NULL WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = Victim.LandmarkObjectId);
DELETE FROM LandmarkObjectContactIncidentPerson WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectContact i WHERE i.Id = LandmarkObjectContactIncidentPerson.LandmarkObjectContactId);
DELETE FROM LandmarkObjectContactEntry WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectContact i WHERE i.Id = LandmarkObjectContactEntry.LandmarkObjectContactId);
DELETE FROM LandmarkObjectContact WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectContact.LandmarkObjectId);
DELETE FROM LandmarkObjectDocument WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectDocument.LandmarkObjectId);
DELETE FROM LandmarkObjectEquipmentHistory WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectEquipment i WHERE i.Id = LandmarkObjectEquipmentHistory.LandmarkObjectEquipmentId);
DELETE FROM LandmarkObjectEquipment WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectEquipment.LandmarkObjectId);
DELETE FROM LandmarkObjectFireDepartmentOtherItem WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectFireDepartment i WHERE i.Id = LandmarkObjectFireDepartmentOtherItem.LandmarkObjectFireDepartmentId);
DELETE FROM LandmarkObjectFireDepartment WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectFireDepartment.LandmarkObjectId);
DELETE FROM LandmarkObjectHazardInnerItem WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectHazardItem i WHERE i.Id = LandmarkObjectHazardInnerItem.LandmarkObjectHazardId);
DELETE FROM LandmarkObjectHazard WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectHazard.LandmarkObjectId);
DELETE FROM LandmarkObjectHistory WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectHistory.LandmarkObjectId);
DELETE FROM LandmarkObjectManagerTaskAttachment WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectManagerTask i WHERE i.Id = LandmarkObjectManagerTaskAttachment.LandmarkObjectManagerTaskId);
DELETE FROM LandmarkObjectManagerTask WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectManagerTask.LandmarkObjectId);
DELETE FROM LandmarkObjectPreventiveFPDistributor WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectPreventiveFP i WHERE i.Id = LandmarkObjectPreventiveFPDistributor.LandmarkObjectPreventiveFPId);
DELETE FROM LandmarkObjectPreventiveFP WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectPreventiveFP.LandmarkObjectId);
DELETE FROM LandmarkObjectRescueWard WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjectRescue i WHERE i.Id = LandmarkObjectRescueWard.LandmarkObjectRescueId);
DELETE FROM LandmarkObjectRescue WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectRescue.LandmarkObjectId);
DELETE FROM LandmarkObjectShareConfiguration WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObjectShareConfiguration.LandmarkObjectId);
DELETE FROM ExternalOrderItem WHERE EXISTS(SELECT 1 FROM ExternalOrder eo JOIN #tempLandmarkObjektIds i ON i.Id = eo.LandmarkObjectId WHERE eo.Id = ExternalOrderItem.ExternalOrderId);
DELETE FROM ExternalOrderDocument WHERE EXISTS(SELECT 1 FROM ExternalOrder eo JOIN #tempLandmarkObjektIds i ON i.Id = eo.LandmarkObjectId WHERE eo.Id = ExternalOrderDocument.ExternalOrderId);
DELETE FROM ExternalOrder WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = ExternalOrder.LandmarkObjectId);
DELETE FROM LandmarkObject WHERE EXISTS(SELECT 1 FROM #tempLandmarkObjektIds i WHERE i.Id = LandmarkObject.Id);";
        }

        /// <summary>
        /// Builds a batch that deletes whole missions and reports those it could not finish.
        /// tempMissionIdsQuery is inserted verbatim and must create #tempMissionIds with an Id
        /// column, since each later statement reads that table. If #tempMissionIds is empty, the
        /// batch returns before #FailedMissionIds exists and no result set comes back. Otherwise
        /// the final SELECT lists each mission left in place together with its Step text, and no
        /// rows means all were deleted. A mission is removed only if all its checks passed:
        /// leftover Message rows keep that Mission row and record Step '+Message'.
        /// </summary>
        public string GetDeleteMissionDataSql(string tempMissionIdsQuery)
        {
	        // Phase one works on the whole set. Temp tables snapshot single-mission resources
	        // (with their mission), messages, victims, maps and organogram areas. UPDATEs then
	        // clear references into the data about to go, such as senders and receivers pointing
	        // at mission resources or areas, and parent links between messages, message numbers
	        // and missions. Phase two is a cursor that, per mission, deletes child tables before
	        // their parents and re-checks each with IF EXISTS, appending '+TableName' to
	        // @FailedStep on leftovers. EventDispatches and MobileDeviceResource orphans are
	        // purged table-wide on each pass, the Map check sets @Failed without a name, and a 50
	        // ms WAITFOR separates missions.
	        return @"SET NOCOUNT ON;

-----------------------
-- PRELOAD COMMANDS
-----------------------
-- SELECT Id INTO #tempMissionIds FROM Mission WHERE ...
" + tempMissionIdsQuery + @"
    
IF NOT EXISTS (SELECT 1 FROM #tempMissionIds)
BEGIN
    RETURN;
END;

-- Create table to store failed mission IDs
CREATE TABLE #FailedMissionIds (Id uniqueidentifier PRIMARY KEY, Step nvarchar(100));
    
SELECT resource.Id, missionResource.MissionId		INTO #tempResources			FROM Resource resource INNER JOIN MissionResource missionResource ON missionResource.ResourceId = resource.Id WHERE EXISTS (SELECT 1 FROM #tempMissionIds as i where i.Id = missionResource.MissionId) AND resource.IsSingleMissionResource = 1;
SELECT message.Id			INTO #tempMessages			FROM Message message WHERE EXISTS (SELECT 1 FROM #tempMissionIds as i where i.Id = message.MissionId);
SELECT victim.Id			INTO #tempVictims			FROM Victim victim WHERE EXISTS (SELECT 1 FROM #tempMissionIds as i where i.Id = victim.MissionId);
SELECT map.Id				INTO #tempMaps				FROM Map map WHERE EXISTS (SELECT 1 FROM #tempMissionIds as i where i.Id = map.MissionId);
SELECT organogramArea.Id	INTO #tempOrganogramAreas	FROM OrganogramArea organogramArea WHERE EXISTS (SELECT 1 FROM #tempMissionIds as i where i.Id = organogramArea.MissionId);

-----------------------
-- UPDATE COMMANDS
-----------------------
-- MESSAGES
UPDATE MessageReceiver
SET MissionResourceId = NULL
WHERE MissionResourceId IS NOT NULL
AND EXISTS (SELECT 1 FROM MissionResource mr JOIN #tempMissionIds i ON mr.MissionId = i.Id WHERE mr.Id = MessageReceiver.MissionResourceId);

UPDATE MessageReceiver
SET OrganogramAreaId = NULL
WHERE OrganogramAreaId IS NOT NULL
AND EXISTS (SELECT 1 FROM #tempOrganogramAreas temp WHERE temp.Id = MessageReceiver.OrganogramAreaId);

UPDATE MessageSender
SET MissionResourceId = NULL
WHERE MissionResourceId IS NOT NULL
AND EXISTS (SELECT 1 FROM MissionResource mr JOIN #tempMissionIds i ON mr.MissionId = i.Id WHERE mr.Id = MessageSender.MissionResourceId);

UPDATE MessageSender
SET OrganogramAreaId = NULL
WHERE OrganogramAreaId IS NOT NULL
AND EXISTS (SELECT 1 FROM #tempOrganogramAreas temp WHERE temp.Id = MessageSender.OrganogramAreaId);

UPDATE MessageNumber
SET ParentId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMessages i WHERE i.Id = MessageNumber.MessageId)
OR EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = MessageNumber.MissionId);

UPDATE MessageNumber
SET ParentId = NULL
WHERE EXISTS (SELECT 1 FROM MessageNumber mn WHERE mn.Id = MessageNumber.ParentId
AND EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = mn.MissionId));

UPDATE Message
SET ParentMessageId = NULL
WHERE ParentMessageId IN (SELECT Id FROM Message WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = MissionId));

UPDATE Message
SET Category = 0, Priority = 6, CrmTaskId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = MissionId);

UPDATE SimulationMessage
SET MessageId = NULL, SenderId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = SimulationMessage.MissionId);

UPDATE CrmTask
SET CrmTimelineEventId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = CrmTask.MissionId);

UPDATE ResourceDevice
SET ResourceId = NULL
WHERE EXISTS (SELECT 1 FROM #tempResources t WHERE t.Id = ResourceDevice.ResourceId);

UPDATE ResourceDevice
SET SingleMissionResourceId = NULL
WHERE EXISTS (SELECT 1 FROM #tempResources t WHERE t.Id = ResourceDevice.SingleMissionResourceId);

UPDATE Mission
SET ParentMissionId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = Mission.ParentMissionId);

UPDATE Victim
SET TransportResourceId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = Victim.MissionId);

UPDATE Victim
SET DoctorResourceId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = Victim.MissionId);

UPDATE MissionResource
SET OrganogramAreaId = NULL
WHERE EXISTS (SELECT 1 FROM #tempMissionIds i WHERE i.Id = MissionResource.MissionId);
/*
-- these do not work, mapId is FK, cannot be set to NULL
UPDATE MissionResourceStaticMapPositionHistory SET MapId = NULL WHERE  EXISTS (SELECT 1 FROM #tempMaps temp WHERE temp.Id = MissionResourceStaticMapPositionHistory.MapId);
UPDATE MissionResourceStaticMapPosition SET MapId = NULL WHERE EXISTS (SELECT 1 FROM #tempMaps temp WHERE temp.Id = MissionResourceStaticMapPosition.MapId);
*/
----------------------- 
-- DELETE COMMANDS
-----------------------
-----------------------
-- DELETE COMMANDS
-----------------------
DECLARE @MissionId uniqueidentifier;
DECLARE @Failed BIT;
DECLARE @FailedStep nvarchar(100);
DECLARE mission_cursor CURSOR LOCAL FAST_FORWARD FOR
SELECT Id FROM #tempMissionIds;

OPEN mission_cursor;
FETCH NEXT FROM mission_cursor INTO @MissionId;

WHILE @@FETCH_STATUS = 0
BEGIN
    SET @Failed = 0;
    SET @FailedStep = '';

-- SYNC
    DELETE FROM SentDocumentArchiveSynchronizationEvent WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SentDocumentArchiveSynchronizationEvent WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SentDocumentArchiveSynchronizationEvent' END;

    DELETE FROM SynchronizationMasterClientMissions WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SynchronizationMasterClientMissions WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SynchronizationMasterClientMissions' END;

    DELETE FROM SynchronizationMasterEvents WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SynchronizationMasterEvents WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SynchronizationMasterEvents' END;

    DELETE FROM EventDispatches   
              WHERE NOT EXISTS (
                           SELECT 1
                           FROM SynchronizationMasterEvents  
                           WHERE SynchronizationMasterEvents.Id = EventDispatches.EventId
                           );
                                                                                       
    DELETE FROM SynchronizationClientEvents WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SynchronizationClientEvents WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SynchronizationClientEvents' END;


-- MISSION EQUIPMENT
    DELETE FROM MissionEquipmentResource
    WHERE EXISTS (SELECT 1 FROM MissionEquipment WHERE MissionId = @MissionId AND MissionEquipment.Id = MissionEquipmentResource.MissionEquipmentId);
    IF EXISTS (SELECT 1 FROM MissionEquipmentResource WHERE EXISTS (SELECT 1 FROM MissionEquipment WHERE MissionId = @MissionId AND MissionEquipment.Id = MissionEquipmentResource.MissionEquipmentId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionEquipmentResource' END;

    DELETE FROM MissionEquipment WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionEquipment WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionEquipment' END;

-- MISSION RESOURCES
DELETE FROM MissionResourceAlarmDateHistory WHERE MissionId = @MissionId;
IF EXISTS (SELECT 1 FROM MissionResourceAlarmDateHistory WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceAlarmDateHistory' END;
                                                                                
    DELETE FROM MissionResourceMarkerHistory
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceMarkerHistory.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceMarkerHistory WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceMarkerHistory.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceMarkerHistory' END;

    DELETE FROM MissionResourceStatusHistory
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStatusHistory.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceStatusHistory WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStatusHistory.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceStatusHistory' END;

	DELETE FROM MissionResourceStatusHistory 
	WHERE EXISTS (SELECT 1 FROM OrganogramArea oa WHERE oa.MissionId =  @MissionId AND oa.Id =  MissionResourceStatusHistory.OrganogramAreaId);
	IF EXISTS (SELECT 1 FROM MissionResourceStatusHistory WHERE EXISTS (SELECT 1 FROM OrganogramArea oa WHERE oa.MissionId =  @MissionId AND oa.Id =  MissionResourceStatusHistory.OrganogramAreaId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceStatusHistoryOA' END;

    DELETE FROM MissionResourceHistoryV2
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceHistoryV2.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceHistoryV2 WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceHistoryV2.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceHistoryV2' END;


    DELETE FROM MissionResourceStaticMapPositionHistory
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStaticMapPositionHistory.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceStaticMapPositionHistory WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStaticMapPositionHistory.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceStaticMapPositionHistory' END;

    DELETE FROM MissionResourceStaticMapPosition
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStaticMapPosition.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceStaticMapPosition WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceStaticMapPosition.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceStaticMapPosition' END;

    DELETE FROM MissionResourcePersonnel
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourcePersonnel.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourcePersonnel WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourcePersonnel.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourcePersonnel' END;

    DELETE FROM MissionResourceTargetPositionHistory
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceTargetPositionHistory.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceTargetPositionHistory WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceTargetPositionHistory.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceTargetPositionHistory' END;

    DELETE FROM MissionResourceSSRResult
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceSSRResult.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceSSRResult WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceSSRResult.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceSSRResult' END;

    DELETE FROM MissionResourceSSRData
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceSSRData.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceSSRData WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceSSRData.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceSSRData' END;

    DELETE FROM MissionResourceExternalDataHistory
    WHERE EXISTS (SELECT 1 FROM MissionResourceExternalData mred JOIN MissionResource mr ON mr.Id = mred.MissionResourceId WHERE mr.MissionId = @MissionId AND mred.Id = MissionResourceExternalDataHistory.MissionResourceExternalDataId);
    IF EXISTS (SELECT 1 FROM MissionResourceExternalDataHistory WHERE EXISTS (SELECT 1 FROM MissionResourceExternalData mred JOIN MissionResource mr ON mr.Id = mred.MissionResourceId WHERE mr.MissionId = @MissionId AND mred.Id = MissionResourceExternalDataHistory.MissionResourceExternalDataId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceExternalDataHistory' END;

    DELETE FROM MissionResourceExternalData
    WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceExternalData.MissionResourceId);
    IF EXISTS (SELECT 1 FROM MissionResourceExternalData WHERE EXISTS (SELECT 1 FROM MissionResource mr WHERE mr.MissionId = @MissionId AND mr.Id = MissionResourceExternalData.MissionResourceId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResourceExternalData' END;

    DELETE FROM MissionResource
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionResource WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionResource' END;


-- RESOURCES
    DELETE FROM ResourceSpecialEquipment
    WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM ResourceSpecialEquipment WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourceSpecialEquipment' END;

    DELETE FROM ResourcePositionHistory
    WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM ResourcePositionHistory WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourcePositionHistory' END;

    DELETE FROM ResourceHistory
    WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM ResourceHistory WHERE ResourceId IN (SELECT Id FROM #tempResources t WHERE t.MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourceHistory' END;

    DELETE FROM resourceFMSHistory
    WHERE ResourceId IN (SELECT Id FROM #tempResources t WHERE t.MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM resourceFMSHistory WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+resourceFMSHistory' END;

    DELETE FROM ResourceDeviceHistory
    WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)
    OR SingleMissionResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM ResourceDeviceHistory WHERE ResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId) OR SingleMissionResourceId IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourceDeviceHistory' END;

    DELETE FROM ResourceStreamUrl
    WHERE EXISTS (SELECT 1 FROM ResourceStream rs JOIN #tempResources t ON rs.ResourceId = t.Id AND t.MissionId = @MissionId WHERE rs.Id = ResourceStreamUrl.ResourceStreamId);
    IF EXISTS (SELECT 1 FROM ResourceStreamUrl WHERE EXISTS (SELECT 1 FROM ResourceStream rs JOIN #tempResources t ON rs.ResourceId = t.Id AND t.MissionId = @MissionId WHERE rs.Id = ResourceStreamUrl.ResourceStreamId  )) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourceStreamUrl' END;

    DELETE FROM ResourceStream
    WHERE ResourceId IN (SELECT Id FROM #tempResources t WHERE t.MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM ResourceStream WHERE ResourceId IN (SELECT Id FROM #tempResources t WHERE t.MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ResourceStream' END;

    DELETE FROM Resource
    WHERE IsSingleMissionResource = 1 AND Id IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM Resource WHERE IsSingleMissionResource = 1 AND Id IN (SELECT Id FROM #tempResources WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+Resource' END;

    DELETE FROM MobileDeviceResource
    WHERE NOT EXISTS (SELECT 1 FROM Resource r WHERE r.Id = MobileDeviceResource.ResourceId);

-- SHARE
    DELETE FROM MissionShareConfiguration
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionShareConfiguration WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionShareConfiguration' END;

-- CRM
    DELETE FROM CrmTimelineEvent
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM CrmTimelineEvent WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmTimelineEvent' END;

    DELETE FROM CrmTask
    WHERE MissionId = @MissionId
    OR EXISTS (SELECT 1 FROM Message m WHERE m.MissionId = @MissionId AND m.CrmTaskId = CrmTask.Id);
    IF EXISTS (SELECT 1 FROM CrmTask WHERE MissionId = @MissionId OR EXISTS (SELECT 1 FROM Message m WHERE m.MissionId = @MissionId AND m.CrmTaskId = CrmTask.Id)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmTask' END;

    DELETE FROM CrmShiftScheduleRole
    WHERE EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = CrmShiftScheduleRole.CrmShiftScheduleId AND css.MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM CrmShiftScheduleRole WHERE EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = CrmShiftScheduleRole.CrmShiftScheduleId AND css.MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmShiftScheduleRole' END;

    DELETE FROM CrmShiftScheduleEntry
    WHERE EXISTS (SELECT 1 FROM CrmShiftDefinition csd WHERE csd.Id = CrmShiftScheduleEntry.CrmShiftDefinitionId AND EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = csd.CrmShiftScheduleId AND css.MissionId = @MissionId));
    IF EXISTS (SELECT 1 FROM CrmShiftScheduleEntry WHERE EXISTS (SELECT 1 FROM CrmShiftDefinition csd WHERE csd.Id = CrmShiftScheduleEntry.CrmShiftDefinitionId AND EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = csd.CrmShiftScheduleId AND css.MissionId = @MissionId))) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmShiftScheduleEntry' END;

    DELETE FROM CrmShiftDefinition
    WHERE EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = CrmShiftDefinition.CrmShiftScheduleId AND css.MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM CrmShiftDefinition WHERE EXISTS (SELECT 1 FROM CrmShiftSchedule css WHERE css.Id = CrmShiftDefinition.CrmShiftScheduleId AND css.MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmShiftDefinition' END;

    DELETE FROM CrmShiftSchedule
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM CrmShiftSchedule WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+CrmShiftSchedule' END;

-- MESSAGES
    DELETE FROM MessageAttachment
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageAttachment WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageAttachment' END;

    DELETE FROM MessageHistory
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageHistory WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageHistory' END;

    DELETE FROM MessageNumber
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageNumber WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageNumber' END;

    DELETE FROM MessageMarkerHistory
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageMarkerHistory WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageMarkerHistory' END;

    DELETE FROM MessageFavouriteForRole
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageFavouriteForRole WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageFavouriteForRole' END;

    DELETE FROM MessageRelation
    WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)
    OR OtherMessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MessageRelation WHERE MessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId) OR OtherMessageId IN (SELECT Id FROM Message WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MessageRelation' END;

    DELETE FROM PlannedMessageAttachment
    WHERE PlannedMessageId IN (SELECT Id FROM PlannedMessage WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM PlannedMessageAttachment WHERE PlannedMessageId IN (SELECT Id FROM PlannedMessage WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+PlannedMessageAttachment' END;

    DELETE FROM PlannedMessageReceiver
    WHERE PlannedMessageId IN (SELECT Id FROM PlannedMessage WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM PlannedMessageReceiver WHERE PlannedMessageId IN (SELECT Id FROM PlannedMessage WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+PlannedMessageReceiver' END;

    DELETE FROM PlannedMessage
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM PlannedMessage WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+PlannedMessage' END;

    DELETE FROM Message
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM Message WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+Message' END;

-- SIMULATION
    DELETE FROM TrainingSimulatorTimer
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM TrainingSimulatorTimer WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+TrainingSimulatorTimer' END;

    DELETE FROM SimulationInformation
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SimulationInformation WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationInformation' END;

    DELETE FROM SimulationWeather
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SimulationWeather WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationWeather' END;

    DELETE FROM SimulationMessageAttachment
    WHERE EXISTS (SELECT 1 FROM SimulationMessage sm WHERE sm.MissionId = @MissionId AND sm.Id = SimulationMessageAttachment.SimulationMessageId);
    IF EXISTS (SELECT 1 FROM SimulationMessageAttachment WHERE EXISTS (SELECT 1 FROM SimulationMessage sm WHERE sm.MissionId = @MissionId AND sm.Id = SimulationMessageAttachment.SimulationMessageId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationMessageAttachment' END;

    DELETE FROM SimulationMessage
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SimulationMessage WHERE MissionId = @MissionId)BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationMessage' END;


    DELETE FROM SimulationEvent
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SimulationEvent WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationEvent' END;

    DELETE FROM SimulationTimer
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM SimulationTimer WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationTimer' END;

    DELETE FROM SimulationMessageSender
    WHERE MissionId = @MissionId
    OR OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM SimulationMessageSender WHERE MissionId = @MissionId OR OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+SimulationMessageSender' END;

-- VICTIMS
    DELETE FROM VictimHistory
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM VictimHistory WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+VictimHistory' END;

    DELETE FROM VictimTriageHistory
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM VictimTriageHistory WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+VictimTriageHistory' END;

    DELETE FROM VictimMarkerHistory
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM VictimMarkerHistory WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+VictimMarkerHistory' END;

    DELETE FROM VictimInjuryPoint
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM VictimInjuryPoint WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+VictimInjuryPoint' END;

    DELETE FROM VictimFavouriteForRole
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM VictimFavouriteForRole WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+VictimFavouriteForRole' END;

    DELETE FROM EntityExtendedProperty
    WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM EntityExtendedProperty WHERE VictimId IN (SELECT Id FROM Victim WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+EntityExtendedProperty' END;

    DELETE FROM Victim
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM Victim WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+Victim' END;

-- DAMAGE
    DELETE FROM DamageMarkerHistory
    WHERE EXISTS (SELECT 1 FROM Damage d JOIN OrganogramArea oa ON d.AreaId = oa.Id WHERE oa.MissionId = @MissionId AND d.Id = DamageMarkerHistory.DamageId);
    IF EXISTS (SELECT 1 FROM DamageMarkerHistory WHERE EXISTS (SELECT 1 FROM Damage d JOIN OrganogramArea oa ON d.AreaId = oa.Id WHERE oa.MissionId = @MissionId AND d.Id = DamageMarkerHistory.DamageId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+DamageMarkerHistory' END;

    DELETE FROM Damage
    WHERE AreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM Damage WHERE AreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+Damage' END;

-- ENFORCEMENT
    DELETE FROM EnforcementContact
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM EnforcementContact WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+EnforcementContact' END;

    DELETE FROM EnforcementTask
    WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM EnforcementTask WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+EnforcementTask' END;

    DELETE FROM MissionEnforcementInformation
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionEnforcementInformation WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionEnforcementInformation' END;
                                                                                         
-- ORGANOGRAM
    DELETE FROM OrganogramAreaMarkerHistory
    WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM OrganogramAreaMarkerHistory WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramAreaMarkerHistory' END;

    DELETE FROM OrganogramAreaHistory
    WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM OrganogramAreaHistory WHERE OrganogramAreaId IN (SELECT Id FROM OrganogramArea WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramAreaHistory' END;

    DELETE FROM OrganogramArea
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM OrganogramArea WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramArea' END;
                                                                                          
    DECLARE @DeletedOrganogramAreaIds TABLE (Id UNIQUEIDENTIFIER);
    
    INSERT INTO @DeletedOrganogramAreaIds (Id)
    SELECT Id FROM OrganogramArea WHERE MissionAsOrganogramAreaId = @MissionId;
    
    DELETE FROM OrganogramAreaMarkerHistory
    WHERE OrganogramAreaId IN (SELECT Id FROM @DeletedOrganogramAreaIds);
    IF EXISTS (SELECT 1 FROM OrganogramAreaMarkerHistory WHERE OrganogramAreaId IN (SELECT Id FROM @DeletedOrganogramAreaIds)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramAreaMarkerHistory' END;
                                                                                                                                                                          
    DELETE FROM OrganogramAreaHistory
    WHERE OrganogramAreaId IN (SELECT Id FROM @DeletedOrganogramAreaIds);
    IF EXISTS (SELECT 1 FROM OrganogramAreaHistory WHERE OrganogramAreaId IN (SELECT Id FROM @DeletedOrganogramAreaIds)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramAreaHistory' END;
                                                                                                                                                                    
    DELETE FROM OrganogramArea
    WHERE Id IN (SELECT Id FROM @DeletedOrganogramAreaIds);
    IF EXISTS (SELECT 1 FROM OrganogramArea WHERE Id IN (SELECT Id FROM @DeletedOrganogramAreaIds)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramArea' END;
    
-- MAP
    DELETE FROM MapLinkedMap
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapLinkedMap WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapLinkedMap' END;

    DELETE FROM MapEvent
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapEvent WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapEvent' END;

    DELETE FROM MapLayer
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapLayer WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapLayer' END;

    DELETE FROM MapElement
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapElement WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapElement' END;

    DELETE FROM MapSetting
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapSetting WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapSetting' END;

    DELETE FROM MapUserSetting
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapUserSetting WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapUserSetting' END;

    DELETE FROM MapHistoricalVersion
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MapHistoricalVersion WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapHistoricalVersion' END;

    DELETE FROM MapMarkerHistory
    WHERE MapMarkerId IN (SELECT Id FROM MapMarker WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapMarkerHistory WHERE MapMarkerId IN (SELECT Id FROM MapMarker WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapMarkerHistory' END;

    DELETE FROM MapMarker
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MapMarker WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapMarker' END;

    DELETE FROM MapEventBuffer
    WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId);
    IF EXISTS (SELECT 1 FROM MapEventBuffer WHERE MapId IN (SELECT Id FROM Map WHERE MissionId = @MissionId)) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapEventBuffer' END;

    DELETE FROM Map
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM Map WHERE MissionId = @MissionId) SET @Failed = 1;

    DELETE FROM MapStreamLayerFeatures
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MapStreamLayerFeatures WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MapStreamLayerFeatures' END;

-- MISSION
    DELETE FROM ElsMissionTakeOverHistory
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM ElsMissionTakeOverHistory WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+ElsMissionTakeOverHistory' END;

    DELETE FROM MissionDepartmentData
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionDepartmentData WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionDepartmentData' END;

    DELETE FROM MissionHistory
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionHistory WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionHistory' END;

    DELETE FROM MissionCheckListState
    WHERE MissionId = @MissionId;
    IF EXISTS (SELECT 1 FROM MissionCheckListState WHERE MissionId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+MissionCheckListState' END;

    DELETE FROM OrganogramTemplateMission
    WHERE MissionTemplateId = @MissionId;
    IF EXISTS (SELECT 1 FROM OrganogramTemplateMission WHERE MissionTemplateId = @MissionId) BEGIN SET @Failed = 1 SET @FailedStep = @FailedStep + '+OrganogramTemplateMission' END;

    -- Only delete the mission if no data remains
    IF @Failed = 0
    BEGIN
        DELETE FROM Mission WHERE Id = @MissionId;
    END
    ELSE
    BEGIN
        INSERT INTO #FailedMissionIds (Id, Step) VALUES (@MissionId, @FailedStep);
    END

	  SET @Failed = 0;
    SET @FailedStep = '';

    WAITFOR DELAY '00:00:00.050';
    FETCH NEXT FROM mission_cursor INTO @MissionId;
END

CLOSE mission_cursor;
DEALLOCATE mission_cursor;

SELECT * FROM #FailedMissionIds;";
        }

        /// <summary>
        /// Returns the failure report of the mission batch again. It names #FailedMissionIds
        /// directly, so it works only on the connection that ran that batch and only while the
        /// table still exists there; elsewhere SQL Server raises an invalid object name error. The
        /// mission batch already ends with the same SELECT, so this lets the rows be read again
        /// later in that session.
        /// </summary>
        public string GetSelectFailedMissionIdsSql()
        {
	        // Returns the columns Id and Step in that order. Step holds the '+TableName' fragments
	        // joined with no separator other than their plus signs, as in
	        // '+MessageAttachment+Message'.
	        return "SELECT * FROM #FailedMissionIds;";
        }

        /// <summary>
        /// Builds one DELETE by Id for any table. tableName and idsClause are pasted verbatim.
        /// tableName must be a valid table reference, bracketed if needed, and idsClause a
        /// non-empty comma-separated list of literals of the Id column's type, such as two quoted
        /// GUIDs. An empty idsClause yields IN (), which does not parse. Only the named table is
        /// touched, so rows in other tables that reference the deleted ids must be handled by the
        /// caller first.
        /// </summary>
        public string GetDeleteSimulationEntitiesSql(string tableName, string idsClause)
		{
			// No trailing semicolon is emitted, so a caller combining several of these into one
			// batch must add separators itself.
			return $"DELETE FROM {tableName} where Id in ({idsClause})";
		}

        /// <summary>
        /// Creates #tempArchiveMissionIds holding the missions whose isElsTakenover is 0 and whose
        /// effective end date lies before archiveDateParameter. That argument is pasted after the
        /// &lt; sign as-is, so it must be SQL text, such as a parameter name the caller binds or a
        /// complete quoted literal. Because the result lands in a temp table, the ids can be read
        /// by later statements on the same connection, and running it twice in one scope fails
        /// because the table already exists.
        /// </summary>
        public string GetSelectMissionIdsForArchivingSql(string archiveDateParameter)
        {
            // The CASE picks DeleteDate if set, otherwise LockDate, otherwise EndDate. A mission
            // with no DeleteDate but a LockDate is judged by LockDate even when EndDate is
            // earlier. When all three are NULL, the CASE yields NULL, the comparison is unknown
            // and the mission is not selected. The \r\n sequences only break the statement into
            // lines and do not change its meaning.
            return $"SELECT Id into #tempArchiveMissionIds FROM Mission\r\nWHERE \r\n    isElsTakenover = 0 AND\r\n       CASE WHEN DeleteDate IS NOT NULL THEN DeleteDate\r\n          WHEN LockDate IS NOT NULL THEN LockDate\r\n          ELSE EndDate\r\n     END < {archiveDateParameter}";
		}

        /// <summary>
        /// Removes video stream URL rows in one of two modes and returns a FormattableString, so
        /// prefix stays a separate format argument instead of being concatenated into the text. How
        /// that argument reaches SQL Server depends on the API the caller hands the
        /// FormattableString to. prefix is compared with LIKE, so it is a pattern: any wildcard
        /// such as % must be part of the value passed in.
        /// </summary>
        public FormattableString GetClearVideoStreamUrlsSql(string prefix, bool includeOrphans)
		{
			// includeOrphans selects the orphan-only mode, which never uses prefix. Otherwise the
			// batch targets streams owned by resources that have a DeleteDate.
			if (includeOrphans)
			{
				// The left join keeps each VideoStreamUrl and leaves the rsu columns NULL when no
				// ResourceStreamUrl points at it. The ResourceStreamId IS NULL test thus selects
				// URLs with no link row, plus any linked only through rows whose ResourceStreamId
				// is NULL. Those URLs are then deleted by the ids saved in #temp_rsu, regardless
				// of their Name.
				return $@"select vsu.Id, rsu.ResourceStreamId, rsu.VideoStreamUrlId 
		into #temp_rsu 
		from VideoStreamUrl vsu 
		left join  ResourceStreamUrl rsu
		    on rsu.VideoStreamUrlId = vsu.Id where rsu.ResourceStreamId is Null;

delete from VideoStreamUrl where id in (select id from #temp_rsu);";
			}
			else
			{
				// First collects into #temp_rsu the ResourceStreamUrl links of streams owned by
				// resources with a DeleteDate. The link rows, their streams and their URLs can
				// then each be deleted from the saved ids, even after the rows that connected them
				// are gone; links go before streams and URLs. Only URLs whose Name matches prefix
				// are removed. The last statement also removes matching URLs that no link row
				// references, including ones left unreferenced before this run.
				return $@"select id, ResourceStreamId, VideoStreamUrlId into #temp_rsu from ResourceStreamUrl rsu where rsu.ResourceStreamId in (SELECT id from ResourceStream rs WHERE rs.ResourceId in  (SELECT id FROM Resource r where r.DeleteDate is not null));
delete from ResourceStreamUrl where Id in (select id from #temp_rsu);
delete from ResourceStream where id in (select ResourceStreamId from #temp_rsu);
delete from VideoStreamUrl where id in (select VideoStreamUrlId from #temp_rsu) and Name like {prefix};
delete from VideoStreamUrl where id not in (select VideoStreamUrlId from ResourceStreamUrl) and Name like {prefix};";
			}
		}

        /// <summary>
        /// Returns a composite format string, not finished SQL: {0} stands for the SiteId value and
        /// {1} for the TOP row count, in that order, and the caller fills both. tableName is
        /// wrapped in square brackets but otherwise inserted as given. One execution deletes at
        /// most {1} rows, so removing more rows than that takes repeated executions.
        /// </summary>
        public string GetActiveDirectoryUserCacheDeleteSql(string tableName)
        {
	        // The string is built by concatenation, not interpolation, so {0} and {1} reach the
	        // caller intact. DELETE TOP(n) with no ORDER BY removes n arbitrary matching rows, not
	        // the first n in any particular order.
	        return "DELETE TOP({1}) FROM [" + tableName + "] WHERE SiteId = {0}";
        }

		/// <summary>
		/// Deletes refresh tokens whose ExpirationDate is before date, with date written into the
		/// SQL as a quoted literal rather than a parameter. The DateTime is formatted as given,
		/// with no conversion between local time and UTC, so the caller must pass a value on the
		/// same time basis as the stored expiration dates.
		/// </summary>
		public string GetDeleteExpiredUserRefreshTokensSql(DateTime date)
		{
			// The format keeps whole seconds only. A cutoff of 10:00:00.900 is written as
			// 10:00:00, so a token expiring at 10:00:00.500 is kept until a later run. HH gives
			// 24-hour time, and in .NET custom formats the ':' is replaced by the current
			// culture's time separator.
			return $@" Delete FROM UserRefreshToken Where ExpirationDate < '{date:yyyy-MM-dd HH:mm:ss}'";
		}
	}
}
