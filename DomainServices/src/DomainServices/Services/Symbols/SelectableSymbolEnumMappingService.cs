/*
 * Translates between three category vocabularies: raw symbol categories, selectable symbol
 * categories and resource services. Two static tables map each symbol category forward. The
 * constructor builds the reverse and cross maps from those tables by grouping on values, and
 * builds translated display names for the selectable categories. Because every derived map is
 * computed once, at construction, it reflects the static tables only as they stood then.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Symbols;

namespace DomainServices.Services.Symbols;

public class SelectableSymbolEnumMappingService : ISelectableSymbolEnumMappingService
{
	/// <summary>
	/// Several symbol categories share MappingEntity, so reversing this table yields multi-element
	/// arrays. Example: MappingEntity maps back to Ambulancy_Symbol, Medical_Alert_Symbol and
	/// Additional_Symbol.
	/// </summary>
	private static Dictionary<SymbolCategoryEnum, SelectableSymbolCategoryEnum> symbolCategory_To_SelectableSymbolCategory = new Dictionary<SymbolCategoryEnum, SelectableSymbolCategoryEnum>
	{
		{
			SymbolCategoryEnum.ABC_Symbol,
			SelectableSymbolCategoryEnum.ABC
		},
		{
			SymbolCategoryEnum.Fire,
			SelectableSymbolCategoryEnum.Fire
		},
		{
			SymbolCategoryEnum.Police,
			SelectableSymbolCategoryEnum.Police
		},
		{
			SymbolCategoryEnum.Rescue_Symbol,
			SelectableSymbolCategoryEnum.Rescue
		},
		{
			SymbolCategoryEnum.Logistics_Symbol,
			SelectableSymbolCategoryEnum.Logistics
		},
		{
			SymbolCategoryEnum.Ambulancy_Symbol,
			SelectableSymbolCategoryEnum.MappingEntity
		},
		{
			SymbolCategoryEnum.F_Symbol,
			SelectableSymbolCategoryEnum.F_Symbol
		},
		{
			SymbolCategoryEnum.Medical_Alert_Symbol,
			SelectableSymbolCategoryEnum.MappingEntity
		},
		{
			SymbolCategoryEnum.Medical_Symbol,
			SelectableSymbolCategoryEnum.Medical
		},
		{
			SymbolCategoryEnum.Subsidiary_Symbol,
			SelectableSymbolCategoryEnum.Subsidiary
		},
		{
			SymbolCategoryEnum.Additional_Symbol,
			SelectableSymbolCategoryEnum.MappingEntity
		},
		{
			SymbolCategoryEnum.Task_Symbol,
			SelectableSymbolCategoryEnum.Task
		},
		{
			SymbolCategoryEnum.Start_Symbol,
			SelectableSymbolCategoryEnum.Start
		},
		{
			SymbolCategoryEnum.None,
			SelectableSymbolCategoryEnum.None
		}
	};

	/// <summary>
	/// Has no entry for Task_Symbol or Start_Symbol. Six symbol categories collapse onto Medical.
	/// </summary>
	private static Dictionary<SymbolCategoryEnum, ResourceServicesEnum> symbolCategory_To_ResourceService = new Dictionary<SymbolCategoryEnum, ResourceServicesEnum>
	{
		{
			SymbolCategoryEnum.ABC_Symbol,
			ResourceServicesEnum.ABC
		},
		{
			SymbolCategoryEnum.Fire,
			ResourceServicesEnum.Fire
		},
		{
			SymbolCategoryEnum.Police,
			ResourceServicesEnum.Police
		},
		{
			SymbolCategoryEnum.Rescue_Symbol,
			ResourceServicesEnum.Rescue
		},
		{
			SymbolCategoryEnum.Logistics_Symbol,
			ResourceServicesEnum.Logistics
		},
		{
			SymbolCategoryEnum.Ambulancy_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.F_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.Medical_Alert_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.Medical_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.Subsidiary_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.Additional_Symbol,
			ResourceServicesEnum.Medical
		},
		{
			SymbolCategoryEnum.None,
			ResourceServicesEnum.None
		}
	};

	/// <summary>
	/// Exposes the static instance itself, so any change made through this property is seen by
	/// every instance.
	/// </summary>
	public Dictionary<SymbolCategoryEnum, SelectableSymbolCategoryEnum> SymbolCategory_To_SelectableSymbolCategory => symbolCategory_To_SelectableSymbolCategory;

	public Dictionary<SymbolCategoryEnum, ResourceServicesEnum> SymbolCategory_To_ResourceService => symbolCategory_To_ResourceService;

	public Dictionary<ResourceServicesEnum, SymbolCategoryEnum[]> ResourceServices_To_SymbolCategory { get; private set; }

	public Dictionary<SelectableSymbolCategoryEnum, SymbolCategoryEnum[]> SelectableSymbolCategory_To_SymbolCategory { get; private set; }

	public Dictionary<ResourceServicesEnum, SelectableSymbolCategoryEnum[]> ResourceServices_To_SelectableSymbolCategory { get; private set; }

	public Dictionary<SelectableSymbolCategoryEnum, ResourceServicesEnum[]> SelectableSymbolCategory_To_ResourceServices { get; private set; }

	public Dictionary<SelectableSymbolCategoryEnum, string> SelectableSymbolCategory_To_TranslatedName { get; private set; }

	public SelectableSymbolEnumMappingService(ILocalizationProvider localizationProvider)
	{
		// Looks up each selectable category's name through the localization provider once, here.
		// Later locale changes are not reflected.
		SelectableSymbolCategory_To_TranslatedName = EnumHelper.GetEnumValues<SelectableSymbolCategoryEnum>().Select((SelectableSymbolCategoryEnum ssc) => new
		{
			EnumValue = ssc,
			TranslatedName = localizationProvider.GetLocalizedValueFromList(EnumHelper.GetTranslationKey(ssc))
		}).ToDictionary(ssc => ssc.EnumValue, ssc => ssc.TranslatedName);
		// Reverses the resource table. Medical becomes an array of six symbol categories, and None
		// becomes [None].
		ResourceServices_To_SymbolCategory = SwapKeyWithValues(SymbolCategory_To_ResourceService);
		SelectableSymbolCategory_To_SymbolCategory = SwapKeyWithValues(SymbolCategory_To_SelectableSymbolCategory);
		// Chains resource service to symbol categories to selectable categories, dropping
		// duplicates. For Medical, the six symbol categories reduce to four distinct values:
		// MappingEntity, F_Symbol, Medical and Subsidiary.
		ResourceServices_To_SelectableSymbolCategory = ResourceServices_To_SymbolCategory.Select((KeyValuePair<ResourceServicesEnum, SymbolCategoryEnum[]> mapping) => new
		{
			Key = mapping.Key,
			Value = mapping.Value.Where((SymbolCategoryEnum v) => SymbolCategory_To_SelectableSymbolCategory.ContainsKey(v)).Select((SymbolCategoryEnum v) => SymbolCategory_To_SelectableSymbolCategory[v])
				.Distinct()
		}).ToDictionary(mapping => mapping.Key, mapping => mapping.Value.ToArray());
		// The ContainsKey filter drops symbol categories that have no resource entry. As a result,
		// Task and Start end up mapped to empty arrays here.
		SelectableSymbolCategory_To_ResourceServices = SelectableSymbolCategory_To_SymbolCategory.Select((KeyValuePair<SelectableSymbolCategoryEnum, SymbolCategoryEnum[]> mapping) => new
		{
			Key = mapping.Key,
			Value = mapping.Value.Where((SymbolCategoryEnum v) => SymbolCategory_To_ResourceService.ContainsKey(v)).Select((SymbolCategoryEnum v) => SymbolCategory_To_ResourceService[v])
				.Distinct()
		}).ToDictionary(mapping => mapping.Key, mapping => mapping.Value.ToArray());
	}

	public ResourceServicesEnum GetResourceServiceWithFallback(SymbolCategoryEnum symbolCategory)
	{
		// Unmapped categories such as Task_Symbol, or any value not in the table, fall back to
		// None instead of throwing.
		return symbolCategory_To_ResourceService.TryGetValue(symbolCategory, out var value) ? value : ResourceServicesEnum.None;
	}

	public SelectableSymbolCategoryEnum GetSRCategoryEnumForSelectableSymbolResourceServices(ResourceServicesEnum resourceService)
	{
		// A resource service with no entry yields None. A service with several selectable
		// categories, such as Medical, yields only the first element, which depends on the source
		// dictionary's enumeration order.
		return ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(resourceService)?.FirstOrDefault() ?? SelectableSymbolCategoryEnum.None;
	}

	/// <summary>
	/// Each distinct source value becomes a key, whose array holds every source key that mapped to
	/// it. Array order follows the source's enumeration order, because GroupBy keeps first-seen
	/// order.
	/// </summary>
	private Dictionary<TValue, TKey[]> SwapKeyWithValues<TKey, TValue>(IDictionary<TKey, TValue> source)
	{
		return source.Select(s => new
			{
				SourceKey = s.Key,
				SourceValue = s.Value
			}).GroupBy(s => s.SourceValue)
			.ToDictionary(group => group.Key, group => group.Select(groupElement => groupElement.SourceKey).ToArray());
	}
}
