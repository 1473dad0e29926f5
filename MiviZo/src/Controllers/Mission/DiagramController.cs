/*
 * Returns a mission organogram diagram from one authenticated GET action. The action takes its
 * search criteria as a JSON string, deserializes them with Newtonsoft.Json and hands them to the
 * diagram service.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Attributes;
using DomainServices.Contracts.Mission.Organogram;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Services.Diagrams;
using System.Threading.Tasks;

namespace MiviZo.Controllers.Mission;


[Authorize]
[Route("api/missions/diagram")]
public class DiagramController : Controller
{
	private readonly IDiagramService diagramService;

	public DiagramController(IDiagramService diagramService)
	{
		this.diagramService = diagramService;
	}

	[HttpGet("Organogram")]
	public async Task<IActionResult> GetOrganogramDiagram(string parameters)
	{
		// The criteria arrive as one raw JSON string, not as bound fields. Malformed JSON throws
		// here, before the service is called.
		var contract = JsonConvert.DeserializeObject<GetOrganogramSearchContract>(parameters);

		var diagram = await diagramService.GetOrganogramDiagram(contract);
		return Ok(new ValueWrapper<string>(diagram));
	}

}
