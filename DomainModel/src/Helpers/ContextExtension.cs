/*
 * Seeds a new DataEntitiesContext with a default data set in one extension method: map symbols,
 * staff roles with their rights values, radio channels, organogram sector and staging entries,
 * resource types, alarm details and keywords, triage locations, an abbreviation glossary, message
 * types and one predefined message. The work is saved in four batches: symbols, then roles, then
 * radio channels, then everything else. The order matters because organogram entries and resource
 * types find symbols and channels by name with database queries, which only see rows that are
 * already saved. Rights and function values are stored exactly as written, in some places taken
 * from the class members DefaultMessageTasksAllowedRecipientsRights and DefaultEmailPort.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;

namespace DomainModel.Helpers;

public static partial class ContextExtension
{
    /// <summary>
    /// Extension on DataEntitiesContext that only adds rows and never reads, updates or deletes
    /// existing ones, so it expects a database without this data; nothing here checks for rows that
    /// are already present, so a second call tries to insert the whole set again unless the schema
    /// rejects duplicates. Each SaveChangesAsync commits on its own, so if a later batch throws,
    /// the batches saved before it stay in the database, and a retry would add them again. The
    /// caller has to await the returned task before it uses the context for anything else, because
    /// a DbContext runs only one operation at a time.
    /// </summary>
    public static async Task InitDefaultDataLevelCD(this DataEntitiesContext context)
    {
        // Create all symbols for new context.
        var symbols = InitSymbols();
        // Each Add only marks a symbol as Added in the change tracker and does not write to the
        // database. If InitSymbols yields an empty sequence the loop does nothing, and every
        // Symbol lookup by name further down then returns null instead of throwing.
        foreach (var symbol in symbols)
        {
            context.Symbol.Add(symbol);
        }
        // First commit. It has to run before any symbol lookup below: the FirstOrDefault calls on
        // context.Symbol are translated into database queries by EF Core and do not see entities
        // that are only Added in the tracker. Without this save, the staging entries and all eight
        // resource types would get a null Symbol and no error would be raised.
        await context.SaveChangesAsync();

        // Each rights field takes a plain integer, and Functions takes an integer cast to
        // RoleFunctionEnum; the values go into the database as written, and nothing checks them
        // against the enum's defined members. S1 is the only role that leaves Deactivated unset,
        // and one of three roles, with S6 and FüAss, that set OverviewFilterRights. Any property a
        // role leaves out keeps the default that the Role type gives it. Its Functions value is
        // shared with S21, S22, S4, S6 and V, so a change meant for S1 alone has to stay in this
        // block.
        context.Role.Add(new Role
        {
            Name = "S1",
            ShortDescription = "Personal / Innerer Dienst",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = 139,
            MessageTasksRights = 479,
            OrganogramRights = 63,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 63,
            ResourceManagementUsarRights = 63,
            ResourceManagementEmsRights = 63,
            ResourceManagementPoliceRights = 63,
            ResourceManagementArmyRights = 63,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 63,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            MissionTemplateRights = 1,
            MissionElsRights = 7,
            CRMRights = 63,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 7,
            OverviewFilterRights = 1
        });

        // S2 has a Functions value and a MissionRights value, 187, that no other role uses. It
        // gives 53 to every resource management field and to CRMRights, a pattern that S21, S5 and
        // S6 repeat, so a change meant for that whole group has to be made in each of those
        // blocks.
        context.Role.Add(new Role
        {
            Name = "S2",
            ShortDescription = "Lage",
            Functions = (RoleFunctionEnum)17859080,
            MissionRights = 187,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 53,
            ResourceManagementUsarRights = 53,
            ResourceManagementEmsRights = 53,
            ResourceManagementPoliceRights = 53,
            ResourceManagementArmyRights = 53,
            ResourceManagementOtherRights = 53,
            ResourceManagementAllRights = 53,
            VictimsRights = 5,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = DefaultMessageTasksAllowedRecipientsRights,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 53,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S21 matches S2 in its organogram, resource, victims, template, CRM and severe weather
        // rights, but takes S1's Functions and MissionRights values (139). With FüAss, it is one
        // of two roles whose TacticalMapRights is 255.
        context.Role.Add(new Role
        {
            Name = "S21",
            ShortDescription = "Lagekarte",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = 139,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 53,
            ResourceManagementUsarRights = 53,
            ResourceManagementEmsRights = 53,
            ResourceManagementPoliceRights = 53,
            ResourceManagementArmyRights = 53,
            ResourceManagementOtherRights = 53,
            ResourceManagementAllRights = 53,
            VictimsRights = 5,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 255,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 53,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S22 is the only role besides FüAss whose MessageTasksRights differ from 479 (511 here,
        // 1023 there). Every organogram, resource management, victims, CRM and severe weather
        // field is 0, while the cockpit, archive and template fields keep the same values that
        // most other roles use.
        context.Role.Add(new Role
        {
            Name = "S22",
            ShortDescription = "Einsatztagebuch",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = 11,
            MessageTasksRights = 511,
            OrganogramRights = 0,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 0,
            ResourceManagementAllRights = 0,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 0,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 0
        });

        // S23 has a Functions value of its own, and its MissionRights of 255 is used by no other
        // role. It is the only role whose DocumentArchiveRights is 0, and like S22 it has 0 in
        // every resource management field.
        context.Role.Add(new Role
        {
            Name = "S23",
            ShortDescription = "Sichtung",
            Functions = (RoleFunctionEnum)17858693,
            MissionRights = 255,
            MessageTasksRights = 479,
            OrganogramRights = 0,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 0,
            ResourceManagementAllRights = 0,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 0,
            SevereWeatherRights = 0
        });

        // S3 is one of three roles, with S6 and IuK, whose MissionRights come from
        // DefaultMessageTasksAllowedRecipientsRights rather than from a literal. It is the only
        // role with OrganogramTemplateRights 7, TacticalMapRights 128 and CRMRights 55, and it
        // shares MissionElsRights 15 only with FüAss. Its Functions value is shared with S31, S32
        // and S34.
        context.Role.Add(new Role
        {
            Name = "S3",
            ShortDescription = "Einsatz",
            Functions = (RoleFunctionEnum)17858576,
            MissionRights = DefaultMessageTasksAllowedRecipientsRights,
            MessageTasksRights = 479,
            OrganogramRights = 63,
            OrganogramTemplateRights = 7,
            ResourceManagementFireRights = 63,
            ResourceManagementUsarRights = 63,
            ResourceManagementEmsRights = 63,
            ResourceManagementPoliceRights = 63,
            ResourceManagementArmyRights = 63,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 63,
            VictimsRights = 63,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 128,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 15,
            CRMRights = 55,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 7
        });

        // S31, S32 and S34 form one group that shares S3's Functions value. S31 and S32 have
        // identical values except CRMRights (21 here, 0 in S32), and S34 repeats S31 with its fire
        // and USAR resource values swapped (0 and 63 instead of 63 and 0). Nothing links these
        // blocks, so keeping them in step means editing each one.
        context.Role.Add(new Role
        {
            Name = "S31",
            ShortDescription = "Brandschutz",
            Functions = (RoleFunctionEnum)17858576,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 63,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 53,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // Apart from CRMRights 0, every field here equals the one in S31, including
        // ResourceManagementAllRights 53 next to 63 for the fire and other services.
        context.Role.Add(new Role
        {
            Name = "S32",
            ShortDescription = "ABC-Dienst",
            Functions = (RoleFunctionEnum)17858576,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 63,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 53,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 0,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S33 has a Functions value of its own and OrganogramRights 49, a value no other role has.
        // It gives 63 to the EMS and other-service resource fields but 0 to fire, USAR, police and
        // army. Its VictimsRights of 63 are matched only by S3 and FüAss.
        context.Role.Add(new Role
        {
            Name = "S33",
            ShortDescription = "Sanitätswesen und Betreuung, Rettungsdienst",
            Functions = (RoleFunctionEnum)17858608,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 49,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 63,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 53,
            VictimsRights = 63,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S34 differs from S31 only in its fire and USAR resource management values; the other
        // fields, CRMRights 21 included, are the same.
        context.Role.Add(new Role
        {
            Name = "S34",
            ShortDescription = "Schwere Bergung",
            Functions = (RoleFunctionEnum)17858576,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 63,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 53,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S4 has 0 in each per-service resource management field and 5 in
        // ResourceManagementAllRights; it is the only role where the all-services value is nonzero
        // while every single service is 0.
        context.Role.Add(new Role
        {
            Name = "S4",
            ShortDescription = "Versorgung",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 0,
            ResourceManagementAllRights = 5,
            VictimsRights = 5,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S5 is the only role with this Functions value. Apart from that, it has 53 across every
        // resource service, like S2, S21 and S6, and VictimsRights 5.
        context.Role.Add(new Role
        {
            Name = "S5",
            ShortDescription = "Presse- und Medienarbeit",
            Functions = (RoleFunctionEnum)17858816,
            MissionRights = 11,
            MessageTasksRights = 479,
            OrganogramRights = 53,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 53,
            ResourceManagementUsarRights = 53,
            ResourceManagementEmsRights = 53,
            ResourceManagementPoliceRights = 53,
            ResourceManagementArmyRights = 53,
            ResourceManagementOtherRights = 53,
            ResourceManagementAllRights = 53,
            VictimsRights = 5,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // S6 differs from S5 in taking MissionRights from
        // DefaultMessageTasksAllowedRecipientsRights, in OrganogramRights 63, in VictimsRights 0,
        // in its Functions value, which it shares with S1, and in setting OverviewFilterRights to
        // 11.
        context.Role.Add(new Role
        {
            Name = "S6",
            ShortDescription = "Informations- und Kommunikationswesen",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = DefaultMessageTasksAllowedRecipientsRights,
            MessageTasksRights = 479,
            OrganogramRights = 63,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 53,
            ResourceManagementUsarRights = 53,
            ResourceManagementEmsRights = 53,
            ResourceManagementPoliceRights = 53,
            ResourceManagementArmyRights = 53,
            ResourceManagementOtherRights = 53,
            ResourceManagementAllRights = 53,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 3,
            MissionElsRights = 7,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5,
            OverviewFilterRights = 11
        });

        // V has MissionRights 9, which no other role uses, and is the only role with
        // MissionElsRights 0. Like Leitung, it has 0 in every organogram, resource management and
        // victims field.
        context.Role.Add(new Role
        {
            Name = "V",
            ShortDescription = "Verbindung Verwaltungsstab",
            Functions = (RoleFunctionEnum)17858560,
            MissionRights = 9,
            MessageTasksRights = 479,
            OrganogramRights = 0,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 0,
            ResourceManagementAllRights = 0,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 0,
            MissionElsRights = 0,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 0
        });

        // Leitung has a Functions value that no other role shares, and MissionElsRights 5, which
        // no other role uses. It shares S1's MissionRights of 139, but not S1's resource or
        // organogram rights, which are all 0 here.
        context.Role.Add(new Role
        {
            Name = "Leitung",
            ShortDescription = "Leiterin / Leiter",
            Functions = (RoleFunctionEnum)16875520,
            MissionRights = 139,
            MessageTasksRights = 479,
            OrganogramRights = 0,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 0,
            ResourceManagementUsarRights = 0,
            ResourceManagementEmsRights = 0,
            ResourceManagementPoliceRights = 0,
            ResourceManagementArmyRights = 0,
            ResourceManagementOtherRights = 0,
            ResourceManagementAllRights = 0,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 64,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 0,
            MissionElsRights = 5,
            CRMRights = 21,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // FüAss has the highest literal value in several fields: MissionRights 511,
        // MessageTasksRights 1023, MissionTemplateRights 63 and DocumentArchiveRights 7. It is the
        // only role whose SimulatorRights are not 0, taking them from
        // DefaultMessageTasksAllowedRecipientsRights, and the only role that sets the mail fields.
        // Those fields are null apart from EmailServerPort, which takes DefaultEmailPort.
        context.Role.Add(new Role
        {
            Name = "FüAss",
            ShortDescription = "Führungsassistent",
            Functions = (RoleFunctionEnum)16809986,
            MissionRights = 511,
            MessageTasksRights = 1023,
            OrganogramRights = 63,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 63,
            ResourceManagementUsarRights = 63,
            ResourceManagementEmsRights = 63,
            ResourceManagementPoliceRights = 63,
            ResourceManagementArmyRights = 63,
            ResourceManagementOtherRights = 63,
            ResourceManagementAllRights = 63,
            VictimsRights = 63,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 255,
            MissionElsRights = 15,
            SimulatorRights = DefaultMessageTasksAllowedRecipientsRights,
            MissionTemplateRights = 63,
            SevereWeatherRights = 5,
            CRMRights = 63,
            OverviewFilterRights = 11,
            DocumentArchiveRights = 7,
            Description = null,
            OutboxEmail = null,
            InboxEmail = null,
            EmailServer = null,
            EmailServerPort = DefaultEmailPort,
            EmailUser = null,
            EmailPassword = null,
            Deactivated = false
        });

        // IuK gives 55 to every resource management field, a value no other role uses, and has
        // OrganogramRights 37, which is also unique. It is the only role whose TacticalMapRights
        // is 0, and its MissionRights come from DefaultMessageTasksAllowedRecipientsRights.
        context.Role.Add(new Role
        {
            Name = "IuK",
            ShortDescription = "Fernmeldebetriebsstelle",
            Functions = (RoleFunctionEnum)17862852,
            MissionRights = DefaultMessageTasksAllowedRecipientsRights,
            MessageTasksRights = 479,
            OrganogramRights = 37,
            OrganogramTemplateRights = 0,
            ResourceManagementFireRights = 55,
            ResourceManagementUsarRights = 55,
            ResourceManagementEmsRights = 55,
            ResourceManagementPoliceRights = 55,
            ResourceManagementArmyRights = 55,
            ResourceManagementOtherRights = 55,
            ResourceManagementAllRights = 55,
            VictimsRights = 0,
            StationCockpitRights = 1,
            CockpitRights = 1,
            MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights,
            TacticalMapRights = 0,
            Description = null,
            Deactivated = false,
            MissionTemplateRights = 1,
            MissionElsRights = 7,
            CRMRights = 0,
            SimulatorRights = 0,
            DocumentArchiveRights = 1,
            SevereWeatherRights = 5
        });

        // Second commit: the seventeen roles are saved as their own batch. Nothing below queries
        // roles, so lookups do not depend on this save, but it means the roles stay saved if a
        // later batch fails.
        await context.SaveChangesAsync();

        // All thirteen channels are of type DMO and carry only Description, Name and Type. F_101
        // to F_106 are not referenced anywhere else in this method, so their names can change
        // without affecting the organogram entries.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Leitstelle",
            Name = "F_101",
            Type = RadioChannelTypeEnum.DMO
        });

        // Names are matched later by exact string comparison, so each F_ name here has to stay
        // unique for the name queries below to pick the intended channel.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Feuerwehr, Standard",
            Name = "F_102",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Gefahrguteinsatz",
            Name = "F_103",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Feuerwehr, Reserve",
            Name = "F_104",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "KatS, Führung",
            Name = "F_105",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "KatS, Reserve",
            Name = "F_106",
            Type = RadioChannelTypeEnum.DMO
        });

        // F_111 to F_115 are found by exact Name when the sector entries EA 1 to EA 5 are built,
        // one channel per sector; renaming one here without changing the matching lookup leaves
        // that sector's RadioChannel null, and no error is raised.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Abschnitt 1",
            Name = "F_111",
            Type = RadioChannelTypeEnum.DMO
        });

        // Found by the EA 2 lookup; for example, the query for Name == "F_112" returns this
        // channel, and the same tracked instance becomes EA 2's RadioChannel.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Abschnitt 2",
            Name = "F_112",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Abschnitt 3",
            Name = "F_113",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Abschnitt 4",
            Name = "F_114",
            Type = RadioChannelTypeEnum.DMO
        });

        // F_115 is the last sector channel; adding a sixth sector means adding both a channel here
        // and an organogram entry that looks it up by name.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Abschnitt 5",
            Name = "F_115",
            Type = RadioChannelTypeEnum.DMO
        });

        // F_121 and F_122 are found in the same way for the staging entries BR 1 and BR 2.
        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Bereitstellung 1",
            Name = "F_121",
            Type = RadioChannelTypeEnum.DMO
        });

        context.RadioChannel.Add(new RadioChannel
        {
            Description = "Bereitstellung 2",
            Name = "F_122",
            Type = RadioChannelTypeEnum.DMO
        });

        // Third commit: the channels must be in the database before the organogram lookups below,
        // because those FirstOrDefault calls are database queries that ignore unsaved Added
        // entities. A queried row that the context already tracks comes back as that same tracked
        // instance, so each link points to the entity added above.
        await context.SaveChangesAsync();

        // Sector entries link a symbol by setting SymbolId directly to SectorSymbolTemplateId
        // instead of looking one up by name, and tell the five sectors apart with SymbolLabel "1"
        // to "5". Nothing here checks that a symbol with that id exists. The global:: qualifier
        // makes the compiler resolve Common from the root namespace, so a closer type or namespace
        // named Common cannot capture the name. OrganogramAbbreviationType is an int property, so
        // the enum is cast to its underlying value.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "EA 1",
            Name = "Einsatzabschnitt 1",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_111"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Sector,
            SymbolId = global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            SymbolLabel = "1"
        });
        // Same pattern as EA 1: EA 2 pairs with channel F_112 and label "2", and keeps the same
        // sector symbol id.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "EA 2",
            Name = "Einsatzabschnitt 2",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_112"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Sector,
            SymbolId = global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            SymbolLabel = "2"
        });
        // EA 3 pairs with F_113 and label "3"; the digit in Abbreviation, the channel name and
        // SymbolLabel have to be changed together for the entry to stay consistent.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "EA 3",
            Name = "Einsatzabschnitt 3",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_113"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Sector,
            SymbolId = global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            SymbolLabel = "3"
        });
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "EA 4",
            Name = "Einsatzabschnitt 4",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_114"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Sector,
            SymbolId = global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            SymbolLabel = "4"
        });
        // EA 5 closes the sector range that the channels F_111 to F_115 provide.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "EA 5",
            Name = "Einsatzabschnitt 5",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_115"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Sector,
            SymbolId = global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            SymbolLabel = "5"
        });
        // Staging entries set the Symbol navigation from a name query instead of a fixed id, and
        // leave SymbolLabel unset. Both BR entries run the same query for "Bereitstellungsraum",
        // so they point at the same symbol row. If no symbol has that name, Symbol stays null; if
        // several do, FirstOrDefault without an ordering returns whichever row the database yields
        // first.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "BR 1",
            Name = "Bereitstellungsraum 1",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_121"),
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Bereitstellungsraum"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Staging
        });
        // Uses the same symbol query as BR 1; only the abbreviation, the name and the channel,
        // F_122, differ.
        context.OrganogramAbbreviation.Add(new OrganogramAbbreviation
        {
            Abbreviation = "BR 2",
            Name = "Bereitstellungsraum 2",
            RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_122"),
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Bereitstellungsraum"),
            OrganogramAbbreviationType = (int)OrganogramAbbreviationTypeEnum.Staging
        });

        // Resource types set how many resource leaders, group leaders and staff a unit needs, and
        // link a symbol by SymbolName. The lookup runs against the symbols saved in the first
        // batch. LF and TLF share the "Löschgruppe" symbol and differ only in Type, Description
        // and RequiredStaffCount (8 against 5).
        context.ResourceType.Add(new ResourceType
        {
            Type = "LF",
            Description = "Löschgruppenfahrzeug",
            RequiredResourceLeaderCount = 0,
            RequiredGroupLeaderCount = 1,
            RequiredStaffCount = 8,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschgruppe"),
        });

        context.ResourceType.Add(new ResourceType
        {
            Type = "TLF",
            Description = "Tanklöschfahrzeug",
            RequiredResourceLeaderCount = 0,
            RequiredGroupLeaderCount = 1,
            RequiredStaffCount = 5,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschgruppe"),
        });

        // DL is the only type that resolves the "Löschstaffel" symbol. The match is an exact
        // string comparison, so a difference in spelling, including the umlaut, leaves Symbol null
        // without an error.
        context.ResourceType.Add(new ResourceType
        {
            Type = "DL",
            Description = "Drehleiter",
            RequiredResourceLeaderCount = 0,
            RequiredGroupLeaderCount = 1,
            RequiredStaffCount = 2,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschstaffel"),
        });

        // LZ is the first type here with a resource leader count above 0 (1, with 3 group leaders
        // and 18 staff). Its symbol name is matched as a whole string, including the words after
        // Löschzug.
        context.ResourceType.Add(new ResourceType
        {
            Type = "LZ",
            Description = "Löschzug",
            RequiredResourceLeaderCount = 1,
            RequiredGroupLeaderCount = 3,
            RequiredStaffCount = 18,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschzug einer Feuerwehr"),
        });

        // ELW 1 and TEL are the two types with SymbolGroup "SE_Command"; the other six use
        // "SE_Fire". All eight types have ServiceType Fire, so no other service gets a default
        // resource type from this method.
        context.ResourceType.Add(new ResourceType
        {
            Type = "ELW 1",
            Description = "Einsatzleitwagen 1",
            RequiredResourceLeaderCount = 1,
            RequiredGroupLeaderCount = 1,
            RequiredStaffCount = 2,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Command",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Einsatzabschnittsleitung im Einsatz"),
        });

        // TEL needs 1 resource leader, 4 group leaders and 4 staff. The same abbreviation also
        // appears as a separate glossary row further down, and nothing links the two rows.
        context.ResourceType.Add(new ResourceType
        {
            Type = "TEL",
            Description = "Technische Einsatzleitung",
            RequiredResourceLeaderCount = 1,
            RequiredGroupLeaderCount = 4,
            RequiredStaffCount = 4,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Command",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Technische Einsatzleitung im Einsatz"),
        });

        // FwBer and V1 both resolve the "Verband" symbol, so they share one Symbol row and differ
        // only in type, description and counts: 4, 10 and 56 for FwBer against 3, 8 and 38 for V1.
        context.ResourceType.Add(new ResourceType
        {
            Type = "FwBer",
            Description = "Feuerwehrbereitschaft",
            RequiredResourceLeaderCount = 4,
            RequiredGroupLeaderCount = 10,
            RequiredStaffCount = 56,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Verband"),
        });

        context.ResourceType.Add(new ResourceType
        {
            Type = "V1",
            Description = "Verband 1",
            RequiredResourceLeaderCount = 3,
            RequiredGroupLeaderCount = 8,
            RequiredStaffCount = 38,
            ServiceType = ResourceServicesEnum.Fire,
            SymbolGroup = "SE_Fire",
            Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Verband"),
        });

        // Alarm details set nothing but Name; five are added, and nothing else in this method
        // refers to them.
        context.AlarmDetail.Add(new AlarmDetail
        {
            Name = "Absturz Passagiermaschine im Wohngebiet"
        });

        context.AlarmDetail.Add(new AlarmDetail
        {
            Name = "Explosion in Chemiebetrieb"
        });

        context.AlarmDetail.Add(new AlarmDetail
        {
            Name = "Feuer in Altenwohnheim"
        });

        context.AlarmDetail.Add(new AlarmDetail
        {
            Name = "Flächendeckender Stromausfall"
        });

        context.AlarmDetail.Add(new AlarmDetail
        {
            Name = "Gefahrgutunfall auf Autobahn"
        });

        // Triage locations have an explicit Order from 1 to 7, and that value, not the order of
        // the Add calls, records their sequence. The values here have no gaps, so putting a new
        // stage between two existing ones means renumbering every entry after it.
        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Bergungssichtung (Vorsichtung)",
            Order = 1
        });

        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Dekon-Sichtung",
            Order = 2
        });

        // Order 3 is the first of the treatment-area stages; the entry, treatment and exit stages
        // take 3, 4 and 5 in that order.
        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Eingangssichtung Behandlungsplatz",
            Order = 3
        });

        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Behandlungssichtung",
            Order = 4
        });

        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Ausgangssichtung Behandlungsplatz",
            Order = 5
        });

        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Transportsichtung",
            Order = 6
        });

        // Order 7 is the highest value, so this stage sorts last when locations are ordered by
        // Order.
        context.VictimTriageLocation.Add(new VictimTriageLocation
        {
            Name = "Eingangssichtung Krankenhaus",
            Order = 7
        });

        // Alarm keywords pair a short Keyword code with a readable Name; six are added. The codes
        // are stored exactly as written, including inner spaces, as in "FEU 3" and "TH BAHN R3",
        // so a comparison against them has to keep those spaces.
        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "FEU 3",
            Name = "Feuer, 3 Löschzüge"
        });

        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "FEU 6",
            Name = "Feuer, 6 Löschzüge"
        });

        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "THGXY",
            Name = "Technische Hilfe, größer Standard, Gefahrstoff (kein CBRN), Menschenleben in Gefahr"
        });

        // AUSN is the only keyword here without a space or a digit in its code.
        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "AUSN",
            Name = "Ausnahmezustand"
        });

        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "FEU G",
            Name = "Feuer, größer Standard"
        });

        context.AlarmKeyword.Add(new AlarmKeyword
        {
            Keyword = "TH BAHN R3",
            Name = "Technische Hilfe im Bahnbereich, > 50 Verletzte"
        });

        // The AbbreviationDescription rows form a glossary that maps each abbreviation to its full
        // name. Nothing checks them for uniqueness: "FZ" (Fachzug) and "Fz" (Fahrzeug) differ only
        // in letter case, so any comparison that ignores case finds two entries for one key.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ASB",
            Name = "Arbeiter-Samariter-Bund"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BtF",
            Name = "Betriebsfeuerwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BF",
            Name = "Berufsfeuerwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BPOL",
            Name = "Bundespolizei"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Bw",
            Name = "Bundeswehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DLRG",
            Name = "Deutsche Lebens-Rettungs-Gesellschaft"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DRK",
            Name = "Deutsches Rotes Kreuz"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "EL",
            Name = "Einsatzleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "EA",
            Name = "Einsatzabschnitt"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "EAL",
            Name = "Einsatzabschnittsleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Fw",
            Name = "Feuerwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FF",
            Name = "Freiwillige Feuerwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FüGr",
            Name = "Führungsgruppe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FüStab",
            Name = "Führungsstab"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "GAL",
            Name = "Gefahrenabwehrleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "HiOrg",
            Name = "Hilfsorganisation"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "JUH",
            Name = "Johanniter-Unfall-Hilfe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "KatSL",
            Name = "Katastrophenschutzleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LtS",
            Name = "Leitstelle"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "MHD",
            Name = "Malteser Hilfsdienst"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ÖEL",
            Name = "Örtliche Einsatzleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Pol",
            Name = "Polizei"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "RegE",
            Name = "Regieeinheit"
        });

        // This glossary row has the same text as the TEL resource type above, but it is a separate
        // row; editing one does not change the other.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TEL",
            Name = "Technische Einsatzleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "THW",
            Name = "Technisches Hilfswerk"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "UEA",
            Name = "Untereinsatzabschnitt"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "UEAL",
            Name = "Untereinsatzabschnittsleitung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "WF",
            Name = "Werkfeuerwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "VKA",
            Name = "Verwaltungs-Koordinierungs-Ausschuß"
        });

        // "ABC / CBRN" is one combined entry with a slash and spaces, and separate ABC and CBRN
        // entries follow it; a search for "ABC" finds two rows by prefix but only one by exact
        // match.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ABC / CBRN",
            Name = "ABC-Schutz / CBRN-Schutz"
        });

        // ABC and CBRN each get their own row next to the combined entry, so the glossary holds
        // three rows for this topic.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ABC",
            Name = "Atomar, Biologisch, Chemisch"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "CBRN",
            Name = "Chemisch, Biologisch, Radiologisch, Nuklear"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LKN",
            Name = "Landesbetrieb für Küstenschutz, Nationalpark und Meeresschutz"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "HK",
            Name = "Havariekommando"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ATF",
            Name = "Analytische Task Force"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TUIS",
            Name = "Transport-Unfall-Informations- und Hilfeleistungssystem"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BBK",
            Name = "Bundesamt für Bevölkerungsschutz und Katastrophenhilfe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "GMLZ",
            Name = "Gemeinsames Melde- und Lagezentrum"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Bs",
            Name = "Brandschutz"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "B",
            Name = "Bergung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Bt",
            Name = "Betreuung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Dekon",
            Name = "Dekontamination"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DekonG",
            Name = "Dekontamination von Gerät"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DekonP",
            Name = "Dekontamination von Personen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DekonV",
            Name = "Dekontamination von Verletzten"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Erk",
            Name = "Erkundung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Fü",
            Name = "Führung (auch: Führer)"
        });

        // IuK here is a glossary row only; the role with the same name is a separate Role entity
        // and is not linked to it.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "IuK",
            Name = "Information und Kommunikation"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Inst",
            Name = "Instandhaltung, Instandsetzung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Log",
            Name = "Logistik"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "MTF",
            Name = "Medizinische Task Force"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "PSNV",
            Name = "Psychosoziale Notfallversorgung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Rett",
            Name = "Retten / Rettung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "RD",
            Name = "Rettungsdienst"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "San",
            Name = "Sanitätswesen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TH",
            Name = "Technische Hilfeleistung / Technische Hilfe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Vers",
            Name = "Versorgung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Verpfl",
            Name = "Verpflegung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Vet",
            Name = "Veterinärwesen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Wrett",
            Name = "Wasserrettung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "WRZ",
            Name = "Wasserrettungszug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BrB",
            Name = "Brückenbau"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "E",
            Name = "Elektroversorgung"
        });

        // B 1 and B 2 have a space before the digit, like the EA sector abbreviations, and are
        // separate rows from the plain B entry above.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "B 1",
            Name = "1. Bergungsgruppe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "B 2",
            Name = "2. Bergungsgruppe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FK",
            Name = "Führung und Kommunikation"
        });

        // FZ here and Fz further down are two distinct rows whose abbreviations differ only in
        // case.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FZ",
            Name = "Fachzug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "I",
            Name = "Infrastruktur"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "O",
            Name = "Ortung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Ö",
            Name = "Ölschaden"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "R",
            Name = "Räumen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "SEEBA",
            Name = "Schnelleinsatzeinheit für Bergungseinsätze im Ausland"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TZ",
            Name = "Technischer Zug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TW",
            Name = "Trinkwasserversorgung"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "W",
            Name = "Wassergefahren"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "WP",
            Name = "Wasserschaden / Pumpen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Tr",
            Name = "Trupp"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "St",
            Name = "Staffel"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Gr",
            Name = "Gruppe"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Z",
            Name = "Zug"
        });

        // LZ also exists as a resource type above; this glossary row is independent of it.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LZ",
            Name = "Löschzug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Ber",
            Name = "Bereitschaft (Verband I)"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Abt",
            Name = "Abteilung (Verband 2)"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "SEG",
            Name = "Schnell-Einsatz-Gruppe für Rettungs-/Sanitätswesen un"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Gde",
            Name = "Gemeinde"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Bez",
            Name = "Bezirk"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BRD",
            Name = "Bundesrepublik Deutschland"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "EU",
            Name = "Europäische Union"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TrFü",
            Name = "Truppführer"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "GrFü",
            Name = "Gruppenführer"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ZFü",
            Name = "Zugführer"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BerFü",
            Name = "Führer einer Bereitschaft (Verband 1)"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Ltr",
            Name = "Leiter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ELtr",
            Name = "Einsatzleiter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "EALtr",
            Name = "Einsatzabschnittsleiter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ÖELtr",
            Name = "Örtlicher Einsatzleiter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TELtr",
            Name = "Technischer Einsatzleiter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "NA",
            Name = "Notarzt"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LNA",
            Name = "Leitender Notarzt"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "OrgL",
            Name = "Organisatorischer Leiter Rettungsdienst"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "HVB",
            Name = "Hauptverwaltungsbeamter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LtrGA",
            Name = "Leiter Gefahrenabwehr"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "BvD",
            Name = "Brandmeister vom Dienst"
        });

        // Fz here matches FZ above once case is ignored; exact comparisons keep the two apart.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Fz",
            Name = "Fahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Kfz",
            Name = "Kraftfahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Anh",
            Name = "Anhänger"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "Krad",
            Name = "Kraftrad"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ELW",
            Name = "Einsatzleitwagen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TM",
            Name = "Teleskopmast"
        });

        // LF and TLF, like LZ and TEL, appear both as resource types and as glossary rows, with
        // the description stored twice; editing one copy does not update the other.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "LF",
            Name = "Löschgruppenfahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "TLF",
            Name = "Tanklöschfahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "DLK",
            Name = "Drehleiter mit Korb"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "GW",
            Name = "Gerätewagen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "FwK",
            Name = "Feuerwehrkran"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "WLF",
            Name = "Wechselladerfahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "AB",
            Name = "Abrollbehälter"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "RTB",
            Name = "Rettungsboot"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "RTW",
            Name = "Rettungswagen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "GRTW",
            Name = "Großraumrettungswagen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "RTH",
            Name = "Rettungshubschrauber"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "NAW",
            Name = "Notarztwagen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "NEF",
            Name = "Notarzteinsatzfahrzeug"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "KTW",
            Name = "Krankentransportwagen"
        });

        // KTW-4 keeps its hyphen and is a row of its own, separate from KTW.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "KTW-4",
            Name = "Krankentransportwagen 4 Tragen"
        });

        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ArztTrKW",
            Name = "Arzttruppkraftwagen"
        });

        // ZMZ is the last glossary entry; every row added from the first glossary entry to here is
        // saved by the final SaveChangesAsync.
        context.AbbreviationDescription.Add(new AbbreviationDescription
        {
            Abbreviation = "ZMZ",
            Name = "Zivil-militärische Zusammenarbeit"
        });

        // Each message type sets defaults for priority, direction, transport way, status, accuracy
        // and color, and every type here uses Exact accuracy. Auftrag, Anfrage and Sonstiges share
        // all settings except Color (Blue, Purple and White), so color is the only field that sets
        // them apart.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Auftrag",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Outgoing,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Blue
        });

        // Anfrage equals Auftrag in every field except Name and Color.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Anfrage",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Outgoing,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Purple
        });

        // Nachforderung shares Yellow with Lagebericht, so color alone does not identify a message
        // type.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Nachforderung",
            Priority = MessagePriorityEnum.High,
            Direction = MessageDirectionEnum.Outgoing,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Yellow
        });

        // Eilmeldung and Nachforderung are the only types with High priority.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Eilmeldung",
            Priority = MessagePriorityEnum.High,
            Direction = MessageDirectionEnum.Outgoing,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Red
        });

        // Gesprächsnotiz is the only type that uses Phone and, with ETB Eintrag, one of two that
        // start as Completed rather than Open. Its Green is also used by Pressemeldung.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Gesprächsnotiz",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.Phone,
            Status = MessageStatusEnum.Completed,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Green
        });

        // ETB Eintrag is the only type with TransportWay System and the only one colored Gray;
        // like Gesprächsnotiz, it is Incoming and starts Completed.
        context.MessageTypes.Add(new MessageType
        {
            Name = "ETB Eintrag",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.System,
            Status = MessageStatusEnum.Completed,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Gray
        });

        // Lagemeldung, Lagebericht and Pressemeldung are all Normal, Incoming radio messages that
        // start Open, and differ only in Color (Orange, Yellow and Green).
        context.MessageTypes.Add(new MessageType
        {
            Name = "Lagemeldung",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Orange
        });

        // Sonstiges is the only White type; its other settings match Auftrag and Anfrage.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Sonstiges",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Outgoing,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.White
        });

        // Lagebericht's Yellow matches Nachforderung, but the two differ in priority (Normal
        // against High) and direction (Incoming against Outgoing).
        context.MessageTypes.Add(new MessageType
        {
            Name = "Lagebericht",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Yellow
        });

        // Pressemeldung is Incoming and comes over the radio, and its Green is shared with
        // Gesprächsnotiz, which differs in transport way and status.
        context.MessageTypes.Add(new MessageType
        {
            Name = "Pressemeldung",
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.Radio,
            Status = MessageStatusEnum.Open,
            Accuracy = MessageAccuracyEnum.Exact,
            Color = BasicColorEnum.Green
        });

        // One predefined message text is added. Only Text is set, so any other property keeps the
        // default that the PredefinedMessage type gives it.
        context.PredefinedMessage.Add(new PredefinedMessage
        {
            Text = "Einsatzleitung funk- und einsatzbereit"
        });

        // Fourth commit: every row from the organogram entries to the predefined message goes into
        // one batch. With a relational provider, EF Core wraps a single SaveChangesAsync in a
        // transaction, so a failure here writes none of those rows, while the symbols, roles and
        // radio channels from the earlier saves stay in place.
        await context.SaveChangesAsync();
    }

}
