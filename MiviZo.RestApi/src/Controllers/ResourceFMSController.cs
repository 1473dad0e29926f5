using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// CommandCenter v5 'e eklenen bağlantı sistemi (FMS) bilgilerini görüntülemek ve eklemek için kullanılır.
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}/rest-api/resource-fms")]
public class ResourceFMSController : BaseMonitoringController<IResourceFMSRestApiService, ResourceFMSRestApiContract, ResourceFMSFilterModel>
{
    /// <summary>
    /// RestAPI controller'ların formatında (ResourceFMSRestApiContract) verileri bulunan ResourceFMS Controller sınıfı oluşturucu methodudur.
    /// </summary>
    public ResourceFMSController(IResourceFMSRestApiService resourceFMSRestApiService) : base(resourceFMSRestApiService)
    {
    }
}
