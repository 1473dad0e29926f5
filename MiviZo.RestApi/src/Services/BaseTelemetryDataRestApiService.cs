using Common;
using MiviZo.RestApi.Contracts.Resource;

namespace MiviZo.RestApi.Services;

public class BaseTelemetryDataRestApiService
{
	/// <summary>
	/// Merges incoming telemetry rows into the stored JSON state by row name. An incoming row
	/// replaces a stored row with the same name and otherwise is added. For example, stored A and B
	/// merged with B' and C gives A, B' and C.
	/// </summary>
	public TelemetryDataRowRestApiContract[] UpdateTelemetryData(string telemetryDataJson, TelemetryDataRowRestApiContract[] telemetryDataRow)
	{
		// ToDictionary throws if the stored JSON holds two rows with the same name.
		var currentStateList = JsonHelper.ToObject<TelemetryDataRowRestApiContract[]>(telemetryDataJson)
			.ToDictionary(d => d.Name, d => d);

		foreach (var telemetryRow in telemetryDataRow)
		{
			// Overwriting by name also means that if the incoming array repeats a name, the later
			// row wins.
			if (currentStateList.ContainsKey(telemetryRow.Name))
			{
				currentStateList[telemetryRow.Name] = telemetryRow;
				continue;
			}

			currentStateList.Add(telemetryRow.Name, telemetryRow);
		}

		return currentStateList
			.Select(o => o.Value)
			.ToArray();
	}
}
