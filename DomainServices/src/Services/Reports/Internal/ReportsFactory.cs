using DomainServices.Services.Reports.Predefined;

using Services.Reports.Predefined;

namespace Services.Reports.Internal
{
    /// <summary>
    /// ReportsFactory
    /// </summary>
    public static class ReportsFactory
    {
        /// <summary>
        /// Dictionary with all reports. 
        /// Key = position/key of the report in datareports
        /// value = template type
        /// </summary>
        public static Dictionary<string, Type> Reports = new Dictionary<string, Type>()
        {
            //Publicated Reports
           { "Report_MainReport_Message", typeof(global::DomainServices.Services.Reports.Predefined.Message) },
           { "Report_MainReport_MessageList", typeof(MessageList) },
           { "Report_MainReport_Overview", typeof(Overview) },
           { "Report_MainReport_Area", typeof(Area) },
           { "Report_MainReport_Department", typeof(Department) },
           { "Report_MainReport_DispatchNote", typeof(DispatchNote) },
           { "Report_MainReport_MultiMissionOverview", typeof(MultiMissionOverview) },
           { "Report_MainReport_Enforcement", typeof(Enforcement) },
           { "Report_MainReport_Enforcement_CommunicationPlan", typeof(Enforcement_CommunicationPlan) },
           { "Report_MainReport_MessageHistory", typeof(MessageHistory) },
           { "Report_MainReport_MessageOverview", typeof(MessageOverview) },
           { "Report_MainReport_Organogram", typeof(Organogram) },
           { "Report_MainReport_ResourceFMSStatus", typeof(ResourceFMSStatus) },
           { "Report_MainReport_ResourceManagement", typeof(ResourceManagement) },
           { "Report_MainReport_LandmarkObjectCard", typeof(LandmarkObjectCard) },
           { "Report_MainReport_Checklist", typeof(Checklist) },

           //Archive/Subreports
           { "Organogramm_Subreport_1", typeof(Organogramm_Subreport_1) },
           { "Organogramm_Subreport_2", typeof(Organogramm_Subreport_2) },
           { "Organogramm_Subreport_3", typeof(Organogramm_Subreport_3) },

           { "Area_Subreport_1", typeof(Area_Subreport_1) },
           { "Area_Subreport_2", typeof(Area_Subreport_2) },
           { "Area_Subreport_3", typeof(Area_Subreport_3) },
           { "Area_Subreport_4", typeof(Area_Subreport_4) },
           { "Area_Subreport_5", typeof(Area_Subreport_5) },
           { "Area_Subreport_6", typeof(Area_Subreport_6) },

           { "DispatchNote_Subreport_1", typeof(DispatchNote_Subreport_1) },
           { "DispatchNote_Subreport_2", typeof(DispatchNote_Subreport_2) },
           { "DispatchNote_Subreport_3", typeof(DispatchNote_Subreport_3) },
           
           { "Enforcement_Subreport_1", typeof(Enforcement_Subreport_1) },
           { "Enforcement_Subreport_2", typeof(Enforcement_Subreport_2) },
           { "Enforcement_Subreport_3", typeof(Enforcement_Subreport_3) },
           { "Enforcement_Subreport_4", typeof(Enforcement_Subreport_4) },
           { "Enforcement_Subreport_5", typeof(Enforcement_Subreport_5) },
           
           { "Report_MainReport_Message_4Fach_Vordruck_A5", typeof(Message_4Fach_Vordruck_A5) },
           { "Report_MainReport_Empty", typeof(Empty) },
           { "Report_MainReport_Victim", typeof(Victim) },
           { "Report_MainReport_VictimDetails", typeof(VictimDetails) },
           { "Report_MainReport_Cockpit", typeof(Cockpit) },
        };
    }
}
