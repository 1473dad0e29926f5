/*
 * Builds German-language logistic messages for material requests and pushes live count statistics
 * to clients. SendMaterialMessage picks one of two message cases from the request's status and
 * action, fills resource templates, and passes each message to EmitMessage, which hands it to the
 * message creation subservice. The statistics methods build no-tracking queries over material
 * requests or ordered materials and count them by state. They wrap the counts in an Update change
 * notification and send it through the logistics client notifier, per department of a hierarchy or
 * per landmark. GetAllRolesWithLogisticRights finds message receivers by site, rights bit and
 * department ancestry.
 */
using Common.Enums.EntityEnums;
using Common.Resources;
using Resource = Common.Resources.Resource;
using static Common.Roles.RoleRights;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Messages.Internal;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Services.LogisticModule
{
    /// <summary>
    /// Service, welcher alle internen Notifications für das Material-Modul durchführt.
    /// </summary>
    public partial class MaterialNotificationService : IMaterialNotificationService
    {
        /// <summary>
        /// A message is sent in only two cases: a request added in Open state, or a request whose
        /// status is InProgress while prevState is anything else, including null. Every other
        /// status and action combination returns without emitting anything.
        /// </summary>
        private async Task SendMaterialMessage(MaterialRequest entity, string text, MaterialRequestState? prevState, ActionTypeEnum actionType)
        {
            var resourceManager = Resource.ResourceManager;
            // The fixed "de" culture makes the resource lookups return the German texts whatever
            // the current thread culture is.
            var culture = new System.Globalization.CultureInfo("de");

            // Nachricht hinsichtlich "Neuer Materialanforderungen" erstellen
            if (entity.Status == MaterialRequestState.Open && actionType == ActionTypeEnum.Add)
            {
                var receiverRoles = new List<(Role Role, List<RoleDepartmentStation> Dss)>();

                // If the resource key is missing, GetString returns null and the concatenation
                // leaves only the newline as the header.
                text = resourceManager.GetString(nameof(Resource.Logistic_Message_NewRequest), culture) + Environment.NewLine;

                var template = resourceManager.GetString(nameof(Resource.Logistic_Message_RequestBody), culture);

                // Placeholders {0} to {5} map in order to address, zip code, city, requester,
                // contact and comment. A missing template formats to an empty string, and a
                // template that uses an index above 5 makes string.Format throw a FormatException.
                text += string.Format(
                    template ?? "",
                    entity.DeliveryAddress,
                    entity.DeliveryZipCode,
                    entity.DeliveryCity,
                    entity.RequestedBy,
                    entity.RequesterContact,
                    entity.Comment);

                // Each requested material adds one line of the form "Name:    quantity unit". If
                // PredefinedMaterial is null, both name and unit come out empty, for example ":
                // 5 ".
                foreach (var material in entity.RequestedMaterials)
                    text += $"{Environment.NewLine}{material.PredefinedMaterial?.Name}: " +
                        $"   {material.RequestedQuantity} {material.PredefinedMaterial?.UnitOfMeasure}";

                // Marken an alle relevanten Funktionen ermitteln, die die Berechtigung "DispositionMaterialrequests" besitzen
                // Hierarchiestufe entspricht der einer Einheit bzw. Station (Landeinheit nicht mit inkludiert)
                receiverRoles = await this.GetAllRolesWithLogisticRights(
                    entity.DepartmentStationId ?? Guid.Empty,
                    requiredRight: ELogisticsRights.Dispatch,
                    entity.MissionId,
                    entity.SiteId);

                // Sender bestimmen
                var sender = new MessageSenderDto()
                {
                    RoleId = entity.RequesterRoleId,
                    DepartmentId = entity.DepartmentStationId,
                    Text = entity.RequesterRole.Name,
                    MissionId = entity.MissionId
                };

                // Nachricht an die betroffenen Empfänger senden
                foreach (var receivers in receiverRoles)
                {
                    // Each role gets one message per department link that survived the hierarchy
                    // filter, so a role linked to two matching departments receives the same text
                    // twice, addressed to each department.
                    foreach (var dept in receivers.Dss)
                    {
                        // The receiver binds the role to the concrete department of the link, not
                        // to the request's department.
                        var receiver = new RoleMessageReceiverDto(receivers.Role.Id, dept.DepartmentStationId, receivers.Role.Name, isCC: false)
                        {
                            MissionId = entity.MissionId
                        };

                        // Messages are emitted one after another and without a group key; a
                        // failure here stops the remaining receivers in the loop.
                        await this.EmitMessage(entity.MissionId, text, receiver, sender);
                    }
                }
            }
            // Nachricht hinsichtlich "Materialanforderungen ist genehmigt" erstellen
            else if (entity.Status == MaterialRequestState.InProgress && prevState != MaterialRequestState.InProgress)
            {
                // Empfänger bestimmen (als Group um alle Funktionsträger zu benachrichtigen)
                var receiver = entity.DepartmentStationId == null ?
                    new RoleMessageReceiverDto(entity.RequesterRoleId, entity.RequesterRole.Name, isCC: false) :
                    new RoleMessageReceiverDto(entity.RequesterRoleId, entity.DepartmentStationId.Value, entity.RequesterRole.Name, isCC: false)
                    {
                        MissionId = entity.MissionId
                    };

                // Sender bestimmen
                var sender = new MessageSenderDto()
                {
                    RoleId = entity.ApproverRoleId,
                    DepartmentId = entity.ApproverDepartmentStationId,
                    Text = entity.ApproverRole.Name,
                    MissionId = entity.MissionId
                };

                // Inhalt der Nachricht erstellen
                text = resourceManager.GetString(nameof(Resource.Logistic_Message_Approved), culture) + Environment.NewLine;

                // The approval message reuses the same body template as the new-request message,
                // with the same placeholder order.
                var template = resourceManager.GetString(nameof(Resource.Logistic_Message_RequestBody), culture);

                text += string.Format(
                    template ?? "",
                    entity.DeliveryAddress,
                    entity.DeliveryZipCode,
                    entity.DeliveryCity,
                    entity.RequestedBy,
                    entity.RequesterContact,
                    entity.Comment);

                // The lambda appends to the captured text variable. After each requested material
                // line, every ordered material adds an indented line with quantity, unit and the
                // landmark's name and address; a null landmark leaves those parts blank.
                entity.RequestedMaterials.ForEach(m =>
                {
                    text += $"{Environment.NewLine}{m.PredefinedMaterial?.Name}: " +
                        $"   {m.RequestedQuantity} {m.PredefinedMaterial?.UnitOfMeasure}";

                    foreach (var o in m.OrderedMaterials)
                        text += $"{Environment.NewLine}" +
                            $"   - {o.OrderedQuantity} {o.PredefinedMaterial?.UnitOfMeasure}, {o.LandmarkObject?.Name} {o.LandmarkObject?.StreetAndNumberOrPoi} {o.LandmarkObject?.PostCode} {o.LandmarkObject?.City}";
                });

                // Nachricht an den Antragsteller senden
                await this.EmitMessage(entity.MissionId, text, receiver, sender);
            }
        }

        /// <summary>
        /// Erstellt eine Nachricht im System und benachrichtigt alle relevanten Clients.
        /// </summary>
        /// <param name="missionId">Einsatz-ID, welchem die Nachricht zugehörig ist.</param>
        /// <param name="text">Der Inhalt der zu erstellenden Nachricht.</param>
        /// <param name="receiver">Empfänger der Nachricht oder Mitteilung.</param>
        /// <param name="sender">Sender der Nachricht.</param>
        /// <param name="groupKey">
        /// (Optional) Material Request Id zur Gruppierung der Nachricht bzw. Mitteilung im Frontend.
        /// </param>
        private async Task EmitMessage(Guid missionId, string text, MessageReceiverDto receiver, MessageSenderDto sender, Guid? groupKey = null)
        {
            // Every call creates a new Guid, so repeated calls with identical text create separate
            // messages. All logistic messages go out as outgoing, system-transported,
            // normal-priority messages already marked Sent.
            var msg = new MessageDto
            {
                Id = Guid.NewGuid(),
                Text = text,
                ViewStatus = MessageViewStatusEnum.None,
                Direction = MessageDirectionEnum.Outgoing,
                TransportWay = MessageTransportWayEnum.System,
                Priority = MessagePriorityEnum.Normal,
                Accuracy = MessageAccuracyEnum.Content,
                MissionId = missionId,
                Receiver = receiver,
                Sender = sender,
                IsStorybookMessagePrint = false,
                Status = MessageStatusEnum.Sent
            };

            // Without a group key, MessageGroupKey keeps whatever default the DTO gives it.
            if (groupKey.HasValue) { msg.MessageGroupKey = groupKey.Value; }

            // The Logistic category is the only difference from EmitRequirementsMessage besides
            // the group key.
            await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.Logistic, msg);
        }

        /// <summary>
        /// Erstellt eine spezielle Message der Kategorie <c>Material_Requirements_for_Mission</c> im System.
        /// </summary>
        /// <param name="missionId">Einsatz-ID, welchem die Nachricht zugehörig ist.</param>
        /// <param name="text">Der Inhalt der zu erstellenden Nachricht.</param>
        /// <param name="receiver">Empfänger der Nachricht oder Mitteilung.</param>
        /// <param name="sender">Sender der Nachricht.</param>
        private async Task EmitRequirementsMessage(Guid missionId, string text, MessageReceiverDto receiver, MessageSenderDto sender)
        {
            // Fills the same message fields as EmitMessage but offers no group key.
            var msg = new MessageDto
            {
                Id = Guid.NewGuid(),
                Text = text,
                ViewStatus = MessageViewStatusEnum.None,
                Direction = MessageDirectionEnum.Outgoing,
                TransportWay = MessageTransportWayEnum.System,
                Priority = MessagePriorityEnum.Normal,
                Accuracy = MessageAccuracyEnum.Content,
                MissionId = missionId,
                Receiver = receiver,
                Sender = sender,
                IsStorybookMessagePrint = false,
                Status = MessageStatusEnum.Sent
            };

            // Filed under LogisticRequirement instead of Logistic, so it is stored separately from
            // the request messages.
            await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.LogisticRequirement, msg);
        }

        /// <summary>
        /// Works in two modes. A null department covers only requests without a department, and a
        /// department id covers its whole ancestry chain. In both modes every count is recomputed
        /// from the database, so the result does not depend on which request triggered it.
        /// </summary>
        private async Task NotifyMaterialRequestStats(Guid missionId, Guid? departmentId)
        {
            if (departmentId == null)
            {
                // The query is deferred; the counts run only inside
                // NotifyMaterialRequestStatsPerDepartment.
                var query = this.materialRequestRepository.GetAll()
                    .Where(x => x.MissionId == missionId
                        && x.DepartmentStationId == null) // Großschadenslage
                    .AsNoTracking();

                // default for Guid? is null, so the notifier receives a null department for these
                // department-less requests.
                await this.NotifyMaterialRequestStatsPerDepartment(missionId, default, query);

                return;
            }

            // For each department returned, the counts cover that department's whole subtree. For
            // example, a request at station S under unit U is counted in U's statistics together
            // with U's other stations, and in S's statistics only within S's subtree.
            var departmentHierarchy = await this.departmentStationService.GetAllParentDepartments(departmentId.Value);

            foreach (var currentDepartment in departmentHierarchy)
            {
                var subDepartments = await this.departmentStationService.GetAllSubDepartmentIds(currentDepartment);

                // The HasValue check keeps department-less requests out of every hierarchy count.
                // Contains on the id list is translated into a database IN filter.
                var query = this.materialRequestRepository.GetAll()
                    .Where(x => x.MissionId == missionId
                        && x.DepartmentStationId.HasValue
                        && subDepartments.Contains(x.DepartmentStationId!.Value)) // alles relevante innerhalb unserer Hierarchie
                    .AsNoTracking();

                // Each department costs one subtree lookup plus five count queries, all awaited
                // one after another.
                await this.NotifyMaterialRequestStatsPerDepartment(missionId, currentDepartment, query);
            }
        }

        /// <summary>
        /// Runs five separate count queries against the same query. TotalCount includes every
        /// status, so it equals the sum of the four state counts only when no other status occurs.
        /// </summary>
        private async Task NotifyMaterialRequestStatsPerDepartment(Guid missionId, Guid? departmentId, IQueryable<MaterialRequest> query)
        {
            var stats = new GetMaterialRequestStatsContract
            {
                // Insgesamt
                TotalCount = await query.CountAsync(),
                // Keiner der Vorgänge in Bearbeitung befindet sich auf Erstellung-Stufe
                OpenCount = await query.CountAsync(x => x.Status == MaterialRequestState.Open),
                // Alle Vorgänge in Bearbeitung befinden sich auf Bearbeitung-Stufe
                InProgress = await query.CountAsync(x => x.Status == MaterialRequestState.InProgress),
                // Alle Vorgänge in Bearbeitung befinden sich auf Abgelehnt-Stufe
                Declined = await query.CountAsync(x => x.Status == MaterialRequestState.Declined),
                // Alle Vorgänge in Bearbeitung befinden sich auf Erledigt-Stufe
                Completed = await query.CountAsync(x => x.Status == MaterialRequestState.Completed)
            };

            // The data-type tag tells clients which payload the generic notification carries;
            // ActionType is always Update here.
            var contract = new LogisticsChangeNotification<GetMaterialRequestStatsContract>(LogisticsChangeNotificationDataType.MaterialRequestStats)
            {
                ActionType = ActionTypeEnum.Update,
                Data = stats
            };

            await this.logisticsClientNotifier.NotifyMaterialRequestStats(missionId, departmentId, contract);
        }

        /// <summary>
        /// Only ordered materials with a landmark id are used, and Distinct makes sure each
        /// landmark is recomputed once even if several orders point to it.
        /// </summary>
        private async Task NotifyAllMaterialOrderStatsForLandmark(MaterialRequest request)
        {
            var allLandmarks = request.OrderedMaterials
                .Where(x => x.LandmarkObjectId.HasValue)
                .Select(x => x.LandmarkObjectId!.Value)
                .Distinct()
                .ToList();

            foreach (var landmarkId in allLandmarks)
            {
                await this.NotifyMaterialOrderStatsForLandmark(landmarkId);
            }
        }

        private async Task NotifyMaterialOrderStatsForLandmark(Guid landmarkObjectId)
        {
            // Grouping by MaterialRequestId makes every count a number of requests at this
            // landmark, not a number of order rows. A request counts toward each state that any of
            // its rows has. Example: request A with a Reserved row and a Transport row, and
            // request B with one Completed row, give Total 2, Reserved 1, Transport 1, Completed
            // 1.
            var query = this.orderedMaterialsRepository.GetAll()
                .Where(x => x.LandmarkObjectId == landmarkObjectId)
                .GroupBy(x => x.MaterialRequestId)
                .AsNoTracking();

            var stats = new GetMaterialOrderStatsContract
            {
                TotalCount = await query.CountAsync(),
                Reserved = await query.CountAsync(x => x.Any(y => y.State == MaterialOrderState.Reserved)),
                Transport = await query.CountAsync(x => x.Any(y => y.State == MaterialOrderState.Transport)),
                Completed = await query.CountAsync(x => x.Any(y => y.State == MaterialOrderState.Completed)),
                OnReturn = await query.CountAsync(x => x.Any(y => y.State == MaterialOrderState.OnReturn)),
                Returned = await query.CountAsync(x => x.Any(y => y.State == MaterialOrderState.Returned))
            };

            // Tagged as MaterialOrderStats so clients route it apart from request statistics.
            var contract = new LogisticsChangeNotification<GetMaterialOrderStatsContract>(LogisticsChangeNotificationDataType.MaterialOrderStats)
            {
                ActionType = ActionTypeEnum.Update,
                Data = stats
            };

            await this.logisticsClientNotifier.NotifyMaterialOrderStatsForLandmark(landmarkObjectId, contract);
        }

        /// <summary>
        /// Department statistics go out before landmark statistics. Both read
        /// request.OrderedMaterials in memory, so that collection must already be loaded.
        /// </summary>
        private async Task SendOrderStatsNotification(MaterialRequest request)
        {
            await this.NotifyAllMaterialOrderStatsForDepartment(request);
            await this.NotifyAllMaterialOrderStatsForLandmark(request);
        }

        private async Task NotifyAllMaterialOrderStatsForDepartment(MaterialRequest request)
        {
            // Needs the LandmarkObject navigation loaded. Orders whose landmark is null or has no
            // department are dropped, and duplicate department ids collapse before the hierarchy
            // lookup.
            var allDeps = request.OrderedMaterials
                .Select(x => x.LandmarkObject)
                .Where(l => l != null && l.DepartmentStationId.HasValue)
                .Select(l => l.DepartmentStationId.Value)
                .Distinct()
                .ToList();

            // The hierarchy is resolved for all landmark departments in one call, and each
            // returned department triggers one notification.
            var allAffectedDepartments = await this.departmentStationService.GetAllParentDepartments(allDeps);

            foreach (var department in allAffectedDepartments)
            {
                await this.NotifyMaterialOrderStatsForDepartment(department);
            }
        }
    

        /// <summary>
        /// Roles of the site whose logistics rights share a bit with requiredRight and that are attached
        /// to the department or one of its parent departments, each with its matching department links.
        /// </summary>
        private async Task<List<(Role Role, List<RoleDepartmentStation> Dss)>> GetAllRolesWithLogisticRights(
            Guid departmentId, ELogisticsRights requiredRight, Guid missionId, Guid siteId)
        {
            // When the request has no department, SendMaterialMessage passes Guid.Empty, and the
            // receivers then depend on what the hierarchy service returns for that id.
            var validDepartmentIds = await departmentStationService.GetAllParentDepartments(departmentId);

            // The right check is a bitwise AND. With stored rights 6 and a required flag 4, 6 & 4
            // = 4 passes; with a required flag 1, 6 & 1 = 0 excludes the role. Include loads every
            // department link of a matching role, not only the ones inside the hierarchy.
            var rolesWithMatchingDepartments = await roleRepository.GetAll()
                .Include(r => r.RoleDepartmentStations)
                .Where(role => role.SiteId == siteId &&
                               (role.LogisticsRights & (int)requiredRight) != 0 &&
                               role.RoleDepartmentStations.Any(rds => validDepartmentIds.Contains(rds.DepartmentStationId)))
                .ToListAsync();

            // This second, in-memory filter trims each role's links to the valid departments. A
            // role linked to D1 inside the hierarchy and D9 outside it keeps only D1, so
            // SendMaterialMessage addresses it at D1 alone.
            return rolesWithMatchingDepartments
                .Select(role => (role, role.RoleDepartmentStations.Where(rds => validDepartmentIds.Contains(rds.DepartmentStationId)).ToList()))
                .ToList();
        }
}
}
