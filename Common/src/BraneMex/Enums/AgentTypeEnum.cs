using Common.Attributes;

namespace BraneMex.Enums
{
	/// <summary>
	/// Enum definitions for all BraneMex agents that can be started.
	/// Not all of them are apparent in the user interface.
	/// </summary>
	[GenerateClientEnum]
	public enum AgentTypeEnum
	{
        /// <summary>
        /// The LocalFallback agent is a system agent for every node that is automatically
        /// started on startup and handles error messages when no other agent can take them.
        /// It cannot be deleted nor be changed by hand.
        /// </summary>
        LocalFallback = 0,

        /// <summary>
        /// The email agent receives and sends E-Mails, depending on the agent username and server name.
        /// </summary>
        Email = 1,

        /// <summary>
        /// The IPRSvc agent is a WebService client for Cisco's IPR WebService.
        /// It updates the roaming users integrated into Cisco's IPX proxy server every 15 minutes.
        /// </summary>
        IprSvc = 2,

        /// <summary>
        /// The sync agent is used for backing up BraneMex2 settings.
        /// It supports the replication of PhoneAddressBook entries from a master BraneMex
        /// to several destination BraneMex computers.
        /// </summary>
        Sync = 3,

        /// <summary>
        /// The telematics agent fetches ENA stamm_data for TMC (telematics) messages.
        /// </summary>
        Telematics = 5,

        /// <summary>
        /// The SEB agent connects to SGX-SEB over HTTP and manages the data flow between the Integration
        /// Module and a SEB client.
        /// This is used for communication in hospital and laboratory environments.
        /// </summary>
        Seb = 6,

        /// <summary>
        /// The Cleaning Agent removes E-LS mission data when their mission status is set to Finished.
        /// The agent also cleans entity positions for specifc missions with missing position time updates.
        /// This prevents Command-X from having to check missions that are not available anymore.
        /// Messages and associated files are automatically removed after the retention time has passed.
        /// </summary>
        ElsMissionCleaner = 7,

        /// <summary>
        /// The LogFilesCleaner cleans old log files after a certain amount of time.
        /// </summary>
        LogFilesCleaner = 8,

        /// <summary>
        /// Rest Api Modul for BraneMex Web.
        /// </summary>
        RestApi = 9,

        /// <summary>
        /// TetraCOM TCP/IP port based communication via Tetra Ports.
        /// </summary>
        TetraComPort = 11,

        /// <summary>
        /// Internal communications management system of a railway operator.
        /// </summary>
        Cobra = 12,

        /// <summary>
        /// IGNIS ACP alarm ID.
        /// </summary>
        IgnisACP = 13,

        /// <summary>
        /// Divera.
        /// </summary>
        Divera = 14,

        /// <summary>
        ///Alarmteletext - Hessische ELS 112
        /// </summary>
        HELS = 15,

        /// <summary>
        /// System to automate the generation of deployment folders.
        /// </summary>
        IxraDexLvS = 16,

        /// <summary>
        /// General rest api device listener agent
        /// </summary>
        GeneralRestApi = 17,

        /// <summary>
        /// NI3-DA eMANV
        /// </summary>
        NIDAeMANV = 18,


        /// <summary>
        /// A universal XML based protocol that enables two-way communication of messages.
        /// </summary>
        EMID = 19,

        /// <summary>
        /// Standardized procedure for structured XML reports in the healthcare sector.
        /// </summary>
        KEZ = 20,

        /// <summary>
        /// eldis3
        /// </summary>
        Eldis3 = 21,

        /// <summary>
        /// Command and control system by Firesoftware GmbH.
        /// </summary>
        Katsys = 22,

        /// <summary>
        /// Military automatic alarm procedure (Multifunction Alarm and Control).
        /// </summary>
        MAUXML = 23,

        /// <summary>
        /// Cloud storage.
        /// </summary>
        ZfCloud = 24,

        /// <summary>
        /// RTM Lardis.
        /// </summary>
        RTMLardis = 25,

        /// <summary>
        /// Sepura PEI.
        /// </summary>
        SepuraPEI = 26,

        /// <summary>
        /// IxraDexCiS.
        /// </summary>
        IxraDexCiS = 27,

        /// <summary>
        /// SEG IT.
        /// </summary>
        SegItApi = 28,

        /// <summary>
        /// CKS Celios.
        /// </summary>
        CksCelios = 29,

        /// <summary>
        /// MeComMoWaS.
        /// </summary>
        MecomMoWaS = 30,

        /// <summary>
        /// IVENA.
        /// </summary>
        Ivena = 31,

        /// <summary>
        /// DIVI.
        /// </summary>
        Divi = 32,

        /// <summary>
        /// Status 3IT.
        /// </summary>
        Status3IT = 33,

        /// <summary>
        /// Motorola PEI.
        /// </summary>
        MotorolaPEI = 34,      

        /// <summary>
        /// 5G gateway.
        /// </summary>
        FiveG = 36,

        /// <summary>
        /// Stores all mails from the email client and allows to forward messages as mails.
        /// </summary>
        AlarmMail = 37,

        /// <summary>
        /// RescueTrack.
        /// </summary>
        RescueTrack = 38,

        /// <summary>
        /// ComBOX (VCA mobile alarming).
        /// </summary>
        ComBOX = 39,

        /// <summary>
        /// DME Alarm.
        /// </summary>
        DMEAlarm = 40,
        /// <summary>
        /// Ziel: Etablierung der Kommunikationsplattform ELS-API zum Austausch von Lagedaten zwischen den BOS.
        /// </summary>
        ElsApi = 41,

        /// <summary>
        /// FQ LivExt.
        /// </summary>
        FrequentisLiveX = 42,

        /// <summary>
        /// Fire App.
        /// </summary>
        FireApp = 43,

		/// <summary>
		/// AlamoFE2.
		/// </summary>
		AlamoFe2 = 44,

		/// <summary>
		/// Reichert Tetra.
		/// </summary>
		ReichertTetra = 45,

		/// <summary>
		/// Daltarix.
		/// </summary>
		Daltarix = 46,

		/// <summary>
		/// Hexagon OnCall.
		/// </summary>
		HexagonOnCall = 47,

		/// <summary>
		/// CX MpFeuer.
		/// </summary>
		CX_MPFeuer = 48,

        /// <summary>
        /// Bosch.
        /// </summary>
        Bosch = 49,

        /// <summary>
        /// Magirus.
        /// </summary>
        Magirus = 50,

        /// <summary>
        /// CX_Aware.
        /// </summary>
        CX_Aware = 51,

        /// <summary>
        /// EventLink.
        /// </summary>
        EventLink = 52,

        /// <summary>
        /// WeberSmartForce.
        /// </summary>
        WeberSmartForce = 53,

        /// <summary>
        /// Imbos.
        /// </summary>
        Imbos = 54,

        /// <summary>
        /// SafeFireHouse.
        /// </summary>
        SafeFireHouse = 55,
        CommSvcAgent = 56,
        TetraPei = 57,
        Unknown = 58,
        SmsApi = 59,
        ESC = 60,
        MPBOS = 61
	}
}
