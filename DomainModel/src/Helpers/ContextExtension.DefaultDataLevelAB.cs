/*
 * Fills a DataEntitiesContext with a default set of reference data: map symbols, three roles,
 * radio channels, organogram abbreviations, resource types, alarm details, triage locations, alarm
 * keywords, abbreviation glossary entries, message types and one predefined message. The single
 * extension method works through the context in four SaveChangesAsync batches: symbols, then
 * roles, then radio channels, then everything else. The batch order matters because later entries
 * look up symbols and radio channels through database queries on the context, and those queries
 * see only rows that were already saved. No existing rows are checked before any Add, so each call
 * inserts the full set again.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace DomainModel.Helpers
{
	public static partial class ContextExtension
	{
		/// <summary>
		/// Seeds the default data set through one context instance; every Add only marks an entity
		/// as Added in the change tracker, and rows reach the database only at the four
		/// SaveChangesAsync calls, each of which runs as its own unit of work.
		/// </summary>
		public static async Task InitDefaultDataLevelAB(this DataEntitiesContext context)
		{
			// Each symbol yielded by InitSymbols is tracked as Added; nothing is written yet, and
			// the loop adds the symbols one at a time, in the order they are yielded.
			foreach (var xS in InitSymbols())
			{
				context.Symbol.Add(xS);
			}

			// This save must stay ahead of the resource type and organogram entries below:
			// context.Symbol.FirstOrDefault runs a database query, and EF Core queries do not
			// return entities that are only Added in the change tracker, so without this save
			// every symbol lookup by SymbolName would yield null.
			await context.SaveChangesAsync();

			// The three roles differ only in Name, ShortDescription, Functions and VictimsRights;
			// ELW gets VictimsRights 0 while FEZ and EL get 63, and every other rights field, the
			// null email settings and DefaultEmailPort are the same in all three. MissionRights is
			// filled from the same constant as MessageTasksAllowedRecipientsRights.
			context.Role.Add(new Role { Name = "ELW", ShortDescription = "Einsatzleitwagen", Functions = global::Common.Roles.RoleFunctionEnum.ELW, MissionRights = DefaultMessageTasksAllowedRecipientsRights, MessageTasksRights = 15, OrganogramRights  = 63, ResourceManagementFireRights = 63, ResourceManagementUsarRights = 63, ResourceManagementEmsRights = 63, ResourceManagementPoliceRights = 63, ResourceManagementArmyRights = 63, ResourceManagementOtherRights = 63, ResourceManagementAllRights = 63, VictimsRights = 0, CockpitRights = 1, MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights, TacticalMapRights = 63, Description = null, OutboxEmail = null, InboxEmail = null, EmailServer = null, EmailServerPort = DefaultEmailPort, EmailUser = null, EmailPassword = null, Deactivated = false });
			// Same rights as the ELW role except VictimsRights, which is 63 here instead of 0, and
			// the FEZ function flag.
			context.Role.Add(new Role { Name = "FEZ", ShortDescription = "Feuerwehreinsatzzentrale", Functions = global::Common.Roles.RoleFunctionEnum.FEZ, MissionRights = DefaultMessageTasksAllowedRecipientsRights, MessageTasksRights = 15, OrganogramRights  = 63, ResourceManagementFireRights = 63, ResourceManagementUsarRights = 63, ResourceManagementEmsRights = 63, ResourceManagementPoliceRights = 63, ResourceManagementArmyRights = 63, ResourceManagementOtherRights = 63, ResourceManagementAllRights = 63, VictimsRights = 63, CockpitRights = 1, MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights, TacticalMapRights = 63, Description = null, OutboxEmail = null, InboxEmail = null, EmailServer = null, EmailServerPort = DefaultEmailPort, EmailUser = null, EmailPassword = null, Deactivated = false });
			// Functions combines two enum members with a bitwise or, so this role carries both the
			// EL_Rettungsdienst and the ELW function at once; code that tests a role for ELW by
			// flag will also match this role.
			context.Role.Add(new Role { Name = "EL", ShortDescription = "Einsatzleitung", Functions = global::Common.Roles.RoleFunctionEnum.EL_Rettungsdienst | global::Common.Roles.RoleFunctionEnum.ELW, MissionRights = DefaultMessageTasksAllowedRecipientsRights, MessageTasksRights = 15, OrganogramRights  = 63, ResourceManagementFireRights = 63, ResourceManagementUsarRights = 63, ResourceManagementEmsRights = 63, ResourceManagementPoliceRights = 63, ResourceManagementArmyRights = 63, ResourceManagementOtherRights = 63, ResourceManagementAllRights = 63, VictimsRights = 63, CockpitRights = 1, MessageTasksAllowedRecipientsRights = DefaultMessageTasksAllowedRecipientsRights, TacticalMapRights = 63, Description = null, OutboxEmail = null, InboxEmail = null, EmailServer = null, EmailServerPort = DefaultEmailPort, EmailUser = null, EmailPassword = null, Deactivated = false });

			// Commits the roles as a batch of their own; the rows added below do not look up
			// roles, so this save also keeps a role insert failure apart from the later batches.
			await context.SaveChangesAsync();

			// All thirteen channels are of type TMO. Their Name values are the keys used by the
			// organogram entries below, so renaming a channel here means changing the matching
			// string in those lookups too.
			context.RadioChannel.Add(new RadioChannel { Description = "Leitstelle", Name = "F_101", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Feuerwehr, Standard", Name = "F_102", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Gefahrguteinsatz", Name = "F_103", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Feuerwehr, Reserve", Name = "F_104", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "KatS, Führung", Name = "F_105", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "KatS, Reserve", Name = "F_106", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Abschnitt 1", Name = "F_111", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Abschnitt 2", Name = "F_112", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Abschnitt 3", Name = "F_113", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Abschnitt 4", Name = "F_114", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Abschnitt 5", Name = "F_115", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Bereitstellung 1", Name = "F_121", Type = RadioChannelTypeEnum.TMO });
			context.RadioChannel.Add(new RadioChannel { Description = "Bereitstellung 2", Name = "F_122", Type = RadioChannelTypeEnum.TMO });

			// Needed before the organogram entries, whose RadioChannel lookups query the database
			// and would otherwise return null for every channel added above.
			await context.SaveChangesAsync();

			// Each sector entry runs its own FirstOrDefault query for its channel by exact name,
			// and a missing name leaves RadioChannel null instead of throwing. These five entries
			// set the symbol by key from SymbolsIds.SectorSymbolTemplateId and tell the sectors
			// apart by SymbolLabel, "1" to "5", matching the digit in Abbreviation; all seven
			// entries share OrganogramAbbreviationType 2.
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "EA 1", Name = "Einsatzabschnitt 1", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_111"), OrganogramAbbreviationType = 2, SymbolId = SymbolsIds.SectorSymbolTemplateId, SymbolLabel = "1"});
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "EA 2", Name = "Einsatzabschnitt 2", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_112"), OrganogramAbbreviationType = 2, SymbolId = SymbolsIds.SectorSymbolTemplateId, SymbolLabel = "2" });
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "EA 3", Name = "Einsatzabschnitt 3", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_113"), OrganogramAbbreviationType = 2, SymbolId = SymbolsIds.SectorSymbolTemplateId, SymbolLabel = "3" });
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "EA 4", Name = "Einsatzabschnitt 4", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_114"), OrganogramAbbreviationType = 2, SymbolId = SymbolsIds.SectorSymbolTemplateId, SymbolLabel = "4" });
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "EA 5", Name = "Einsatzabschnitt 5", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_115"), OrganogramAbbreviationType = 2, SymbolId = SymbolsIds.SectorSymbolTemplateId, SymbolLabel = "5" });
			// The two staging area entries set the Symbol navigation through a name lookup instead
			// of a SymbolId key, and they have no SymbolLabel. Both lookups hit the same symbol
			// row; as tracked queries on one context they get the same entity instance, so both
			// entries point to the same symbol.
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "BR 1",  Name = "Bereitstellungsraum 1", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_121"), Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Bereitstellungsraum"), OrganogramAbbreviationType = 2 });
			context.OrganogramAbbreviation.Add(new OrganogramAbbreviation { Abbreviation = "BR 2", Name = "Bereitstellungsraum 2", RadioChannel = context.RadioChannel.FirstOrDefault(x => x.Name == "F_122"), Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Bereitstellungsraum"), OrganogramAbbreviationType = 2 });

			// Resource types keep their staffing needs as three counts; for example LF needs 0
			// resource leaders, 1 group leader and 8 staff. The symbol is found by exact
			// SymbolName in the database, so a misspelt name quietly leaves Symbol null here. LF
			// and TLF share the "Löschgruppe" symbol.
			context.ResourceType.Add(new ResourceType { Type = "LF", Description = "Löschgruppenfahrzeug", RequiredResourceLeaderCount = 0, RequiredGroupLeaderCount = 1, RequiredStaffCount = 8, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschgruppe") });
			context.ResourceType.Add(new ResourceType { Type = "TLF", Description = "Tanklöschfahrzeug", RequiredResourceLeaderCount = 0, RequiredGroupLeaderCount = 1, RequiredStaffCount = 5, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschgruppe") });
			// The ladder uses the "Löschstaffel" symbol and needs the smallest crew of the fire
			// entries: 1 group leader and 2 staff.
			context.ResourceType.Add(new ResourceType { Type = "DL", Description = "Drehleiter", RequiredResourceLeaderCount = 0, RequiredGroupLeaderCount = 1, RequiredStaffCount = 2, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschstaffel") });
			// The platoon entry is the first with a resource leader: 1 resource leader, 3 group
			// leaders and 18 staff.
			context.ResourceType.Add(new ResourceType { Type = "LZ", Description = "Löschzug", RequiredResourceLeaderCount = 1, RequiredGroupLeaderCount = 3, RequiredStaffCount = 18, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Löschzug einer Feuerwehr") });
			// ELW 1 and TEL are the only resource types in SymbolGroup "SE_Command"; the other six
			// use "SE_Fire", though all eight have ServiceType Fire.
			context.ResourceType.Add(new ResourceType { Type = "ELW 1", Description = "Einsatzleitwagen 1", RequiredResourceLeaderCount = 1, RequiredGroupLeaderCount = 1, RequiredStaffCount = 2, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Command", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Einsatzabschnittsleitung im Einsatz") });
			context.ResourceType.Add(new ResourceType { Type = "TEL", Description = "Technische Einsatzleitung", RequiredResourceLeaderCount = 1, RequiredGroupLeaderCount = 4, RequiredStaffCount = 4, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Command", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Technische Einsatzleitung im Einsatz") });
			// FwBer and V1 share the "Verband" symbol and differ only in their counts: 4, 10 and
			// 56 against 3, 8 and 38.
			context.ResourceType.Add(new ResourceType { Type = "FwBer", Description = "Feuerwehrbereitschaft", RequiredResourceLeaderCount = 4, RequiredGroupLeaderCount = 10, RequiredStaffCount = 56, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Verband") });
			context.ResourceType.Add(new ResourceType { Type = "V1", Description = "Verband 1", RequiredResourceLeaderCount = 3, RequiredGroupLeaderCount = 8, RequiredStaffCount = 38, ServiceType = ResourceServicesEnum.Fire, SymbolGroup = "SE_Fire", Symbol = context.Symbol.FirstOrDefault(x => x.SymbolName == "Verband") });

			// Alarm details carry only a Name; nothing else is set, and no other entity in this
			// method refers to them.
			context.AlarmDetail.Add(new AlarmDetail { Name = "Feuer in Altenwohnheim" });
			context.AlarmDetail.Add(new AlarmDetail { Name = "Explosion in Chemiebetrieb" });
			context.AlarmDetail.Add(new AlarmDetail { Name = "Gefahrgutunfall auf Autobahn" });
			context.AlarmDetail.Add(new AlarmDetail { Name = "Absturz Passagiermaschine im Wohngebiet" });
			context.AlarmDetail.Add(new AlarmDetail { Name = "Flächendeckender Stromausfall" });

			// Order sets the sequence of the triage stations explicitly, 1 to 7 without gaps, so
			// sorting does not depend on insertion order or on the keys the database assigns.
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Bergungssichtung (Vorsichtung)", Order = 1 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Dekon-Sichtung", Order = 2 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Eingangssichtung Behandlungsplatz", Order = 3 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Behandlungssichtung", Order = 4 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Ausgangssichtung Behandlungsplatz", Order = 5 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Transportsichtung", Order = 6 });
			context.VictimTriageLocation.Add(new VictimTriageLocation { Name = "Eingangssichtung Krankenhaus", Order = 7 });

			// Each alarm keyword pairs a short code, which may contain spaces such as "FEU 3" or
			// "TH BAHN R3", with a longer plain-text Name.
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "FEU 3", Name = "Feuer, 3 Löschzüge" });
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "FEU 6", Name = "Feuer, 6 Löschzüge" });
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "THGXY", Name = "Technische Hilfe, größer Standard, Gefahrstoff (kein CBRN), Menschenleben in Gefahr" });
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "AUSN", Name = "Ausnahmezustand" });
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "FEU G", Name = "Feuer, größer Standard" });
			context.AlarmKeyword.Add(new AlarmKeyword { Keyword = "TH BAHN R3", Name = "Technische Hilfe im Bahnbereich, > 50 Verletzte" });

			// The glossary entries are a lookup list of their own; abbreviations such as "EL",
			// "ELW", "LF" and "TEL" match role names and resource types above, but no row here is
			// linked to them.
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ASB", Name = "Arbeiter-Samariter-Bund" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BtF", Name = "Betriebsfeuerwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BF", Name = "Berufsfeuerwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BPOL", Name = "Bundespolizei" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Bw", Name = "Bundeswehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DLRG", Name = "Deutsche Lebens-Rettungs-Gesellschaft" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DRK", Name = "Deutsches Rotes Kreuz" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "EL", Name = "Einsatzleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "EA", Name = "Einsatzabschnitt" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "EAL", Name = "Einsatzabschnittsleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Fw", Name = "Feuerwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FF", Name = "Freiwillige Feuerwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FüGr", Name = "Führungsgruppe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FüStab", Name = "Führungsstab" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "GAL", Name = "Gefahrenabwehrleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "HiOrg", Name = "Hilfsorganisation" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "JUH", Name = "Johanniter-Unfall-Hilfe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "KatSL", Name = "Katastrophenschutzleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LtS", Name = "Leitstelle" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "MHD", Name = "Malteser Hilfsdienst" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ÖEL", Name = "Örtliche Einsatzleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Pol", Name = "Polizei" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "RegE", Name = "Regieeinheit" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TEL", Name = "Technische Einsatzleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "THW", Name = "Technisches Hilfswerk" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "UEA", Name = "Untereinsatzabschnitt" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "UEAL", Name = "Untereinsatzabschnittsleitung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "WF", Name = "Werkfeuerwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "VKA", Name = "Verwaltungs-Koordinierungs-Ausschuß" });
			// A combined key "ABC / CBRN" sits next to separate "ABC" and "CBRN" entries, so a
			// search for either term can return more than one row.
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ABC / CBRN", Name = "ABC-Schutz / CBRN-Schutz" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ABC", Name = "Atomar, Biologisch, Chemisch" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "CBRN", Name = "Chemisch, Biologisch, Radiologisch, Nuklear" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LKN", Name = "Landesbetrieb für Küstenschutz, Nationalpark und Meeresschutz" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "HK", Name = "Havariekommando" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ATF", Name = "Analytische Task Force" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TUIS", Name = "Transport-Unfall-Informations- und Hilfeleistungssystem" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BBK", Name = "Bundesamt für Bevölkerungsschutz und Katastrophenhilfe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "GMLZ", Name = "Gemeinsames Melde- und Lagezentrum" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Bs", Name = "Brandschutz" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "B", Name = "Bergung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Bt", Name = "Betreuung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Dekon", Name = "Dekontamination" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DekonG", Name = "Dekontamination von Gerät" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DekonP", Name = "Dekontamination von Personen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DekonV", Name = "Dekontamination von Verletzten" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Erk", Name = "Erkundung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Fü", Name = "Führung (auch: Führer)" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "IuK", Name = "Information und Kommunikation" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Inst", Name = "Instandhaltung, Instandsetzung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Log", Name = "Logistik" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "MTF", Name = "Medizinische Task Force" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "PSNV", Name = "Psychosoziale Notfallversorgung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Rett", Name = "Retten / Rettung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "RD", Name = "Rettungsdienst" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "San", Name = "Sanitätswesen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TH", Name = "Technische Hilfeleistung / Technische Hilfe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Vers", Name = "Versorgung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Verpfl", Name = "Verpflegung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Vet",  Name = "Veterinärwesen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Wrett",  Name = "Wasserrettung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "WRZ",  Name = "Wasserrettungszug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BrB",  Name = "Brückenbau" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "E",  Name = "Elektroversorgung" });
			// Like the sector entries "EA 1" to "EA 5", these abbreviations contain a space, so
			// exact matching has to keep it.
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "B 1", Name = "1. Bergungsgruppe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "B 2", Name = "2. Bergungsgruppe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FK", Name = "Führung und Kommunikation" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FZ", Name = "Fachzug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "I", Name = "Infrastruktur" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "O", Name = "Ortung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Ö", Name = "Ölschaden" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "R", Name = "Räumen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "SEEBA", Name = "Schnelleinsatzeinheit für Bergungseinsätze im Ausland" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TZ", Name = "Technischer Zug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TW", Name = "Trinkwasserversorgung" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "W", Name = "Wassergefahren" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "WP", Name = "Wasserschaden / Pumpen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Tr", Name = "Trupp" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "St", Name = "Staffel" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Gr", Name = "Gruppe" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Z", Name = "Zug" });
			// "LZ" also appears as a ResourceType code above; the two rows are stored in separate
			// sets and neither refers to the other.
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LZ", Name = "Löschzug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Ber", Name = "Bereitschaft (Verband I)" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Abt", Name = "Abteilung (Verband 2)" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "SEG", Name = "Schnell-Einsatz-Gruppe für Rettungs-/Sanitätswesen un" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Gde", Name = "Gemeinde" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Bez", Name = "Bezirk" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BRD", Name = "Bundesrepublik Deutschland" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "EU", Name = "Europäische Union" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TrFü", Name = "Truppführer" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "GrFü", Name = "Gruppenführer" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ZFü", Name = "Zugführer" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BerFü", Name = "Führer einer Bereitschaft (Verband 1)" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Ltr", Name = "Leiter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ELtr", Name = "Einsatzleiter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "EALtr", Name = "Einsatzabschnittsleiter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ÖELtr", Name = "Örtlicher Einsatzleiter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TELtr", Name = "Technischer Einsatzleiter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "NA", Name = "Notarzt" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LNA", Name = "Leitender Notarzt" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "OrgL", Name = "Organisatorischer Leiter Rettungsdienst" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "HVB", Name = "Hauptverwaltungsbeamter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LtrGA", Name = "Leiter Gefahrenabwehr" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "BvD", Name = "Brandmeister vom Dienst" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Fz", Name = "Fahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Kfz", Name = "Kraftfahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Anh", Name = "Anhänger" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "Krad", Name = "Kraftrad" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ELW", Name = "Einsatzleitwagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TM", Name = "Teleskopmast" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "LF", Name = "Löschgruppenfahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "TLF", Name = "Tanklöschfahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "DLK", Name = "Drehleiter mit Korb" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "GW", Name = "Gerätewagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "FwK", Name = "Feuerwehrkran" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "WLF", Name = "Wechselladerfahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "AB", Name = "Abrollbehälter" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "RTB", Name = "Rettungsboot" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "RTW", Name = "Rettungswagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "GRTW", Name = "Großraumrettungswagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "RTH", Name = "Rettungshubschrauber" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "NAW", Name = "Notarztwagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "NEF", Name = "Notarzteinsatzfahrzeug" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "KTW", Name = "Krankentransportwagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "KTW-4", Name = "Krankentransportwagen 4 Tragen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ArztTrKW", Name = "Arzttruppkraftwagen" });
			context.AbbreviationDescription.Add(new AbbreviationDescription { Abbreviation = "ZMZ", Name = "Zivil-militärische Zusammenarbeit" });

			// Each message type fixes the defaults a message of that kind starts with: priority,
			// direction, transport way, status, accuracy and color. All eight use Accuracy Exact;
			// only Nachforderung and Eilmeldung get High priority.
			context.MessageTypes.Add(new MessageType { Name = "Auftrag", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Outgoing, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Blue });
			context.MessageTypes.Add(new MessageType { Name = "Anfrage", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Outgoing, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Yellow });
			context.MessageTypes.Add(new MessageType { Name = "Nachforderung", Priority = MessagePriorityEnum.High, Direction = MessageDirectionEnum.Outgoing, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Red });
			context.MessageTypes.Add(new MessageType { Name = "Eilmeldung", Priority = MessagePriorityEnum.High, Direction = MessageDirectionEnum.Outgoing, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Orange });
			// Gesprächsnotiz and ETB Eintrag are the only types that start as Completed; both are
			// incoming and come by radio or in person, not by email.
			context.MessageTypes.Add(new MessageType { Name = "Gesprächsnotiz", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Incoming, TransportWay = MessageTransportWayEnum.Radio, Status = MessageStatusEnum.Completed, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Green });
			context.MessageTypes.Add(new MessageType { Name = "ETB Eintrag", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Incoming, TransportWay = MessageTransportWayEnum.Verbal, Status = MessageStatusEnum.Completed, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Gray });
			// Lagemeldung is incoming like the two types above but starts Open and arrives by
			// email; it shares the color Blue with Auftrag.
			context.MessageTypes.Add(new MessageType { Name = "Lagemeldung", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Incoming, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Blue });
			// Sonstiges uses the same outgoing email defaults as Auftrag and Anfrage and differs
			// only in its color, Black.
			context.MessageTypes.Add(new MessageType { Name = "Sonstiges", Priority = MessagePriorityEnum.Normal, Direction = MessageDirectionEnum.Outgoing, TransportWay = MessageTransportWayEnum.Email, Status = MessageStatusEnum.Open, Accuracy = MessageAccuracyEnum.Exact, Color = BasicColorEnum.Black });

			// One predefined message text is seeded; only Text is set.
			context.PredefinedMessage.Add(new PredefinedMessage { Text = "Einsatzleitung funk- und einsatzbereit"});

			// Commits everything added since the radio channel save, from the organogram entries
			// to the predefined message, in one batch. If this save fails, the symbols, roles and
			// radio channels saved earlier stay in the database, and running the method again
			// inserts them a second time because nothing checks for existing rows.
			await context.SaveChangesAsync();
		}
	}
}
