/*
 * Lists the agent kinds that the gRPC service exchanges, as an enum mapped to protobuf. Each
 * member has an OriginalName attribute with its spelling in the proto definition.
 * Google.Protobuf's JSON formatter and parser use that spelling instead of the C# member name, so
 * IgnisAcp is written as "IgnisACP" and CxMpfeuer as "CX_MPFeuer". The integers are the values
 * sent on the wire. Changing or reusing one changes how messages that are already encoded, and
 * other peers using the same proto, read that agent.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum AgentType
    {
        /// <summary>
        /// When this enum backs a protobuf field, zero is the value read for a field that was never
        /// set, so a message without an agent type arrives as LocalFallback.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LocalFallback")]
        LocalFallback = 0,
        [Google.Protobuf.Reflection.OriginalName("Email")]
        Email = 1,
        [Google.Protobuf.Reflection.OriginalName("IprSvc")]
        IprSvc = 2,
        [Google.Protobuf.Reflection.OriginalName("Sync")]
        Sync = 3,
        [Google.Protobuf.Reflection.OriginalName("Telematics")]
        Telematics = 5,
        [Google.Protobuf.Reflection.OriginalName("Seb")]
        Seb = 6,
        [Google.Protobuf.Reflection.OriginalName("ElsMissionCleaner")]
        ElsMissionCleaner = 7,
        [Google.Protobuf.Reflection.OriginalName("LogFilesCleaner")]
        LogFilesCleaner = 8,
        [Google.Protobuf.Reflection.OriginalName("RestApi")]
        RestApi = 9,
        [Google.Protobuf.Reflection.OriginalName("TetraComPort")]
        TetraComPort = 11,
        [Google.Protobuf.Reflection.OriginalName("Cobra")]
        Cobra = 12,
        [Google.Protobuf.Reflection.OriginalName("IgnisACP")]
        IgnisAcp = 13,
        [Google.Protobuf.Reflection.OriginalName("Divera")]
        Divera = 14,
        [Google.Protobuf.Reflection.OriginalName("HELS")]
        Hels = 15,
        [Google.Protobuf.Reflection.OriginalName("IxraDexLvS")]
        IxraDexLvS = 16,
        [Google.Protobuf.Reflection.OriginalName("GeneralRestApi")]
        GeneralRestApi = 17,
        [Google.Protobuf.Reflection.OriginalName("NIDAeMANV")]
        NidaeManv = 18,
        [Google.Protobuf.Reflection.OriginalName("EMID")]
        Emid = 19,
        [Google.Protobuf.Reflection.OriginalName("KEZ")]
        Kez = 20,
        [Google.Protobuf.Reflection.OriginalName("Eldis3")]
        Eldis3 = 21,
        [Google.Protobuf.Reflection.OriginalName("Katsys")]
        Katsys = 22,
        [Google.Protobuf.Reflection.OriginalName("MAUXML")]
        Mauxml = 23,
        [Google.Protobuf.Reflection.OriginalName("ZfCloud")]
        ZfCloud = 24,
        [Google.Protobuf.Reflection.OriginalName("RTMLardis")]
        Rtmlardis = 25,
        [Google.Protobuf.Reflection.OriginalName("SepuraPEI")]
        SepuraPei = 26,
        [Google.Protobuf.Reflection.OriginalName("IxraDexCiS")]
        IxraDexCiS = 27,
        [Google.Protobuf.Reflection.OriginalName("SegItApi")]
        SegItApi = 28,
        [Google.Protobuf.Reflection.OriginalName("CksCelios")]
        CksCelios = 29,
        [Google.Protobuf.Reflection.OriginalName("MecomMoWaS")]
        MecomMoWaS = 30,
        [Google.Protobuf.Reflection.OriginalName("Ivena")]
        Ivena = 31,
        [Google.Protobuf.Reflection.OriginalName("Divi")]
        Divi = 32,
        [Google.Protobuf.Reflection.OriginalName("Status3IT")]
        Status3It = 33,
        [Google.Protobuf.Reflection.OriginalName("MotorolaPEI")]
        MotorolaPei = 34,
        [Google.Protobuf.Reflection.OriginalName("FiveG")]
        FiveG = 36,
        [Google.Protobuf.Reflection.OriginalName("AlarmMail")]
        AlarmMail = 37,
        [Google.Protobuf.Reflection.OriginalName("RescueTrack")]
        RescueTrack = 38,
        [Google.Protobuf.Reflection.OriginalName("ComBOX")]
        ComBox = 39,
        [Google.Protobuf.Reflection.OriginalName("DMEAlarm")]
        Dmealarm = 40,
        [Google.Protobuf.Reflection.OriginalName("ElsApi")]
        ElsApi = 41,
        [Google.Protobuf.Reflection.OriginalName("FrequentisLiveX")]
        FrequentisLiveX = 42,
        [Google.Protobuf.Reflection.OriginalName("FireApp")]
        FireApp = 43,
        [Google.Protobuf.Reflection.OriginalName("AlamoFe2")]
        AlamoFe2 = 44,
        [Google.Protobuf.Reflection.OriginalName("ReichertTetra")]
        ReichertTetra = 45,
        [Google.Protobuf.Reflection.OriginalName("Hexagon")]
        Hexagon = 46,
        [Google.Protobuf.Reflection.OriginalName("CX_MPFeuer")]
        CxMpfeuer = 47,
    }
}
