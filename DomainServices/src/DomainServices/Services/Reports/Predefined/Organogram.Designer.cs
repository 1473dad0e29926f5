using DevExpress.XtraReports.Parameters;

namespace DomainServices.Services.Reports.Predefined
{
    public class Organogram : DevExpress.XtraReports.UI.XtraReport
	{
		private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
		private DevExpress.XtraReports.UI.DetailBand Detail;
		private DevExpress.XtraReports.UI.XRSubreport subreport3;
		private DevExpress.XtraReports.UI.XRSubreport subreport2;
		private DevExpress.XtraReports.UI.XRSubreport subreport1;
		private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.Parameters.Parameter messageId;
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
        private System.ComponentModel.IContainer components = null;

        public Organogram()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Organogram));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.subreport3 = new DevExpress.XtraReports.UI.XRSubreport();
            this.subreport2 = new DevExpress.XtraReports.UI.XRSubreport();
            this.subreport1 = new DevExpress.XtraReports.UI.XRSubreport();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.messageId = new DevExpress.XtraReports.Parameters.Parameter();
            this.Logo = new DevExpress.XtraReports.Parameters.Parameter();
            this.Country = new DevExpress.XtraReports.Parameters.Parameter();
            this.Street = new DevExpress.XtraReports.Parameters.Parameter();
            this.PostalCode = new DevExpress.XtraReports.Parameters.Parameter();
            this.AddressLine2 = new DevExpress.XtraReports.Parameters.Parameter();
            this.City = new DevExpress.XtraReports.Parameters.Parameter();
            this.Footer = new DevExpress.XtraReports.Parameters.Parameter();
            this.Header = new DevExpress.XtraReports.Parameters.Parameter();
            this.Organization = new DevExpress.XtraReports.Parameters.Parameter();
            this.State = new DevExpress.XtraReports.Parameters.Parameter();
            this.User = new DevExpress.XtraReports.Parameters.Parameter();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 44.792F;
            this.TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.subreport3,
            this.subreport2,
            this.subreport1});
            this.Detail.HeightF = 197.917F;
            this.Detail.Name = "Detail";
            // 
            // subreport3
            // 
            this.subreport3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.subreport3.Name = "subreport3";
            this.subreport3.ReportSource = new global::Services.Reports.Predefined.Organogramm_Subreport_3();
            this.subreport3.SizeF = new System.Drawing.SizeF(558.317F, 23F);
            // 
            // subreport2
            // 
            this.subreport2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.subreport2.Name = "subreport2";
            this.subreport2.ReportSource = new global::Services.Reports.Predefined.Organogramm_Subreport_2();
            this.subreport2.SizeF = new System.Drawing.SizeF(558.317F, 23F);
            // 
            // subreport1
            // 
            this.subreport1.LocationFloat = new DevExpress.Utils.PointFloat(558.317F, 0F);
            this.subreport1.Name = "subreport1";
            this.subreport1.ReportSource = new global::Services.Reports.Predefined.Organogramm_Subreport_1();
            this.subreport1.SizeF = new System.Drawing.SizeF(572.475F, 23F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Name = "BottomMargin";
            // 
            // messageId
            // 
            this.messageId.Enabled = false;
            this.messageId.Name = "messageId";
            this.messageId.Type = typeof(System.Guid);
            this.messageId.ValueInfo = "00000000-0000-0000-0000-000000000000";
            this.messageId.Visible = false;
            // 
            // Logo
            // 
            this.Logo.Description = "Logo";
            this.Logo.Name = "Logo";
            this.Logo.ValueInfo = resources.GetString("Logo.ValueInfo");
            this.Logo.Visible = false;
            // 
            // Country
            // 
            this.Country.Description = "Country";
            this.Country.Name = "Country";
            this.Country.Visible = false;
            // 
            // Street
            // 
            this.Street.Description = "Street";
            this.Street.Name = "Street";
            this.Street.Visible = false;
            // 
            // PostalCode
            // 
            this.PostalCode.Description = "PostalCode";
            this.PostalCode.Name = "PostalCode";
            this.PostalCode.Visible = false;
            // 
            // AddressLine2
            // 
            this.AddressLine2.Description = "AddressLine2";
            this.AddressLine2.Name = "AddressLine2";
            this.AddressLine2.Visible = false;
            // 
            // City
            // 
            this.City.Description = "City";
            this.City.Name = "City";
            this.City.Visible = false;
            // 
            // Footer
            // 
            this.Footer.Description = "Footer";
            this.Footer.Name = "Footer";
            this.Footer.Visible = false;
            // 
            // Header
            // 
            this.Header.Description = "Header";
            this.Header.Name = "Header";
            this.Header.Visible = false;
            // 
            // Organization
            // 
            this.Organization.Description = "Organization";
            this.Organization.Name = "Organization";
            this.Organization.Visible = false;
            // 
            // State
            // 
            this.State.Description = "State";
            this.State.Name = "State";
            this.State.Visible = false;
            // 
            // User
            // 
            this.User.Description = "User";
            this.User.Name = "User";
            this.User.ValueInfo = "Administrator";
            this.User.Visible = false;
            // 
            // Organogram
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.BottomMargin});
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Landscape = true;
            this.Margins = new DevExpress.Drawing.DXMargins(18.583F, 19.625F, 44.792F, 100F);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] {
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(messageId, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Logo, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Country, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Street, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(PostalCode, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(AddressLine2, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(City, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Footer, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Header, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Organization, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(State, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(User, DevExpress.XtraReports.Parameters.Orientation.Horizontal)});
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            this.messageId,
            this.Logo,
            this.Country,
            this.Street,
            this.PostalCode,
            this.AddressLine2,
            this.City,
            this.Footer,
            this.Header,
            this.Organization,
            this.State,
            this.User});
            this.Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
