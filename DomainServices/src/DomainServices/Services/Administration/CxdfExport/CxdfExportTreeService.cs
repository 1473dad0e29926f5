/*
 * Builds the trees of selectable items shown for administrative data export and for database
 * reset, each returned as a CxdfExportTreeContract whose Data holds one top-level node per admin
 * category. A top-level node sets only ImportCategory; its Children are section nodes that set
 * both ImportSection and the same ImportCategory, and some sections get their own Children from
 * the injected item service. GetExportTree assembles eight categories through the private
 * per-category helpers, while GetResetDbTree builds a smaller tree of four categories inline. The
 * class keeps no state of its own, and every service call is awaited one at a time in the order
 * the nodes are written.
 */
using Common.Enums;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.CxdfExport;

namespace DomainServices.Services.Administration.CxdfExport;

/// <summary>
/// The injected item service is the only dependency and supplies every leaf list; this class only
/// decides which sections exist, their order and which of them get leaves.
/// </summary>
internal class CxdfExportTreeService(ICxdfExportTreeItemService cxdfExportTreeItemService) : ICxdfExportTreeService
{
    /// <summary>
    /// Each helper is awaited inside the collection initializer, so categories are fetched
    /// sequentially and appear in Data in the written order: Dictionaries, Resources, Victims,
    /// TacticalMap, UserAdministration, ActiveDirectory, CategoriesAndTypes, Application.
    /// </summary>
    public async Task<CxdfExportTreeContract> GetExportTree()
    {
        var cxdfExportTreeContract = new CxdfExportTreeContract();
        var nodes = new List<CxdfExportTreeItemContract>
        {
            new()
            {
                // Every helper receives the same category as its parent node and stamps it onto
                // each section it creates, so a section's ImportCategory always matches the
                // top-level node it sits under.
                ImportCategory = AdminCategoryEnum.Dictionaries, Children = await GetDictionaresExportTreeNode(AdminCategoryEnum.Dictionaries)
            },
            new()
            {
                ImportCategory = AdminCategoryEnum.Resources, Children = await GetResourcesExportTreeNode(AdminCategoryEnum.Resources)
            },
            new() { ImportCategory = AdminCategoryEnum.Victims, Children = await GetVictimsExportTreeNode(AdminCategoryEnum.Victims) },
            new()
            {
                ImportCategory = AdminCategoryEnum.TacticalMap, Children = await GetTacticalMapExportTreeNode(AdminCategoryEnum.TacticalMap)
            },
            new()
            {
                ImportCategory = AdminCategoryEnum.UserAdministration,
                Children = await GetUserAdministrationExportTreeNode(AdminCategoryEnum.UserAdministration)
            },
            new()
            {
                ImportCategory = AdminCategoryEnum.ActiveDirectory,
                Children = await GetActiveDirectoryExportTreeNode(AdminCategoryEnum.ActiveDirectory)
            },
            new()
            {
                ImportCategory = AdminCategoryEnum.CategoriesAndTypes,
                Children = await GetCategoriesAndTypesExportTreeNode(AdminCategoryEnum.CategoriesAndTypes)
            },
            new() { ImportCategory = AdminCategoryEnum.Application, Children = await GetApplicationExportTreeNode(AdminCategoryEnum.Application) }
        };

        // Data is assigned only after all eight helpers have finished; an exception from any
        // service call propagates out of the await and no partial tree is returned.
        cxdfExportTreeContract.Data = nodes;
        return cxdfExportTreeContract;
    }

    /// <summary>
    /// Returns two fixed sections, Alarms and AvlCommon, with no children. The method contains no
    /// await, so the task it returns is already completed. The reset tree lists these two plus
    /// ReportableEvents, which this export branch does not include.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetApplicationExportTreeNode(AdminCategoryEnum application)
    {
        return
        [
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.Alarms, ImportCategory = application },
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.AvlCommon, ImportCategory = application },
        ];
    }

    /// <summary>
    /// Builds the reset tree with four categories, each listing only some of the sections the
    /// export tree offers: Dictionaries has only Reports, TacticalMap has only ArcGisAccount,
    /// UserAdministration has Users and DataAdministrator, and Application has three leafless
    /// sections. Each list capacity equals the number of items written into it.
    /// </summary>
    public async Task<CxdfExportTreeContract> GetResetDbTree()
    {
        var cxdfExportTreeContract = new CxdfExportTreeContract
        {
            Data = new List<CxdfExportTreeItemContract>(capacity: 4)
            {
                new()
                {
                    // The Reports and ArcGisAccount leaves come from the same service calls the
                    // export helpers use, so under these sections the reset tree shows the same
                    // entries as the export tree.
                    ImportCategory = AdminCategoryEnum.Dictionaries,
                    Children = new List<CxdfExportTreeItemContract>(capacity: 1)
                    {
                        new() { ImportSection = ExportItemEnum.Reports, ImportCategory = AdminCategoryEnum.Dictionaries, Children = await cxdfExportTreeItemService.GetReports() }
                    }
                },
                new()
                {
                    ImportCategory = AdminCategoryEnum.TacticalMap,
                    Children = new List<CxdfExportTreeItemContract>(capacity: 1)
                    {
                        new() { ImportSection = ExportItemEnum.ArcGisAccount, ImportCategory = AdminCategoryEnum.TacticalMap, Children = await cxdfExportTreeItemService.GetArcgisAccounts() }
                    }
                },
                new()
                {
                    ImportCategory = AdminCategoryEnum.UserAdministration,
                    Children = new List<CxdfExportTreeItemContract>(capacity: 2)
                    {
                        new()
                        {
                            // localOnly is true only in the reset tree; the export tree passes
                            // false for the same two user lookups. fetchAdminUsers false lists
                            // ordinary users and true lists data administrators, which splits them
                            // under the Users and DataAdministrator sections.
                            ImportSection = ExportItemEnum.Users, ImportCategory = AdminCategoryEnum.UserAdministration, Children = await cxdfExportTreeItemService.GetUsersExportTreeNode(fetchAdminUsers: false, localOnly: true)
                        },
                        new()
                        {
                            ImportSection = ExportItemEnum.DataAdministrator, ImportCategory = AdminCategoryEnum.UserAdministration, Children = await cxdfExportTreeItemService.GetUsersExportTreeNode(fetchAdminUsers: true, localOnly: true)
                        }
                    }
                },
                new()
                {
                    ImportCategory = AdminCategoryEnum.Application,
                    Children = new List<CxdfExportTreeItemContract>(capacity: 3)
                    {
                        new() { ImportSection = ExportItemEnum.Alarms, ImportCategory = AdminCategoryEnum.Application },
                        new() { ImportSection = ExportItemEnum.AvlCommon, ImportCategory = AdminCategoryEnum.Application },
                        new() { ImportSection = ExportItemEnum.ReportableEvents, ImportCategory = AdminCategoryEnum.Application }
                    }
                }
            }
        };
        // Unlike GetExportTree, Data is set in the object initializer, but all awaits inside it
        // still complete before the contract is returned.
        return cxdfExportTreeContract;
    }

    /// <summary>
    /// Produces one CustomObjectCategoriesAndTypes section whose children merge two service lists.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetCategoriesAndTypesExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var item = new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.CustomObjectCategoriesAndTypes, ImportCategory = importCategoryEnum };
        // Categories are fetched before types, and that order is kept in the merged list.
        var categoryNodes = await cxdfExportTreeItemService.GetCategoriesExportNode();
        var typeNodes = await cxdfExportTreeItemService.GetTypesExportNode();
        // Children is created only when at least one list has entries; when both are empty it
        // keeps whatever the contract's default is instead of becoming an empty list. Example: two
        // categories and three types give five children, the two categories first.
        if (categoryNodes.Count > 0 || typeNodes.Count > 0)
        {
            // A fresh list is needed here because AddRange requires an existing list to append to.
            item.Children = [];
            item.Children.AddRange(categoryNodes);
            item.Children.AddRange(typeNodes);
        }

        // The helper always returns exactly one section, whether or not it has children.
        return [item];
    }

    /// <summary>
    /// Returns two fixed sections, ADCredentialType and ADServers, with no children and no service
    /// calls.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetActiveDirectoryExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        return
        [
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ADCredentialType, ImportCategory = importCategoryEnum },
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ADServers, ImportCategory = importCategoryEnum },
        ];
    }

    /// <summary>
    /// Returns five sections in order: Users, DataAdministrator, Roles, EquipmentStatus and
    /// DepartmentStation. All but EquipmentStatus get children from the item service.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetUserAdministrationExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var list = new List<CxdfExportTreeItemContract>();
        list.Add(new CxdfExportTreeItemContract()
        {
            ImportSection = ExportItemEnum.Users,
            Children = await cxdfExportTreeItemService.GetUsersExportTreeNode(fetchAdminUsers: false, localOnly: false),
            ImportCategory = importCategoryEnum
        });
        list.Add(new CxdfExportTreeItemContract()
        {
            ImportSection = ExportItemEnum.DataAdministrator,
            Children = await cxdfExportTreeItemService.GetUsersExportTreeNode(fetchAdminUsers: true, localOnly: false),
            ImportCategory = importCategoryEnum
        });
        // Roles children come from a separate service call that takes no parameters.
        list.Add(new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.Roles, Children = await cxdfExportTreeItemService.GetRolesExportTreeNode(), ImportCategory = importCategoryEnum });
        // EquipmentStatus is listed as a selectable section but is never given child entries.
        list.Add(new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.EquipmentStatus, ImportCategory = importCategoryEnum });
        list.Add(new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.DepartmentStation, Children = await cxdfExportTreeItemService.GetDepartmentStationsExportTreeNode(), ImportCategory = importCategoryEnum
        });

        return list;
    }

    /// <summary>
    /// Returns three sections; only ArcGisAccount gets children, loaded through the same
    /// GetArcgisAccounts call the reset tree uses, while ArcgisBrowserStyles and LocationBookmarks
    /// have none.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetTacticalMapExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var list = new List<CxdfExportTreeItemContract>
        {
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ArcgisBrowserStyles, ImportCategory = importCategoryEnum },
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.LocationBookmarks, ImportCategory = importCategoryEnum },
            new CxdfExportTreeItemContract
            {
                ImportSection = ExportItemEnum.ArcGisAccount, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetArcgisAccounts()
            }
        };

        return list;
    }

    /// <summary>
    /// Returns four sections in order: ResourcesTruckGroups, ResourcesTypes, ResourcesTrucks and
    /// ResourcePositionHistories.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetResourcesExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var list = new List<CxdfExportTreeItemContract>();
        list.Add(
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ResourcesTruckGroups, ImportCategory = importCategoryEnum }
        );
        // ResourcesTypes is the only resource section whose children are loaded, through
        // GetTypesOfResourcesExportNode.
        list.Add(
            new CxdfExportTreeItemContract
            {
                Children = await cxdfExportTreeItemService.GetTypesOfResourcesExportNode(),
                ImportSection = ExportItemEnum.ResourcesTypes, ImportCategory = importCategoryEnum
            }
        );
        list.Add(
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ResourcesTrucks, ImportCategory = importCategoryEnum }
        );
        list.Add(
            new CxdfExportTreeItemContract { ImportSection = ExportItemEnum.ResourcePositionHistories, ImportCategory = importCategoryEnum }
        );

        return list;
    }

    /// <summary>
    /// Returns four sections: MedicFacilities and VictimTriageLocations with children loaded from
    /// the item service, then Observations and Diagnosis with none.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetVictimsExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var list = new List<CxdfExportTreeItemContract>();
        // MedicFacilities children are loaded through GetHospitalsExportTreeNode.
        list.Add(
            new CxdfExportTreeItemContract
                { Children = await cxdfExportTreeItemService.GetHospitalsExportTreeNode(), ImportCategory = importCategoryEnum, ImportSection = ExportItemEnum.MedicFacilities }
        );
        list.Add(
            new CxdfExportTreeItemContract
            {
                Children = await cxdfExportTreeItemService.GetVictimTriageLocationsExportNode(), ImportCategory = importCategoryEnum, ImportSection = ExportItemEnum.VictimTriageLocations
            }
        );
        list.Add(new CxdfExportTreeItemContract { ImportCategory = importCategoryEnum, ImportSection = ExportItemEnum.Observations });
        list.Add(new CxdfExportTreeItemContract { ImportCategory = importCategoryEnum, ImportSection = ExportItemEnum.Diagnosis });

        return list;
    }

    /// <summary>
    /// Returns fourteen sections, each with children from its own service call, awaited one after
    /// another in list order: Reports, MessageType, JobType, PredefineMessage, AlarmDetail,
    /// MissionAbbreviation, RadioChannel, CommunicationMethods, SectionAbbreviation, Abbreviations,
    /// MissionPriority, Districts, SpecialEquipments and SymbolBuilder.
    /// </summary>
    private async Task<List<CxdfExportTreeItemContract>> GetDictionaresExportTreeNode(AdminCategoryEnum importCategoryEnum)
    {
        var list = new List<CxdfExportTreeItemContract>();
        // The Reports leaves come from GetReports, the same call the reset tree's Dictionaries
        // branch makes.
        var cxdfExportTreeItemContractreports = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.Reports, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetReports()
        };
        list.Add(cxdfExportTreeItemContractreports);

        var cxdfExportTreeItemContract = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.MessageType, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetMessageTypes()
        };
        list.Add(cxdfExportTreeItemContract);

        // JobType children come from GetMessageSubTypes, not from a call named after job types.
        var cxdfExportTreeItemContract1 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.JobType, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetMessageSubTypes()
        };
        list.Add(cxdfExportTreeItemContract1);

        var cxdfExportTreeItemContract2 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.PredefineMessage, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetPredefinedMessages()
        };
        list.Add(cxdfExportTreeItemContract2);


        var cxdfExportTreeItemContract3 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.AlarmDetail, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetAlarmDetails()
        };
        list.Add(cxdfExportTreeItemContract3);

        var cxdfExportTreeItemContract4 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.MissionAbbreviation, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetMissionAbbreviations()
        };
        list.Add(cxdfExportTreeItemContract4);

        var cxdfExportTreeItemContract5 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.RadioChannel, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetRadioChannels()
        };
        list.Add(cxdfExportTreeItemContract5);

        // CommunicationMethods children come from GetCommunicationDevices.
        var cxdfExportTreeItemContract6 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.CommunicationMethods, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetCommunicationDevices()
        };
        list.Add(cxdfExportTreeItemContract6);

        var cxdfExportTreeItemContract7 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.SectionAbbreviation, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetSectionAbbreviations()
        };
        list.Add(cxdfExportTreeItemContract7);

        var cxdfExportTreeItemContract8 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.Abbreviations, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetAbbreviations()
        };
        list.Add(cxdfExportTreeItemContract8);

        var cxdfExportTreeItemContract9 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.MissionPriority, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetMissionPriority()
        };
        list.Add(cxdfExportTreeItemContract9);

        var cxdfExportTreeItemContract10 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.Districts, ImportCategory = importCategoryEnum, Children = await cxdfExportTreeItemService.GetDistricts()
        };
        list.Add(cxdfExportTreeItemContract10);

        var cxdfExportTreeItemContract11 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.SpecialEquipments, ImportCategory = importCategoryEnum,
            Children = await cxdfExportTreeItemService.GetSpecialEquipments()
        };
        list.Add(cxdfExportTreeItemContract11);

        // SymbolBuilder children come from GetSymbolBuilderChildNodes, and this section is the
        // last one in the Dictionaries list.
        var cxdfExportTreeItemContract12 = new CxdfExportTreeItemContract
        {
            ImportSection = ExportItemEnum.SymbolBuilder, Children = await cxdfExportTreeItemService.GetSymbolBuilderChildNodes(),
            ImportCategory = importCategoryEnum
        };
        list.Add(cxdfExportTreeItemContract12);

        // The list is returned with every section filled in, because each child call was awaited
        // before its node was added.
        return list;
    }
}
