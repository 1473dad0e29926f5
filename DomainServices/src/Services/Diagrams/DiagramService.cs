/*
 * Builds a Mermaid organogram diagram string for one mission. It loads all of the mission's
 * organogram areas with their related data. It overwrites the legend fields of mission-type areas
 * and links each area to its direct children. It then picks a command area, a dispatch area and
 * the staging areas as top-level entries. GetOrganogarmmNodes turns these into ranked DiagramNode
 * trees, putting a hexagon radio-group node between a node and its children. Each node's text
 * lines come from GetLineDefs and its staff summary from GetStaff, and the finished node list goes
 * to MermaidBuilder.Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Localization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Services.Diagrams
{
    public class DiagramService : IDiagramService
    {
        private IRepository<OrganogramArea> OrganogramAreaRepository { get; }
        private ILocalizationProvider Localization { get; }

        public DiagramService(IRepository<OrganogramArea> organogramAreaRepository, ILocalizationProvider localizationProvider)
        {
            OrganogramAreaRepository = organogramAreaRepository;
            Localization = localizationProvider;
        }

        public async Task<string> GetOrganogramDiagram(GetOrganogramSearchContract contract)
        {
            // AsNoTracking means the context does not track these entities, so the name and
            // contact overwrites below only shape this rendering.
            List<OrganogramArea> all = await OrganogramAreaRepository.GetMany(x => x.MissionId == contract.MissionId)
                .Include(o => o.MissionAsOrganogramArea)
                .Include(o => o.Symbol)
                .Include(o => o.MissionResources)
                .Include(o => o.ParentArea)
                .AsNoTracking()
                .ToListAsync();

            List<OrganogramArea> missionAreas = all.Where(q => q.Type == OrganogramAreaTypeEnum.Mission).ToList();

            // für die Legende Name, Abkürzung und Kontaktdaten ersetzen
            if (missionAreas.Any())
            {
                // Only the first command area supplies contact data to every mission area; with no
                // command area, all these contact fields become null.
                OrganogramArea commandArea = all.FirstOrDefault(q => q.Type == OrganogramAreaTypeEnum.Command);
                foreach (OrganogramArea missionArea in missionAreas)
                {
                    missionArea.Name = missionArea.MissionAsOrganogramArea?.AlarmKeyword;
                    missionArea.Abbreviation = missionArea.MissionAsOrganogramArea?.AlarmDefinition;
                    missionArea.Email = commandArea?.Email;
                    missionArea.Leader = commandArea?.Leader;
                    missionArea.Fax = commandArea?.Fax;
                    missionArea.PhoneNumber = commandArea?.PhoneNumber;
                    missionArea.Mobile = commandArea?.Mobile;
                    missionArea.RadioCall = commandArea?.RadioCall;
                    missionArea.RadioChannel = commandArea?.RadioChannel;
                }
            }

            // Root areas are grouped under the null key, and indexing a lookup with an absent key
            // yields an empty sequence, so every area, leaves included, gets a non-null Childrens
            // list.
            ILookup<Guid?, OrganogramArea> byParent = all.ToLookup(x => x.ParentAreaId);
            foreach (OrganogramArea node in all)
            {
                node.Childrens = byParent[node.Id].ToList();
            }


            // These are the direct children of the requested parent item, or the root areas (null
            // parent id) when no parent item is given.
            List<OrganogramArea> organs = byParent[contract.ParentItemId].ToList();

            List<DiagramNode> nodes = new();
            OrganogramArea command;
            // Without a parent item the first Command area is used; otherwise the parent item
            // itself serves as the command node.
            if (!contract.ParentItemId.HasValue)
                command = all.Where(n => n.Type == OrganogramAreaTypeEnum.Command).FirstOrDefault();
            else
                command = all.Where(n => n.Id == contract.ParentItemId.Value).FirstOrDefault(); ;

            // The command and dispatch areas are taken out so they are not drawn a second time as
            // extra staffs under the radio group.
            organs.Remove(command);
            OrganogramArea dispatch;
            // Example: ParentItemId = X and X's parent is Y, so dispatch is Y. If there is no
            // parent item, or the command has no parent, the first Dispatch area is used instead.
            if (!contract.ParentItemId.HasValue || command?.ParentAreaId == null)
                dispatch = all.Where(n => n.Type == OrganogramAreaTypeEnum.Dispatch).FirstOrDefault();
            else
                dispatch = all.Where(n => n.Id == command.ParentAreaId.Value).FirstOrDefault();
            organs.Remove(dispatch);

            // Staging areas are drawn as their own top-level trees rather than under the command's
            // radio group.
            List<OrganogramArea> stagings = organs.Where(n => n.Type == OrganogramAreaTypeEnum.Staging).ToList();
            foreach (OrganogramArea organ in stagings)
            {
                organs.Remove(organ);
            }

            // Einsatzleitung: Führungsstab und Rufgruppen
            if (command != null)
            {
                // The command node is built without its own children (rank 1), and the remaining
                // areas hang under a hexagon radio group at rank 2, each at rank 3 with its
                // descendants.
                DiagramNode leiter = GetOrganogarmmNodes(command, 1, false);
                DiagramNode rufgruppe = new DiagramNode();
                rufgruppe.Shape = NodeShape.Hexagon;
                rufgruppe.Title = command.RadioChannel;
                rufgruppe.Rank = 2;
                leiter.HeaderBg = "rgb(204, 0, 51)";
                leiter.Children.Add(rufgruppe);
                leiter.HideStroke = true;

                // fall noch zusätzliche Führungsstäbe eingetragen wurden
                foreach (OrganogramArea child in organs ?? new List<OrganogramArea>())
                {
                    rufgruppe.Children.Add(GetOrganogarmmNodes(child, 3, true));
                }

                nodes.Add(leiter);
            }
            // Dispatch is added at rank 1 without children, while each staging area is added at
            // rank 1 with its full subtree.
            if (dispatch != null)
                nodes.Add(GetOrganogarmmNodes(dispatch, 1, false));
            foreach (OrganogramArea organ in stagings)
            {
                nodes.Add(GetOrganogarmmNodes(organ, 1, true));
            }

            // "TB" lays the Mermaid chart out top to bottom.
            return MermaidBuilder.Build(nodes, "TB", true, 60, 70, 200000);
        }

        /// <summary>
        /// A new array is built on each call, and labels are delegates, so localization is looked
        /// up whenever a node is built; the array order fixes the order of a node's lines.
        /// </summary>
        private IReadOnlyList<LineDef<OrganogramArea>> GetLineDefs(ILocalizationProvider loc) => new[]
            {
                new LineDef<OrganogramArea> { Id = "Leader",         Label = () => loc.GetLocalizedValue("Diagram_Organogram_Leader"),    Value = o => o.Leader },
                new LineDef<OrganogramArea> { Id = "RadioCall",      Label = () => loc.GetLocalizedValue("Diagram_Organogarm_RadioCallName"),    Value = o => o.RadioCall },
                new LineDef<OrganogramArea> { Id = "RadioChannel",   Label = () => loc.GetLocalizedValue("Diagram_Organogarm_RadioChannel"), Value = o => o.RadioChannel },
                new LineDef<OrganogramArea> { Id = "PhoneNumber",    Label = () => loc.GetLocalizedValue("Diagram_Organogarm_PhoneNumber"),     Value = o => o.PhoneNumber },
                new LineDef<OrganogramArea> { Id = "Fax",            Label = () => loc.GetLocalizedValue("Fax"),     Value = o => o.Fax },
                new LineDef<OrganogramArea> { Id = "Email",          Label = () => loc.GetLocalizedValue("Diagram_Organogarm_Email"),       Value = o => o.Email },
            };

        /// <summary>
        /// A summary is produced only when the area has at least one mission resource and all four
        /// of its own Actual counters are zero; otherwise it returns an empty string.
        /// </summary>
        private string GetStaff(OrganogramArea area)
        {
            if (area?.MissionResources is { Count: > 0 } && area.ActualScba == 0 && area.ActualStaff == 0 && area.ActualGroupLeader == 0 && area.ActualResourceLeader == 0)
            {
                // Each resource contributes its actual count, else its resource's nominal count,
                // else its max count, else 0.
                var g4 = area.MissionResources.Sum(x => x.ActualScbaCount ?? x.Resource?.NominalScbaCount ?? x.MaxScbaCount ?? 0);
                var fu = area.MissionResources.Sum(x => x.ActualStaffCount ?? x.Resource?.NominalStaffCount ?? x.MaxStaffCount ?? 0);
                var gf = area.MissionResources.Sum(x => x.ActualGroupLeaderCount ?? x.Resource?.NominalGroupLeaderCount ?? x.MaxGroupLeaderCount ?? 0);
                var tf = area.MissionResources.Sum(x => x.ActualResourceLeaderCount ?? x.Resource?.NominalResourceLeaderCount ?? x.MaxResourceLeaderCount ?? 0);

                // For other types these Actual fields are all zero under the condition above, so
                // total is 0. Example: on a Mission area with fu = 14, gf = 2, tf = 1, the result
                // reads "1 / 2 / 14 / 17 / g4".
                var total = (area.Type == OrganogramAreaTypeEnum.Mission)
                                ? (fu + gf + tf)
                                : (area.ActualStaff + area.ActualGroupLeader + area.ActualResourceLeader);
                return $"{tf} / {gf} / {fu} / {total} / {g4}";
            }

            return "";
        }

        /// <summary>
        /// i is the rank given to this node. Children are only followed when includeChildren is
        /// true, and organ.Childrens must already be set by the linking loop in
        /// GetOrganogramDiagram.
        /// </summary>
        private DiagramNode GetOrganogarmmNodes(OrganogramArea organ, int i, bool includeChildren)
        {
            DiagramNode node = new DiagramNode();
            node.Title = organ.Name;
            node.Rank = i;
            node.HideStroke = true;
            node.Dashed = organ.IsPlanned;
            // A missing symbol label becomes two spaces and a missing symbol an empty image byte
            // array.
            node.ImageText = string.IsNullOrEmpty(organ.SymbolLabel) ? "  " : organ.SymbolLabel;
            node.ImageBytes = organ.Symbol?.Image ?? [];
            node.ImageId = organ.Symbol?.Id.ToString();
            node.Type = organ.Type;
            node.HeaderTop = organ.Abbreviation;
            node.HeaderBottom = GetStaff(organ);

            // Legenden-Zeilen aus zentraler Definition erzeugen (ohne Duplikate pflegen zu müssen)
            var activeLines = GetLineDefs(Localization);

            node.Lines.Clear();
            foreach (var def in activeLines)
            {
                var value = def.Value(organ);
                var label = def.Label();

                // A blank label leaves the bare value, and a null value gives "Label: " because
                // interpolating null yields an empty string.
                node.Lines.Add(string.IsNullOrWhiteSpace(label) ? value : $"{label}: {value}");
            }
            if (organ.Childrens.Count <= 0 || !includeChildren) return node;

            // Ranks grow by two per level: a staging node at rank 1 gets a hexagon at 2, children
            // at 3, their hexagon at 4 and grandchildren at 5.
            DiagramNode rufgruppe = new DiagramNode();
            rufgruppe.Shape = NodeShape.Hexagon;
            rufgruppe.Title = organ.RadioChannel;
            rufgruppe.Rank = i + 1;
            node.Children.Add(rufgruppe);
            foreach (OrganogramArea child in organ?.Childrens ?? new List<OrganogramArea>())
            {
                rufgruppe.Children.Add(GetOrganogarmmNodes(child, i + 2, true));
            }

            return node;

        }
    }

    /// <summary>
    /// Describes one legend line: Id names it, Value reads the text from an item, and Label yields
    /// the caption when invoked.
    /// </summary>
    public sealed class LineDef<T>
    {
        public string Id { get; init; } = default!;
        public Func<T, string?> Value { get; init; } = default!;
        public Func<string?> Label { get; init; } = default!;
    }
}
