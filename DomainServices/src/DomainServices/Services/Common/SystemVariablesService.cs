/*
 * Replaces bracketed placeholders such as "[%Einsatznummer%]" in a text with figures from one
 * mission. These cover start day and date, duration, address, organogram leader and sector count,
 * staff and resource counts by service, and victim counts. A caller first picks the mission with
 * setMission, optionally sets the culture with setCultureInfo, then passes text to
 * convertSystemVariables; the setters only change the instance fields mission and culture that the
 * handlers read. convertSystemVariables finds the marker constants by reflection, and
 * getReplacementText maps each constant by its field name to a handler in markerHandlers, which
 * queries the mission, organogram, resource or victim services and blocks on their tasks. Without
 * a mission most handlers hand back the marker itself, so that part of the text stays as it was.
 */
using Autofac.Diagnostics;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DocumentFormat.OpenXml.Office2010.Excel;
using DocumentFormat.OpenXml.VariantTypes;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Victims;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Victims;
using Enums.PagedSort;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using RestSharp.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using static DomainServices.Interfaces.Mission.IResourceQueryingService;

namespace Services.CommonServices
{
    /// <summary>
    /// Every string-typed field of this class is a constant marker, and convertSystemVariables
    /// treats each of them as one. Its field name, not its value, is the key into markerHandlers. A
    /// string constant without a matching dictionary entry is still found but is replaced by its
    /// own text, so a new marker needs both a constant and an entry keyed with nameof of that
    /// constant.
    /// </summary>
    public class SystemVariablesService : ISystemVariablesService
    {
        private IOrganogramStandardService organogramStandardService;
        private IMissionService missionService;
        private IVictimService victimService;
        protected readonly IResourceQueryingService resourceQueryingService;
        private IRepository<MissionResource> missionResourceRepository;
        /// <summary>
        /// Maps the name of each marker constant to the handler that computes its text; built once
        /// in the constructor and only read afterwards.
        /// </summary>
        private Dictionary<string, Func<Task<string>>> markerHandlers;
        /// <summary>
        /// Mission whose data the handlers read; null until setMission loads one, and while null
        /// the handlers return their marker unchanged.
        /// </summary>
        private GetMissionContract mission;
        /// <summary>
        /// Used only for the weekday name; starts as de-DE and can be replaced through
        /// setCultureInfo.
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// Marker literals as written in templates. Each complete marker ends in "%]", which
        /// convertSystemVariables uses to find where a match ends.
        /// </summary>
        private const string Marker_Einsatzbeginn_Day = "[%Tag%]";
        private const string Marker_Einsatzbeginn_Date = "[%Datum%]";
        private const string Marker_Einsatzdauer = "[%Einsatzdauer%]";
        private const string Marker_EinsatzNummer = "[%Einsatznummer%]";
        private const string Marker_EinsatzStichwort = "[%Einsatzstichwort%]";
        private const string Marker_EinsatzAdresse_Straße = "[%Straße%]";
        private const string Marker_EinsatzAdresse_HausNr = "[%HausNr%]";
        private const string Marker_EinsatzAdresse_Ortsteil = "[%Ortsteil%]";
        private const string Marker_EinsatzAdresse_PLZ = "[%PLZ%]";
        private const string Marker_Einsatzleitung = "[%Einsatzleitung%]";
        private const string Marker_EinsatzAbschnitte_Count = "[%Einsatzabschnitte%]";
        private const string Marker_Einsatzkräfte_Gesamt = "[%ekGesamt%]";
        private const string Marker_Einsatzkräfte_Max = "[%ekMax%]";
        private const string Marker_Einsatzkräfte_FW = "[%ekFW%]";
        private const string Marker_Einsatzkräfte_HIO = "[%ekHIO%]";
        private const string Marker_Einsatzkräfte_THW = "[%ekTHW%]";
        private const string Marker_Einsatzkräfte_POL = "[%ekPOL%]";
        private const string Marker_Einsatzkräfte_ARMY = "[%ekBW%]";
        private const string Marker_Einsatzkräfte_OTHER = "[%ekAndere%]";
        private const string Marker_Einsatzmittel_Gesamt = "[%emGesamt%]";
        private const string Marker_Einsatzmittel_FW = "[%emFW%]";
        private const string Marker_Einsatzmittel_HIO = "[%emHIO%]";
        private const string Marker_Einsatzmittel_THW = "[%emTHW%]";
        private const string Marker_Einsatzmittel_POL = "[%emPOL%]";
        private const string Marker_Einsatzmittel_ARMY = "[%emBW%]";
        private const string Marker_Einsatzmittel_OTHER = "[%emAndere%]";
        /// <summary>
        /// Unlike the others this literal has no closing "]": it is the common prefix of
        /// parametrised markers such as "[%emTyp%ABC%]", where the text between "[%emTyp%" and "%]"
        /// is a resource type whose resources are counted.
        /// </summary>
        private const string Marker_Einsatzmittel_Typ = "[%emTyp%";
        private const string Marker_Betroffene_Gesamt = "[%betGesamt%]";
        private const string Marker_Betroffene_Verletzte_Gesamt = "[%verGesamt%]";
        private const string Marker_Betroffene_Verletzte_Green = "[%verGrün%]";
        private const string Marker_Betroffene_Verletzte_Yellow = "[%verGelb%]";
        private const string Marker_Betroffene_Verletzte_Red = "[%verRot%]";
        private const string Marker_Betroffene_Verletzte_Blue = "[%verBlau%]";
        private const string Marker_Betroffene_Verletzte_Dead = "[%verTot%]";
        private const string Marker_Betroffene_Transporte_Count = "[%betTransp%]";

        /// <summary>
        /// Stores the services, starts without a mission and with the de-DE culture, and builds the
        /// handler table.
        /// </summary>
        public SystemVariablesService(IOrganogramStandardService organogramStandardService,
                                      IRepository<MissionResource> missionResourceRepository,
                                      IMissionService missionService,
                                      IVictimService victimService,
                                      IResourceQueryingService resourceQueryingService)
        {
            this.organogramStandardService = organogramStandardService;
            this.missionResourceRepository = missionResourceRepository;
            this.missionService = missionService;
            this.victimService = victimService;
            this.resourceQueryingService = resourceQueryingService;

            // Handlers check this null to decide whether to return mission data or the marker
            // text.
            this.mission = null;
            this.culture = new CultureInfo("de-DE");

            // The method groups are converted to Func<Task<string>>, so for the type marker the
            // parameterless overload of handleMarker_Einsatzmittel_Typ is the one bound here.
            this.markerHandlers = new Dictionary<string, Func<Task<string>>>
        {
            { nameof(Marker_Einsatzbeginn_Day), handleMarker_Einsatzbeginn_Day },
            { nameof(Marker_Einsatzbeginn_Date), handleMarker_Einsatzbeginn_Date },
            { nameof(Marker_Einsatzdauer), handleMarker_Einsatzdauer },
            { nameof(Marker_EinsatzNummer), handleMarker_EinsatzNummer },
            { nameof(Marker_EinsatzStichwort), handleMarker_EinsatzStichwort },
            { nameof(Marker_EinsatzAdresse_Straße), handleMarker_EinsatzAdresse_Straße },
            { nameof(Marker_EinsatzAdresse_HausNr), handleMarker_EinsatzAdresse_HausNr },
            { nameof(Marker_EinsatzAdresse_Ortsteil), handleMarker_EinsatzAdresse_Ortsteil },
            { nameof(Marker_EinsatzAdresse_PLZ), handleMarker_EinsatzAdresse_PLZ },
            { nameof(Marker_Einsatzleitung), handleMarker_Einsatzleitung },
            { nameof(Marker_EinsatzAbschnitte_Count), handleMarker_EinsatzAbschnitte_Count },

            { nameof(Marker_Einsatzkräfte_Max), handleMarker_Einsatzkräfte_Max },

            { nameof(Marker_Einsatzkräfte_Gesamt), handleMarker_Einsatzkräfte_Gesamt },
            { nameof(Marker_Einsatzkräfte_FW), handleMarker_Einsatzkräfte_FW },
            { nameof(Marker_Einsatzkräfte_HIO), handleMarker_Einsatzkräfte_HIO },
            { nameof(Marker_Einsatzkräfte_THW), handleMarker_Einsatzkräfte_THW },
            { nameof(Marker_Einsatzkräfte_POL), handleMarker_Einsatzkräfte_POL },
            { nameof(Marker_Einsatzkräfte_ARMY), handleMarker_Einsatzkräfte_ARMY },
            { nameof(Marker_Einsatzkräfte_OTHER), handleMarker_Einsatzkräfte_OTHER },
            { nameof(Marker_Einsatzmittel_Gesamt), handleMarker_Einsatzmittel_Gesamt },
            { nameof(Marker_Einsatzmittel_FW), handleMarker_Einsatzmittel_FW },
            { nameof(Marker_Einsatzmittel_HIO), handleMarker_Einsatzmittel_HIO },
            { nameof(Marker_Einsatzmittel_THW), handleMarker_Einsatzmittel_THW },
            { nameof(Marker_Einsatzmittel_POL), handleMarker_Einsatzmittel_POL },
            { nameof(Marker_Einsatzmittel_ARMY), handleMarker_Einsatzmittel_ARMY },
            { nameof(Marker_Einsatzmittel_OTHER), handleMarker_Einsatzmittel_OTHER },
            { nameof(Marker_Einsatzmittel_Typ), handleMarker_Einsatzmittel_Typ },
            { nameof(Marker_Betroffene_Gesamt), handleMarker_Betroffene_Gesamt },
            { nameof(Marker_Betroffene_Verletzte_Gesamt), handleMarker_Betroffene_Verletzte_Gesamt },
            { nameof(Marker_Betroffene_Verletzte_Green), handleMarker_Betroffene_Verletzte_Green },
            { nameof(Marker_Betroffene_Verletzte_Yellow), handleMarker_Betroffene_Verletzte_Yellow },
            { nameof(Marker_Betroffene_Verletzte_Red), handleMarker_Betroffene_Verletzte_Red },
            { nameof(Marker_Betroffene_Verletzte_Blue), handleMarker_Betroffene_Verletzte_Blue },
            { nameof(Marker_Betroffene_Verletzte_Dead), handleMarker_Betroffene_Verletzte_Dead },
            { nameof(Marker_Betroffene_Transporte_Count), handleMarker_Betroffene_Transporte_Count }
        };
        }

        /// <summary>
        /// Loads the mission synchronously by blocking on the service task and keeps it for later
        /// conversions. Returns false for Guid.Empty or when the load throws, including the
        /// AggregateException raised through .Result; in both cases the previously set mission
        /// stays in place. A null result is stored and still reported as true, after which handlers
        /// fall back to marker text.
        /// </summary>
        public bool setMission(Guid missionID)
        {
            if (missionID != Guid.Empty)
            {
                try
                {
                    mission = missionService.Get(missionID).Result;
                    return true;
                }
                catch (Exception) { return false; }

            }
            else return false;
        }
       

        /// <summary>
        /// Sets the culture used for weekday names. An empty name resets it to de-DE.
        /// </summary>
        public bool setCultureInfo(string cultureInfoString)
        {
            if(!cultureInfoString.IsNullOrEmpty())
            {
                try
                {
                    // A name that CultureInfo rejects throws here, so the method returns false and
                    // the previous culture is kept.
                    culture = new CultureInfo(cultureInfoString);
                    return true;
                }
                catch (Exception) { return false; }

            }
            else
            {
                try
                {
                    culture = new CultureInfo("de-DE");
                    return true;
                }
                catch (Exception) { return false; }

            }
        }

        /// <summary>
        /// Walks the string fields and, for each marker value contained in input, replaces it with
        /// its handler's text. Replace swaps every occurrence at once, so a marker used three times
        /// causes one handler call. Each distinct marker found can trigger a blocking service query
        /// inside this loop.
        /// </summary>
        public string convertSystemVariables(string input)
        {
            // Alle Felder der Klasse abfragen, static oder nicht, public oder nonpublic
            foreach (var marker in typeof(SystemVariablesService).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static))
            {
                // The Static flag is what picks up the const markers; the other fields are skipped
                // by the string type check.
                if (marker.FieldType == typeof(string) && input.Contains((string)marker.GetValue(this)))
                {
                    // The span from the marker to the first following "%]" is what gets replaced;
                    // for a complete marker like "[%PLZ%]" that span is the marker itself, because
                    // its own "%]" is found first.
                    int startIndex = input.IndexOf((string)marker.GetValue(this));
                    int endIndex = input.IndexOf("%]",startIndex) + 2;
                    string SystemVariable = input.Substring(startIndex, endIndex - startIndex);

                    // Type markers are handled per regex match because each can carry a different
                    // type, while the span computed above covers only the first occurrence.
                    if((string)marker.GetValue(this) == Marker_Einsatzmittel_Typ)
                    {
                        var matches = CompiledEmTypeRegex.Matches(input);

                        foreach (Match match in matches)
                        {
                            // Der erste Capture Group ist der Typ
                            var emTyp = match.Groups[1].Value;

                            // Example: "[%emTyp%ABC%]" gives emTyp "ABC" and becomes the count of
                            // mission resources of that type. "[%emTyp%%]" gives an empty type, so
                            // the parameterless handler runs and the match becomes "[%emTyp%]".
                            // Without a mission, "[%emTyp%ABC%]" becomes the bare prefix
                            // "[%emTyp%".
                            input = input.Replace(match.Value, getReplacementText(marker, emTyp));
                        }

                    }
                    else
                    {
                        // Handlers may return the marker itself, which leaves it in place, or an
                        // empty or null string, which removes it from the output.
                        input = input.Replace(SystemVariable, getReplacementText(marker));
                    }

                }
            }
            return input;
        }

        /// <summary>
        /// Chooses the text for one marker field, defaulting to the marker's own text. With no
        /// Input the dictionary handler runs and is awaited through .Result. With an Input, only
        /// the type marker is handled, through the overload that takes the type. Fields missing
        /// from markerHandlers return their own text.
        /// </summary>
        private string getReplacementText(FieldInfo marker, string Input = null)
        {
            if (markerHandlers.ContainsKey(marker.Name))
            {
                string returntext = (string)marker.GetValue(this);
                // An empty Input covers both ordinary markers and a type marker whose type is
                // empty.
                if (Input.IsNullOrEmpty())
                {
                    returntext = markerHandlers[marker.Name]().Result;
                }
                else
                {
                    if ((string)marker.GetValue(this) == Marker_Einsatzmittel_Typ)
                    {
                        returntext = handleMarker_Einsatzmittel_Typ(Input).Result;
                    }
                }
                return returntext;
            }
            else
            {
                return (string)marker.GetValue(this);
            }
        }


		#region handlers

        /// <summary>
        /// Weekday of the mission start in the configured culture; a Monday start with de-DE gives
        /// "Montag".
        /// </summary>
        async Task<string> handleMarker_Einsatzbeginn_Day()
        {
            if (mission != null)
            {
                return culture.DateTimeFormat.GetDayName(mission.StartDate.DayOfWeek);
            }
            return Marker_Einsatzbeginn_Day;
        }

        async Task<string> handleMarker_Einsatzbeginn_Date()
        {
            if (mission != null)
            {
                // DateTime.ToString() formats with the current thread culture, not with the
                // culture field.
                return mission.StartDate.ToString();
            }
            return Marker_Einsatzbeginn_Date;
        }


        /// <summary>
        /// Duration from start to end, or to the current UTC time while no end is set, written as
        /// whole hours and the minutes part.
        /// </summary>
        async Task<string> handleMarker_Einsatzdauer()
        {
            if (mission != null)
            {
                DateTime endDate = DateTime.UtcNow;
                if (mission.EndDate.HasValue)
                    endDate = mission.EndDate.Value;

                TimeSpan? duration = endDate - mission.StartDate;
                // Hours are not wrapped at 24 and are padded to two digits. A start at 08:00 and
                // an end at 10:45 the next day give 26.75 hours, floored to 26, plus 45 minutes,
                // giving "26:45"; 3 hours 5 minutes give "03:05".
                string durationString = Math.Floor(duration.Value.TotalHours).ToString("00") + ":" + duration.Value.Minutes.ToString("00");
                return durationString;
            }
            return Marker_Einsatzdauer;
        }
        /// <summary>
        /// The address and number handlers return the stored value as is; an empty value removes
        /// the marker, and String.Replace treats a null value the same way.
        /// </summary>
        async Task<string> handleMarker_EinsatzNummer()
        {
            if (mission != null)
            {
                return mission.DispatchNumber;
            }
            return Marker_EinsatzNummer;
        }
        async Task<string> handleMarker_EinsatzStichwort()
        {
            if (mission != null)
            {
                return mission.AlarmKeyword;
            }
            return Marker_EinsatzStichwort;
        }
        async Task<string> handleMarker_EinsatzAdresse_Straße()
        {
            if (mission != null)
            {
                return mission.Street;
            }
            return Marker_EinsatzAdresse_Straße;
        }
        async Task<string> handleMarker_EinsatzAdresse_HausNr()
        {
            if (mission != null)
            {
                return mission.StreetNumber;
            }
            return Marker_EinsatzAdresse_HausNr;
        }
        async Task<string> handleMarker_EinsatzAdresse_Ortsteil()
        {
            if (mission != null)
            {
                return mission.District;
            }
            return Marker_EinsatzAdresse_Ortsteil;
        }
        async Task<string> handleMarker_EinsatzAdresse_PLZ()
        {
            if (mission != null)
            {
                return mission.PostCode;
            }
            return Marker_EinsatzAdresse_PLZ;
        }
        /// <summary>
        /// Returns the Leader of the first organogram item of type Dispatch. When no such item
        /// exists or its leader has no value, the marker stays in the text.
        /// </summary>
        async Task<string> handleMarker_Einsatzleitung()
        {
            if (mission != null)
            {
                List<GetOrganogramStandardItemDto> missionOrganograAreaAll = organogramStandardService.GetAllForMission(mission.Id).Result;
                // Only the first Dispatch item is used even if the organogram holds several.
                GetOrganogramStandardItemDto missionOrganograAreaDispatch = missionOrganograAreaAll.Where(o => o.Type == OrganogramAreaTypeEnum.Dispatch).FirstOrDefault();
                if (missionOrganograAreaDispatch != null && missionOrganograAreaDispatch.Leader.HasValue())
                {
                    return missionOrganograAreaDispatch.Leader;
                }
                return Marker_Einsatzleitung;
            }
            return Marker_Einsatzleitung;
        }
        /// <summary>
        /// Counts organogram items of type Sector; a mission without sectors gives "0".
        /// </summary>
        async Task<string> handleMarker_EinsatzAbschnitte_Count()
        {
            if (mission != null)
            {
                List<GetOrganogramStandardItemDto> missionOrganograAreaAll = organogramStandardService.GetAllForMission(mission.Id).Result;
                List<GetOrganogramStandardItemDto> missionOrganograAreaSectors = missionOrganograAreaAll.Where(o => o.Type == OrganogramAreaTypeEnum.Sector).ToList();
                return missionOrganograAreaSectors.Count.ToString();
            }
            return Marker_EinsatzAbschnitte_Count;
        }
        /// <summary>
        /// Reads the StaffMax sum from the cockpit query; any exception, including one wrapped by
        /// .Result, leaves the marker.
        /// </summary>
        async Task<string> handleMarker_Einsatzkräfte_Max()
        {
            if (mission != null)
            {
                try
                {
                    GetResourcesForCockpitContract resources = resourceQueryingService.GetResourcesForCockpit(mission.Id).Result;
                    return resources.StaffMax.Sum.ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_Max;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_Max;
            }
        }
        /// <summary>
        /// Staff total across all services. getEinsatzkräfteCount catches its own exceptions and
        /// returns -1, so a failed query shows up as "-1" in the text. The catch here returns the
        /// marker only when something else throws.
        /// </summary>
        async Task<string> handleMarker_Einsatzkräfte_Gesamt()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount().ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_Gesamt;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_Gesamt;
            }
        }

        /// <summary>
        /// The per-service staff handlers below differ only in the filter passed on: FW uses Fire,
        /// HIO EMS, THW Usar, POL Police, ARMY Army and OTHER Other. Like the total, they give "-1"
        /// when the query fails.
        /// </summary>
        async Task<string> handleMarker_Einsatzkräfte_FW()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.Fire).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_FW;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_FW;
            }
        }
        async Task<string> handleMarker_Einsatzkräfte_HIO()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.EMS).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_HIO;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_HIO;
            }
        }
        async Task<string> handleMarker_Einsatzkräfte_THW()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.Usar).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_THW;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_THW;
            }
        }
        async Task<string> handleMarker_Einsatzkräfte_POL()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.Police).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_POL;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_POL;
            }
        }
        async Task<string> handleMarker_Einsatzkräfte_ARMY()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.Army).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_ARMY;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_ARMY;
            }
        }
        async Task<string> handleMarker_Einsatzkräfte_OTHER()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzkräfteCount(ResourceServicesEnum.Other).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzkräfte_OTHER;
                }
            }
            else
            {
                return Marker_Einsatzkräfte_OTHER;
            }
        }
        /// <summary>
        /// Resource count across all services, from the enum overload of getEinsatzmittelCount; as
        /// with staff, a failed query yields "-1" rather than the marker.
        /// </summary>
        async Task<string> handleMarker_Einsatzmittel_Gesamt()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount().ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_Gesamt;
                }
            }
            else
            {
                return Marker_Einsatzmittel_Gesamt;
            }
        }
        /// <summary>
        /// The per-service resource handlers below use the same service mapping as the staff
        /// handlers.
        /// </summary>
        async Task<string> handleMarker_Einsatzmittel_FW()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.Fire).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_FW;
                }
            }
            else
            {
                return Marker_Einsatzmittel_FW;
            }
        }
        async Task<string> handleMarker_Einsatzmittel_HIO()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.EMS).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_HIO;
                }
            }
            else
            {
                return Marker_Einsatzmittel_HIO;
            }
        }
        async Task<string> handleMarker_Einsatzmittel_THW()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.Usar).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_THW;
                }
            }
            else
            {
                return Marker_Einsatzmittel_THW;
            }
        }
        async Task<string> handleMarker_Einsatzmittel_POL()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.Police).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_POL;
                }
            }
            else
            {
                return Marker_Einsatzmittel_POL;
            }
        }
        async Task<string> handleMarker_Einsatzmittel_ARMY()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.Army).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_ARMY;
                }
            }
            else
            {
                return Marker_Einsatzmittel_ARMY;
            }
        }
        async Task<string> handleMarker_Einsatzmittel_OTHER()
        {
            if (mission != null)
            {
                try
                {
                    return getEinsatzmittelCount(ResourceServicesEnum.Other).ToString();
                }
                catch (Exception)
                {
                    return Marker_Einsatzmittel_OTHER;
                }
            }
            else
            {
                return Marker_Einsatzmittel_OTHER;
            }
        }

        /// <summary>
        /// Counts mission resources whose type string equals Type through the repository query,
        /// blocking on its task. A query failure comes back as -1 and is written into the text.
        /// Without a mission it returns the bare prefix "[%emTyp%".
        /// </summary>
        async Task<string> handleMarker_Einsatzmittel_Typ(string Type)
        {
            if (mission != null)
            {
                return getEinsatzmittelCount(Type).Result.ToString();
            }
            return Marker_Einsatzmittel_Typ;
        }
        /// <summary>
        /// Bound in markerHandlers and reached only when a type marker carries no type; it yields
        /// the literal "[%emTyp%]" with or without a mission.
        /// </summary>
        async Task<string> handleMarker_Einsatzmittel_Typ()
        {
            return "[%emTyp%]";
        }

        /// <summary>
        /// A null count from the victim service replaces the marker with an empty string, unlike
        /// the missing-mission case, which keeps the marker.
        /// </summary>
        async Task<string> handleMarker_Betroffene_Gesamt()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllBetroffene(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Gesamt;
        }
        /// <summary>
        /// Injured total derived by subtraction: all victims minus Betroffene minus dead, with each
        /// subtraction skipped when that count is null. Example: 20 victims, 5 Betroffene and 2
        /// dead give 13. This is the only handler that awaits, and getReplacementText still blocks
        /// on it.
        /// </summary>
        async Task<string> handleMarker_Betroffene_Verletzte_Gesamt()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int victimsCount = (await victimService.GetAll(contract)).TotalCount;
                int? betroffeneCount = victimService.GetAllBetroffene(contract);
                if (betroffeneCount.HasValue)
                {
                    victimsCount = victimsCount - betroffeneCount.Value;
                }
                int? deadCount = victimService.GetAllDead(contract);
                if (deadCount.HasValue)
                {
                    victimsCount = victimsCount - deadCount.Value;
                }
                return victimsCount.ToString();
            }
            return Marker_Betroffene_Verletzte_Gesamt;
        }
        /// <summary>
        /// The colour handlers below each read one count from the victim service and write an empty
        /// string when it is null.
        /// </summary>
        async Task<string> handleMarker_Betroffene_Verletzte_Green()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllGreen(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Verletzte_Green;
        }
        async Task<string> handleMarker_Betroffene_Verletzte_Yellow()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllYellow(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Verletzte_Yellow;
        }
        async Task<string> handleMarker_Betroffene_Verletzte_Red()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllRed(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Verletzte_Red;
        }
        async Task<string> handleMarker_Betroffene_Verletzte_Blue()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllBlue(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Verletzte_Blue;
        }
        async Task<string> handleMarker_Betroffene_Verletzte_Dead()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                int? victimsCount = victimService.GetAllDead(contract);
                if (victimsCount.HasValue)
                {
                    return victimsCount.ToString();
                }
                return "";
            }
            return Marker_Betroffene_Verletzte_Dead;

        }
        /// <summary>
        /// Counts victims whose timeline location is MobileBranch, StationaryBranch or
        /// TreatmenientCenter; victims with no location symbol are not counted.
        /// </summary>
        async Task<string> handleMarker_Betroffene_Transporte_Count()
        {
            if (mission != null)
            {
                VictimFilterContract contract = new VictimFilterContract() { MissionId = mission.Id, IsMultiMission = false };
                var victimsInMission = victimService.GetAll(contract).Result;
                // The count is taken over the Items of the GetAll result, not over its TotalCount.
                var transportedVictims = victimsInMission.Items.Where<GetVictimsContract>(v => v.TimelineLocationSymbol != null && ((v.TimelineLocationSymbol.Value == TimelineLocationSymbolEnum.MobileBranch) || (v.TimelineLocationSymbol.Value == TimelineLocationSymbolEnum.StationaryBranch) || (v.TimelineLocationSymbol.Value == TimelineLocationSymbolEnum.TreatmenientCenter))).ToList();
                return transportedVictims.Count.ToString();
            }
            return Marker_Betroffene_Transporte_Count;

        }
        #endregion
        /// <summary>
        /// Returns how many MissionResource rows belong to the mission and have a resource type
        /// whose Type equals ResourceType. Returns -1 without a mission or when the query throws.
        /// </summary>
        async Task<int> getEinsatzmittelCount(string ResourceType)
        {
            if (mission != null)
            {
                try
                {
                    IQueryable<MissionResource> query = missionResourceRepository.GetAll()
                        .Include(x => x.Resource)
                            .ThenInclude(x => x.ResourceType)
                        .Include(x => x.Resource)
                            .ThenInclude(x => x.ResourceDevices)
                        .Include(x => x.Resource)
                            .ThenInclude(x => x.SingleMissionResourceDevices)
                        .Include(x => x.RadioChannel)
                        .Include(x => x.OrganogramArea)
                        .Where(r => r.MissionId == mission.Id && r.Resource.ResourceType.Type == ResourceType);

                    // All matching rows with their included navigations are loaded, and the count
                    // is taken in memory.
                    List<MissionResource> res = await query.ToListAsync();

                    return res.Count();
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Counts resources for one service filter; ResourceServicesEnum.All is the default, used
        /// for the total. Returns -1 without a mission or when the query throws.
        /// </summary>
        int getEinsatzmittelCount(ResourceServicesEnum resourceServiceType = ResourceServicesEnum.All)
        {
            if (mission != null)
            {
                try
                {
                    GetResourceListSearchContract search = new();

                    search.MissionId = mission.Id;
                    search.ResourceService = resourceServiceType;

                    GetResourceListContract MissionResources = resourceQueryingService.GetResources(search).Result;
                    // Sums the four lists the query returns: available, staging, in mission and
                    // finished. Example: 2, 1, 3 and 0 resources give 6.
                    int ResourcesCount = MissionResources.AvailableResources.Count() +
                                         MissionResources.StagingResources.Count() +
                                         MissionResources.MissionResources.Count() +
                                         MissionResources.FinishedResources.Count();

                    return ResourcesCount;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns the staff sum from the same resource query as the resource count, filtered by
        /// service. Returns -1 without a mission or when the query throws.
        /// </summary>
        int getEinsatzkräfteCount(ResourceServicesEnum resourceServiceType = ResourceServicesEnum.All)
        {
            if (mission != null)
            {
                try
                {
                    GetResourceListSearchContract search = new();

                    search.MissionId = mission.Id;
                    search.ResourceService = resourceServiceType;

                    GetResourceListContract MissionResources = resourceQueryingService.GetResources(search).Result;
                    return MissionResources.SumStaff.Sum;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Captures the type between "[%emTyp%" and the first following "%]". The lazy quantifier
        /// keeps two markers on one line apart: "[%emTyp%A%] [%emTyp%B%]" gives A and then B. Being
        /// static, it is built once for all instances.
        /// </summary>
        private static readonly Regex CompiledEmTypeRegex = new Regex(@"\[%emTyp%(.*?)%\]",RegexOptions.Compiled);
 
    }
}
