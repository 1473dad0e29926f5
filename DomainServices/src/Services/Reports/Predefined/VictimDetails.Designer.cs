namespace Services.Reports.Predefined
{
    public class VictimDetails : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.Parameters.Parameter Logo;
        private DevExpress.XtraReports.Parameters.Parameter Country;
        private DevExpress.XtraReports.Parameters.Parameter Street;
        private DevExpress.XtraReports.Parameters.Parameter PostalCode;
        private DevExpress.XtraReports.Parameters.Parameter AddressLine2;
        private DevExpress.XtraReports.Parameters.Parameter City;
        private DevExpress.XtraReports.Parameters.Parameter Footer;
        private DevExpress.XtraReports.Parameters.Parameter Header;
        private DevExpress.XtraReports.Parameters.Parameter Organization;
        private DevExpress.XtraReports.Parameters.Parameter State;
        private DevExpress.XtraReports.Parameters.Parameter User;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private System.ComponentModel.IContainer components = null;

        public VictimDetails()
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
            this.components = new System.ComponentModel.Container();
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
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
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 423F;
            this.Detail.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail.MultiColumn.ColumnSpacing = 25F;
            this.Detail.MultiColumn.ColumnWidth = 902F;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 200F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 232F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Logo
            // 
            this.Logo.Description = "Logo";
            this.Logo.Enabled = false;
            this.Logo.Name = "Logo";
            this.Logo.Visible = false;
            // 
            // Country
            // 
            this.Country.Description = "Country";
            this.Country.Enabled = false;
            this.Country.Name = "Country";
            this.Country.ValueInfo = "Germany";
            this.Country.Visible = false;
            // 
            // Street
            // 
            this.Street.Description = "Street";
            this.Street.Enabled = false;
            this.Street.Name = "Street";
            this.Street.ValueInfo = "Example Street 1";
            this.Street.Visible = false;
            // 
            // PostalCode
            // 
            this.PostalCode.Description = "PostalCode";
            this.PostalCode.Enabled = false;
            this.PostalCode.Name = "PostalCode";
            this.PostalCode.ValueInfo = "12345";
            this.PostalCode.Visible = false;
            // 
            // AddressLine2
            // 
            this.AddressLine2.Description = "AddressLine2";
            this.AddressLine2.Enabled = false;
            this.AddressLine2.Name = "AddressLine2";
            this.AddressLine2.Type = typeof(int);
            this.AddressLine2.ValueInfo = "0";
            this.AddressLine2.Visible = false;
            // 
            // City
            // 
            this.City.Description = "City";
            this.City.Enabled = false;
            this.City.Name = "City";
            this.City.ValueInfo = "Example City";
            this.City.Visible = false;
            // 
            // Footer
            // 
            this.Footer.Description = "Footer";
            this.Footer.Enabled = false;
            this.Footer.Name = "Footer";
            this.Footer.ValueInfo = "Hiere is the Footer";
            this.Footer.Visible = false;
            // 
            // Header
            // 
            this.Header.Description = "Header";
            this.Header.Enabled = false;
            this.Header.Name = "Header";
            this.Header.ValueInfo = "Example Company GmbH";
            this.Header.Visible = false;
            // 
            // Organization
            // 
            this.Organization.Description = "Organization";
            this.Organization.Enabled = false;
            this.Organization.Name = "Organization";
            this.Organization.Type = typeof(int);
            this.Organization.ValueInfo = "0";
            this.Organization.Visible = false;
            // 
            // State
            // 
            this.State.Description = "State";
            this.State.Enabled = false;
            this.State.Name = "State";
            this.State.ValueInfo = "Example State";
            this.State.Visible = false;
            // 
            // User
            // 
            this.User.Description = "User";
            this.User.Enabled = false;
            this.User.Name = "User";
            this.User.ValueInfo = "Doe, John";
            this.User.Visible = false;
            // 
            // objectDataSource1
            // 
            parameter1.Name = "serviceProvider";
            parameter1.Type = typeof(System.IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] {
            parameter1});
            this.objectDataSource1.Constructor = objectConstructorInfo1;
            this.objectDataSource1.DataMember = "Value";
            this.objectDataSource1.DataSource = typeof(Services.Reports.Internal.Subservices.VictimDetailsReportDataSourceSubservice);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Age]")});
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(133.2604F, 50.03127F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(497.4167F, 70.11459F);
            this.xrLabel1.Text = "xrLabel1";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Gender]")});
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(133.2604F, 153.1129F);
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.xrLabel2.Text = "xrLabel2";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FirstName]")});
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(133.2604F, 247.04F);
            this.xrLabel3.Multiline = true;
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(254F, 58.42F);
            this.xrLabel3.Text = "xrLabel3";
            // 
            // VictimDetails
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(130F, 141F, 200F, 232F);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] {
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Logo, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Country, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Street, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.PostalCode, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.AddressLine2, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.City, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Footer, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Header, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Organization, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.State, DevExpress.XtraReports.Parameters.Orientation.Vertical),
            new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.User, DevExpress.XtraReports.Parameters.Orientation.Vertical)});
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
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
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 12;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
