/*
 * Builds an A4 report with no data binding. Its detail band holds six subreports laid out in
 * stacked rows. It also declares twelve parameters that are all hidden from the parameter panel.
 * Creating an instance runs the designer setup, which assembles the bands, the subreports and the
 * parameters in one pass.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Parameters;


namespace DomainServices.Services.Reports.Predefined
{
    public class Area : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRSubreport subreport6;
        private DevExpress.XtraReports.UI.XRSubreport subreport5;
        private DevExpress.XtraReports.UI.XRSubreport subreport4;
        private DevExpress.XtraReports.UI.XRSubreport subreport3;
        private DevExpress.XtraReports.UI.XRSubreport subreport2;
        private DevExpress.XtraReports.UI.XRSubreport subreport1;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed as Guid, and both disabled and hidden, so it cannot be edited from the parameter
        /// panel.
        /// </summary>
        private Parameter messageId;
        private Parameter Logo;
        private Parameter Country;
        private Parameter Street;
        private Parameter PostalCode;
        private Parameter AddressLine2;
        private Parameter City;
        private Parameter Footer;
        private Parameter Header;
        private Parameter Organization;
        private Parameter State;
        private Parameter User;
        private IContainer components = null;

        public Area()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose and only when one exists,
        /// then always defers to the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Subreport4 fills the gap between subreport2 and subreport3: 370.832 + 35.303 = 406.135,
        /// which is about where subreport3 starts (406.136). Its top plus height, 34.826 + 35.091 =
        /// 69.917, is where subreport6 begins.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Area));
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            subreport6 = new DevExpress.XtraReports.UI.XRSubreport();
            subreport5 = new DevExpress.XtraReports.UI.XRSubreport();
            subreport4 = new DevExpress.XtraReports.UI.XRSubreport();
            subreport3 = new DevExpress.XtraReports.UI.XRSubreport();
            subreport2 = new DevExpress.XtraReports.UI.XRSubreport();
            subreport1 = new DevExpress.XtraReports.UI.XRSubreport();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            messageId = new Parameter();
            Logo = new Parameter();
            Country = new Parameter();
            Street = new Parameter();
            PostalCode = new Parameter();
            AddressLine2 = new Parameter();
            City = new Parameter();
            Footer = new Parameter();
            Header = new Parameter();
            Organization = new Parameter();
            State = new Parameter();
            User = new Parameter();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 28.207F;
            TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { subreport6, subreport5, subreport4, subreport3, subreport2, subreport1 });
            Detail.HeightF = 122.013F;
            Detail.Name = "Detail";
            Detail.StylePriority.UseBorders = false;
            // 
            // subreport6
            // 
            subreport6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 69.917F);
            subreport6.Name = "subreport6";
            subreport6.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_6();
            subreport6.SizeF = new System.Drawing.SizeF(825.955F, 23F);
            // 
            // subreport5
            // 
            subreport5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            subreport5.Name = "subreport5";
            subreport5.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_5();
            subreport5.SizeF = new System.Drawing.SizeF(808.154F, 23F);
            // 
            // subreport4
            // 
            subreport4.LocationFloat = new DevExpress.Utils.PointFloat(370.832F, 34.826F);
            subreport4.Name = "subreport4";
            subreport4.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_4();
            subreport4.SizeF = new System.Drawing.SizeF(35.303F, 35.091F);
            // 
            // subreport3
            // 
            subreport3.LocationFloat = new DevExpress.Utils.PointFloat(406.136F, 46.917F);
            subreport3.Name = "subreport3";
            subreport3.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_3();
            subreport3.SizeF = new System.Drawing.SizeF(397.868F, 23F);
            // 
            // subreport2
            // 
            subreport2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46.917F);
            subreport2.Name = "subreport2";
            subreport2.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_2();
            subreport2.SizeF = new System.Drawing.SizeF(370.833F, 23F);
            // 
            // subreport1
            // 
            subreport1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subreport1.Name = "subreport1";
            subreport1.ReportSource = new global::Services.Reports.Predefined.Area_Subreport_1();
            subreport1.SizeF = new System.Drawing.SizeF(409.261F, 23F);
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 1.049F;
            BottomMargin.Name = "BottomMargin";
            // 
            // messageId
            // 
            messageId.Enabled = false;
            messageId.Name = "messageId";
            messageId.Type = typeof(Guid);
            messageId.ValueInfo = "00000000-0000-0000-0000-000000000000";
            messageId.Visible = false;
            // 
            // Logo
            // 
            Logo.Description = "Logo";
            Logo.Name = "Logo";
            Logo.ValueInfo = resources.GetString("Logo.ValueInfo");
            Logo.Visible = false;
            // 
            // Country
            // 
            Country.Description = "Country";
            Country.Name = "Country";
            Country.Visible = false;
            // 
            // Street
            // 
            Street.Description = "Street";
            Street.Name = "Street";
            Street.Visible = false;
            // 
            // PostalCode
            // 
            PostalCode.Description = "PostalCode";
            PostalCode.Name = "PostalCode";
            PostalCode.Visible = false;
            // 
            // AddressLine2
            // 
            AddressLine2.Description = "AddressLine2";
            AddressLine2.Name = "AddressLine2";
            AddressLine2.Visible = false;
            // 
            // City
            // 
            City.Description = "City";
            City.Name = "City";
            City.Visible = false;
            // 
            // Footer
            // 
            Footer.Description = "Footer";
            Footer.Name = "Footer";
            Footer.Visible = false;
            // 
            // Header
            // 
            Header.Description = "Header";
            Header.Name = "Header";
            Header.Visible = false;
            // 
            // Organization
            // 
            Organization.Description = "Organization";
            Organization.Name = "Organization";
            Organization.Visible = false;
            // 
            // State
            // 
            State.Description = "State";
            State.Name = "State";
            State.Visible = false;
            // 
            // User
            // 
            User.Description = "User";
            User.Name = "User";
            User.ValueInfo = "Administrator";
            User.Visible = false;
            // 
            // Area
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, BottomMargin });
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Margins = new DevExpress.Drawing.DXMargins(1.042F, 0F, 28.207F, 1.049F);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] { new DevExpress.XtraReports.Parameters.ParameterLayoutItem(messageId, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Logo, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Country, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Street, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(PostalCode, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(AddressLine2, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(City, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Footer, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Header, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Organization, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(State, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(User, DevExpress.XtraReports.Parameters.Orientation.Horizontal) });
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { messageId, Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User });
            Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
