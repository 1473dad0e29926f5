/*
 * Reads, renders and changes map symbols. Read methods build Entity Framework queries over the
 * symbol and landmark type repositories and project them into contracts. Image requests load one
 * non-deleted symbol by id or predefined code and hand it to GetImageBytes, which may draw a text
 * label over the stored picture using a system font. Add, AddRange and Edit open a shared data
 * context scope and pass the work to the synchronization subservice. CreateGetAllQuery is the
 * common name-ordered base query for unique values and export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Services.ObjectManagement;
using Common;
using Common.Enums;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using DomainModel.Common.Entities.Abstractions;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Common;
using MiviZo.SymbolBuilder.Contracts;
using SymbolContract = DomainServices.Contracts.Map.Symbol.SymbolContract;
using SixLabors.Fonts;
using SixLabors.ImageSharp.Drawing.Processing;

namespace DomainServices.Services.Symbols;

public class SymbolService(
    IRepository<Symbol> symbolRepository,
    ISymbolSynchronizationSubservice synchronizationSubservice,
    IRepository<LandmarkObjectType> landmarkObjectTypeRepository,
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    ILocalizationProvider localizationProvider,
    ISymbolWithLabelSubservice symbolWithLabelService
) : ISymbolService
{
    /// <summary>
    /// Font families tried in this order when the font named in the label parameters is not
    /// installed.
    /// </summary>
    private static readonly string[] FontFallbacks =
    {
        "Arial",
        "Liberation Sans",
        "DejaVu Sans",
        "FreeSans",
        "Noto Sans",
        "Helvetica",
        "Verdana",
        "Tahoma"
    };

    public bool Any(Guid id)
    {
        // Deleted symbols also count here, because DeleteDate is not checked.
        return symbolRepository.Any(x => x.Id == id);
    }
    public async Task<Guid?> GetDefaultForImport()
    {
        // Looks the symbol up by Consts.DefaultName without checking DeleteDate, and returns null
        // when no symbol has that name.
        return (await symbolRepository.GetFirstOrDefaultAsync(a => a.SymbolName == Consts.DefaultName))?.Id;
    }

    public GetCategoryContract GetCategory()
    {
        return new GetCategoryContract
        {
            Category = symbolRepository.GetMany(x=> x.Id != null).Select(s => s.SymbolCategoryEnum).Distinct().Select(a => new EnumContract<SymbolCategoryEnum>(a)).ToList()
        };
    }

    public async Task<byte[]?> GetImageById(Guid id, string label)
    {
        var symbol = await symbolRepository.GetFirstOrDefaultAsync(a => a.Id == id && a.DeleteDate == null);
        // A missing or deleted symbol gives a null symbol, so the result is null.
        return GetImageBytes(symbol, label);
    }

    public async Task<byte[]> GetImageAsyncByCode(PredefinedSymbolEnum predefinedSymbolEnum, string label)
    {
        var symbol = await symbolRepository.GetFirstOrDefaultAsync(x => x.PredefinedSymbol == predefinedSymbolEnum && x.DeleteDate == null);
        return GetImageBytes(symbol, label);
    }

    public async Task<GetSymbolsContract?> GetSymbols()
    {
        return await GetSymbols(new GetSymbolsSearchContract());
    }

    /// <summary>
    /// A null search contract behaves like an empty one: no name filter, category None and no
    /// renderer filter.
    /// </summary>
    public async Task<GetSymbolsContract?> GetSymbols(GetSymbolsSearchContract getSymbolsSearchContract)
    {
        var searchPhrase = getSymbolsSearchContract?.Name ?? string.Empty;
        var category = getSymbolsSearchContract?.Category ?? SymbolCategoryEnum.None;
        var symbolRendererFilter = getSymbolsSearchContract?.SymbolRenderers;

        // The single category is wrapped in a list; with the default None it turns the category
        // filter off in GetSymbolEntities.
        return await GetSymbolEntities(searchPhrase, new List<SymbolCategoryEnum> { category }, symbolRendererFilter, getSymbolsSearchContract?.ShowOnlyResourceServicesSymbols ?? false);

    }

    public async Task<GetSymbolsContract> GetSymbolsForManyCategories(string name, IEnumerable<SymbolCategoryEnum> categories, IEnumerable<SymbolRendererEnum>? symbolRendererFilter = null, bool showOnlyResourceServicesSymbols = false)
    {
        return await GetSymbolEntities(name, categories, symbolRendererFilter, showOnlyResourceServicesSymbols);
    }

    /// <summary>
    /// Starts from an always-true predicate and chains each active filter onto it with And, so the
    /// query only grows when a criterion is given.
    /// </summary>
    private async Task<GetSymbolsContract> GetSymbolEntities(string name, IEnumerable<SymbolCategoryEnum> categories, IEnumerable<SymbolRendererEnum>? symbolRendererFilter = null, bool showOnlyResourceServicesSymbols = false)
    {
        Expression<Func<Symbol, bool>> query = symbol => true;
        // Deleted, mission and predefined symbols are always left out of search results.
        query = query.And(symbol => symbol.DeleteDate == null);
        query = query.And(symbol => !symbol.IsMissionSymbol);
        query = query.And(symbol => symbol.PredefinedSymbol == null);

        if (!string.IsNullOrEmpty(name))
        {
            // Both sides are lowercased, so the name match ignores case. For example, "pump"
            // matches "Water Pump".
            query = query.And(symbol => symbol.SymbolName.ToLower().Contains(name.ToLower()));
        }

        // If the list is null or empty, or contains None anywhere, no category filter is added;
        // None acts as "all categories".
        if (categories?.Any() == true && !categories.Contains(SymbolCategoryEnum.None))
        {
            query = query.And(symbol => categories.Contains(symbol.SymbolCategoryEnum));
        }
        
        if (showOnlyResourceServicesSymbols)
        {
            // This can be combined with the category filter above, and then a symbol must pass
            // both.
            query = query.And(symbol => SymbolCategoryEnumHelper.GetResourceServicesCategories().Contains(symbol.SymbolCategoryEnum));
        }

        if (symbolRendererFilter?.Any() == true)
        {
            query = query.And(symbol => symbolRendererFilter.Contains(symbol.SymbolRenderer));
        }

        // The projection runs in the query, so only the listed columns are read.
        var symbols = await symbolRepository.GetMany(query)
            .Select(x => new SymbolContract
            {
                Id = x.Id,
                Image = x.Image,
                SymbolCategoryEnum = x.SymbolCategoryEnum,
                SymbolName = x.SymbolName,
                PredefinedSymbolCodeEnum = x.PredefinedSymbol,
                IsLabelAllowed = x.HasLabel,
                SymbolRendererEnum = x.SymbolRenderer,
                IsResourceBaseSymbol = x.IsResourceBaseSymbol
            })
            .ToListAsync();

        return new GetSymbolsContract
        {
            Symbols = symbols
        };
    }

    /// <summary>
    /// Returns the stored image unchanged unless the symbol allows a label and a non-empty label is
    /// given; in that case it returns a new PNG with the label drawn on it.
    /// </summary>
    private byte[]? GetImageBytes(Symbol? symbol, string label)
    {
        if (symbol is null)
            return null;

        if (symbol.HasLabel && !string.IsNullOrEmpty(label))
        {
            var symbolParameters = symbolWithLabelService.GetParameters(symbol, label);

            // we use using to avoid 'cannot access closed stream' at least one of exceptions appear
            using var image = Image.Load<Rgba32>(symbol.Image);
            using var outputStream = new MemoryStream();

            // Font name and size come from the parameters computed by the label subservice for
            // this symbol and label.
            var font = ResolveFont(symbolParameters.FontName, symbolParameters.FontSize);
            var textSize = TextMeasurer.MeasureSize(label, new TextOptions(font));
            var textWidth = Convert.ToInt32(textSize.Width);
            // PaddingTop is taken off the measured height before centering, which moves the text
            // down. For example, a measured height of 15 and padding 3 give 12.
            var textHeight = Convert.ToInt32(textSize.Height) - symbolParameters.PaddingTop;

            // Integer division happens before the cast to float, so odd differences round down.
            // For example, a 64 by 64 image with text 21 wide and 12 high gives the position (21,
            // 26).
            var textPosition = new PointF((float)((image.Width - textWidth) / 2), (float)((image.Height - textHeight) / 2));

            image.Mutate(a => a.DrawText(label, font, Color.Black, textPosition));


            image.Save(outputStream, PngFormat.Instance);
            return outputStream.ToArray();
        }

        return symbol.Image;
    }

    private static Font ResolveFont(string? requestedName, float size)
    {
        // Tries the requested family first, then each fallback in order, then the first installed
        // family, and throws only when no font is installed at all.
        if (!string.IsNullOrWhiteSpace(requestedName) && SystemFonts.TryGet(requestedName, out var direct))
            return direct.CreateFont(size);

        foreach (var fallback in FontFallbacks)
        {
            if (SystemFonts.TryGet(fallback, out var family))
                return family.CreateFont(size);
        }

        var any = SystemFonts.Families.FirstOrDefault();
        // FontFamily is a struct, so comparing with default is how an empty font collection is
        // detected.
        if (any != default)
            return any.CreateFont(size);

        throw new FontFamilyNotFoundException(
            "No system fonts available. Install fonts (e.g. fonts-liberation) in the runtime image.",
            new[] { requestedName ?? string.Empty });
    }

    public async Task<AddOperationResultContract> Add(SymbolFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // The shared scope lives until the using block ends, so the synchronization work runs
        // inside it.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var result =
                await synchronizationSubservice.Add(addContract,
                    new SynchronizationCreationParams(syncedEntityParams, true));
            return new AddOperationResultContract(result.Id);
        }
    }

    public async Task<List<Guid>> AddRange(List<SymbolFormInputContract> addContracts,SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var result =
                await synchronizationSubservice.AddRange(addContracts,
                    new SynchronizationCreationParams(syncedEntityParams, true));
            // Returns the ids in the order the subservice returns its results.
            return result.Select(s => s.Id).ToList();
        }
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        throw new NotSupportedException();
    }


    public async Task<OperationResultContract> Edit(SymbolFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var result =
                await synchronizationSubservice.Update(editContract,
                    new SynchronizationModificationParams(syncedEntityParams, true));
            return new AddOperationResultContract(result.Id);
        }
    }

    // Not async intentionally
    public IQueryable<Symbol> CreateGetAllQuery(SymbolCategoryEnum? symbolCategory)
    {
        // A null category selects every symbol, including deleted ones. The query is returned
        // unexecuted so callers can add filters and projections.
        return symbolRepository.GetAll()
            .Where(a => a.SymbolCategoryEnum == symbolCategory || symbolCategory ==null)
            .OrderBy(a => a.SymbolName);
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only four columns are read, without tracking. The contracts are built in memory after
        // the list is loaded.
        var x = await CreateGetAllQuery(null)
            .AsNoTracking().Select(x => new { x.Id, x.SymbolName, x.SymbolCategoryEnum, x.PredefinedSymbol })
            .ToListAsync();
        return x
            .Select(x => new UniqueValueContract(x.Id, new List<string> { x.SymbolName, x.SymbolCategoryEnum.ToString(), x.PredefinedSymbol?.ToString() })).ToList();
    }

    public async Task<bool> DoesSymbolExist(Guid symbolId)
    {
        // Like Any, this ignores DeleteDate.
        return await symbolRepository.AnyAsync(s => s.Id == symbolId);
    }

    public async Task<List<LandmarkSymbolContract>> GetLandmarkTypesSymbols()
    {
        // One entry per non-deleted landmark type. A symbol shared by several types appears once
        // for each type, and LandmarkObjectTypeId tells the entries apart.
        return await landmarkObjectTypeRepository.GetAll()
            .Where(x => !x.DeleteDate.HasValue)
            .Select(x => new LandmarkSymbolContract()
            {
                Id = x.Symbol.Id,
                Image = x.Symbol.Image,
                SymbolCategoryEnum = x.Symbol.SymbolCategoryEnum,
                SymbolName = x.GetName(localizationProvider),
                PredefinedSymbolCodeEnum = x.Symbol.PredefinedSymbol,
                IsLabelAllowed = x.Symbol.HasLabel,
                SymbolRendererEnum = x.Symbol.SymbolRenderer,
                LandmarkObjectTypeId = x.Id
            })
            .ToListAsync();
    }

    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        // Exact name match, with no DeleteDate check.
        var symbol = await symbolRepository.GetFirstOrDefaultAsync(u => u.SymbolName == name);
        return symbol?.Id;
    }

    public async Task<SymbolContract?> GetPredefinedSymbol(PredefinedSymbolEnum predefinedSymbolEnum)
    {
        // The lookup requires a non-deleted symbol with this predefined code.
        var symbol = await symbolRepository.GetSingleAsync(x => x.PredefinedSymbol == predefinedSymbolEnum && x.DeleteDate == null);
        return new SymbolContract
        {
            Id = symbol.Id,
            Image = symbol.Image,
            SymbolCategoryEnum = symbol.SymbolCategoryEnum,
            SymbolName = symbol.SymbolName,
            PredefinedSymbolCodeEnum = symbol.PredefinedSymbol,
            IsLabelAllowed = symbol.HasLabel,
            SymbolRendererEnum = symbol.SymbolRenderer,
            IsResourceBaseSymbol = symbol.IsResourceBaseSymbol
        };
    }

    public async Task<IList<SymbolFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        // Export skips deleted symbols and symbols with a null or empty name.
        var query = CreateGetAllQuery(null).Where(s => !String.IsNullOrEmpty(s.SymbolName) && s.DeleteDate == null);
        // A null or empty id list means every symbol that passes the filter above is exported.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        return await query.Select(s => new SymbolFormInputContract(s)).ToListAsync();
    }
}
