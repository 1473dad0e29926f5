/*
 * Counts material requests per order state, limited to landmark objects the share service lets
 * through. The ids of those objects are loaded first, then reused to filter both which requests
 * count and which of their ordered materials are checked for a state.
 */
using DomainModel.Entitites;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using MediatR;
using System;
using System.Linq;
using System.Security;
using System.Security.Claims;
using System.Threading.Tasks;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.Extensions.Options;
using DomainModel;
using Contracts.LogisticModule;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System.Net.NetworkInformation;
using JsonSubTypes;
using Microsoft.Extensions.Configuration;
using DocumentArchive.Abstractions;
using Common.Extensions;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.Hosting;
using Microsoft.EntityFrameworkCore;

namespace Services.LogisticModule;

public partial class MaterialOrderService : IMaterialOrderService
{
    public async Task<GetMaterialOrderStatsContract> GetStats()
    {
        // Loading the ids into a list up front lets the later queries filter with a simple
        // membership test against a fixed id set.
        var accessibleLandmarkObjects = await landmarkObjectShareService.FilterByShare(
            landmarkObjectRepository.GetAll().Where(x => x.DeleteDate == null)).Select(x => x.Id).ToListAsync();

        // Keeping only the accessible ordered materials in the projection means a material at a
        // filtered-out object never affects a state count, even when its request is counted.
        var query = materialRequestRepository.GetAll()
            .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null
                && accessibleLandmarkObjects.Contains(om.LandmarkObjectId.Value)))
            .Select(x => new { Request = x, OrderedMaterials = x.OrderedMaterials
                .Where(om => om.LandmarkObjectId != null && accessibleLandmarkObjects.Contains(om.LandmarkObjectId.Value)).ToList() })
            .AsNoTracking();

        // Each count runs as its own query, awaited in turn. A request is counted under every
        // state any of its accessible materials holds. So one with a Reserved and a Transport
        // material adds 1 to TotalCount, Reserved and Transport, and the state counts can total
        // more than TotalCount.
        return new GetMaterialOrderStatsContract
        {
            TotalCount = await query.CountAsync(),
            Reserved = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Reserved)).CountAsync(),
            Transport = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Transport)).CountAsync(),
            Completed = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Completed)).CountAsync(),
            OnReturn = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.OnReturn)).CountAsync(),
            Returned = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Returned)).CountAsync(),
        };
    }
}
