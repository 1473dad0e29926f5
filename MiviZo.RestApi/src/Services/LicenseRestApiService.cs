/*
 * Reads the current license once and reshapes it into a single REST contract. The contract lists
 * which agents, REST API rights and live features are licensed, together with the expiry date, the
 * license version and the running assembly version. Each agent entry pairs an enum value with a
 * license flag, and clients receive the entries in list order. A few entries are hard-coded to
 * disabled, the REST API entry is derived from three flags, and one live agent needs an extra
 * condition.
 */
using BraneMex.Enums;
using MiviZo.RestApi.Contracts.License;
using MiviZo.RestApi.Interfaces;
using Common;
using DomainServices.Interfaces.Security.Licenses;

namespace MiviZo.RestApi.Services
{
    public class LicenseRestApiService : ILicenseRestApiService
    {
        private readonly ILicenseManager licenseManager;

        public LicenseRestApiService(ILicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// All flags come from one GetLicense result, so they agree with each other within a single
        /// call. The application version comes from the running assembly, not from the license.
        /// </summary>
        public async Task<BranemexAgentLicenseInformationRestApiContract> GetBranemexAgentLicenseInformation()
        {
            var license = await licenseManager.GetLicense();
            var appVersion = EnvironmentHelper.AssemblyVersion;

            // Enum names and license property names do not always match: IgnisACP reads
            // license.Ignis, WeberSmartForce reads license.Weber and Imbos reads license.IMBOS. A
            // new agent therefore needs its own explicit line pairing the enum value with the
            // right flag, since nothing matches them by name. The Unknown, SmsApi and ESC entries
            // are always reported as disabled, whatever the license holds.
            var branemexAgents = new List<BranemexAgentRestApiContract>
            {
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.CommSvcAgent, Enabled = license.CommSvcAgent },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Telematics, Enabled = license.TelematicsAgent },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Email, Enabled = license.MailSvcAgent },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.IprSvc, Enabled = license.IprSvcAgent },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Seb, Enabled = license.SebAgent },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.TetraPei, Enabled = license.TetraPei },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Cobra, Enabled = license.Cobra },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.IxraDexLvS, Enabled = license.IxraDexLvS },
                
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Unknown, Enabled = false },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.SmsApi, Enabled = false },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Email, Enabled = false },

                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.IgnisACP, Enabled = license.Ignis },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Divera, Enabled = license.Divera },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.HELS, Enabled = license.HELS },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.ESC, Enabled = false},
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.NIDAeMANV, Enabled = license.NIDA },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.EMID, Enabled = license.EMID },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.KEZ, Enabled = license.KEZ },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Eldis3, Enabled = license.Eldis3 },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Katsys, Enabled = license.Katsys },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.MAUXML, Enabled = license.MAUXML },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.ZfCloud, Enabled = license.ZFCloud },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.RTMLardis, Enabled = license.RTMLardis },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.SepuraPEI, Enabled = license.SepuraPEI },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.IxraDexCiS, Enabled = license.IxraDexCiS },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.SegItApi, Enabled = license.SegItApi },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.CksCelios, Enabled = license.CksCelios },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.MecomMoWaS, Enabled = license.MecomMoWaS },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Ivena, Enabled = license.Ivena },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Divi, Enabled = license.Divi },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Status3IT, Enabled = license.Status3IT },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.MotorolaPEI, Enabled = license.MotorolaPEI },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.FiveG, Enabled = license.FiveG },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.AlarmMail, Enabled = license.AlarmMail },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.RescueTrack, Enabled = license.RescueTrack },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.ComBOX, Enabled = license.ComBOX },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.DMEAlarm, Enabled = license.DMEAlarm },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.ElsApi, Enabled = license.ElsApi },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.FrequentisLiveX, Enabled = license.FrequentisLiveX },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.FireApp, Enabled = license.FireApp },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.AlamoFe2, Enabled = license.AlamoFe2 },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.ReichertTetra, Enabled = license.ReichertTetra },    
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Daltarix, Enabled = license.Daltarix },           
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.HexagonOnCall, Enabled = license.HexagonOnCall },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.MPBOS, Enabled = license.MPBOS },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Bosch, Enabled = license.Bosch },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Magirus, Enabled = license.Magirus },
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.CX_Aware, Enabled = license.CxAware},
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.EventLink, Enabled = license.EventLink},
                new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.WeberSmartForce, Enabled = license.Weber},
				new BranemexAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.Imbos, Enabled = license.IMBOS }
			};

            // The REST API counts as enabled if any of ApiRead, ApiAdd or ApiLogic is set, while
            // CanRead and CanWrite reflect only ApiRead and ApiAdd. Example: a license with only
            // ApiLogic gives Enabled true, CanRead false and CanWrite false. ApiAdd alone gives
            // Enabled and CanWrite true but CanRead false.
            var resApiLicense = new BranemexApiAgentRestApiContract { AgentTypeEnum = AgentTypeEnum.RestApi, Enabled = license.ApiRead || license.ApiAdd || license.ApiLogic, CanWrite = license.ApiAdd, CanRead = license.ApiRead  };
            // The live license level and stream limit are copied straight from the license, with
            // no checks or defaults.
            var branemexLiveLicense = new BranemexLiveLicenseRestApiContract { BranemexLiveLicenseLevel = license.BranemexLiveLicenseLevel, StreamLimit = license.StreamLimit };

            // Live agents are a separate list with their own enum. SSR is enabled only when the
            // license grants it and is also internal, so an external license with LiveAgentSSR set
            // still reports SSR as disabled. DRZ and DjiCloud read flags without the LiveAgent
            // prefix.
            var branemexLiveAgents = new List<BranemexLiveAgentRestApiContract>
            {
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.HHLASky, Enabled = license.LiveAgentHHLASky },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.NETCO, Enabled = license.LiveAgentNETCO },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.SSR, Enabled = license.LiveAgentSSR && license.IsInternal },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.VideoProxy, Enabled = license.LiveAgentVideoProxy },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.DRZ, Enabled = license.DRZ },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.MACS, Enabled = license.LiveAgentMACS },
                new BranemexLiveAgentRestApiContract { LiveAgentTypeEnum = LiveAgentTypeEnum.DjiCloud, Enabled = license.Dji}
            };

            // ExpirationDate is passed through as stored and is not compared with the current date
            // here. The flags are reported the same way whether or not that date has passed.
            return new BranemexAgentLicenseInformationRestApiContract
            {
                ExpirationDate = license.ExpirationDate,
                IsInternal = license.IsInternal,
                BranemexAgents = branemexAgents,
                RestApiAgent = resApiLicense,
                BranemexLiveLicense = branemexLiveLicense,
                BranemexLiveAgents = branemexLiveAgents,
                LicenceVersion = license.Version,
                ApplicationVersion = appVersion
            };
        }
    }
}
