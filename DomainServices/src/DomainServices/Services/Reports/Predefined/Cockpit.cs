namespace DomainServices.Services.Reports.Predefined
{
    /// <summary>
    /// Blank cockpit layout with only margin and detail bands and the hidden standard parameters; no data source feeds it.
    /// </summary>
    public class Cockpit : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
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
        private System.ComponentModel.IContainer components = null;

        public Cockpit()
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
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Logo = new DevExpress.XtraReports.Parameters.Parameter();
            Country = new DevExpress.XtraReports.Parameters.Parameter();
            Street = new DevExpress.XtraReports.Parameters.Parameter();
            PostalCode = new DevExpress.XtraReports.Parameters.Parameter();
            AddressLine2 = new DevExpress.XtraReports.Parameters.Parameter();
            City = new DevExpress.XtraReports.Parameters.Parameter();
            Footer = new DevExpress.XtraReports.Parameters.Parameter();
            Header = new DevExpress.XtraReports.Parameters.Parameter();
            Organization = new DevExpress.XtraReports.Parameters.Parameter();
            State = new DevExpress.XtraReports.Parameters.Parameter();
            User = new DevExpress.XtraReports.Parameters.Parameter();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // TopMargin
            // 
            TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            // 
            // BottomMargin
            // 
            BottomMargin.Name = "BottomMargin";
            // 
            // Logo
            // 
            Logo.Description = "Logo";
            Logo.Enabled = false;
            Logo.Name = "Logo";
            Logo.Visible = false;
            // 
            // Country
            // 
            Country.Description = "Country";
            Country.Enabled = false;
            Country.Name = "Country";
            Country.Visible = false;
            // 
            // Street
            // 
            Street.Description = "Street";
            Street.Enabled = false;
            Street.Name = "Street";
            Street.Visible = false;
            // 
            // PostalCode
            // 
            PostalCode.Description = "PostalCode";
            PostalCode.Enabled = false;
            PostalCode.Name = "PostalCode";
            PostalCode.Visible = false;
            // 
            // AddressLine2
            // 
            AddressLine2.Description = "AddressLine2";
            AddressLine2.Enabled = false;
            AddressLine2.Name = "AddressLine2";
            AddressLine2.Visible = false;
            // 
            // City
            // 
            City.Description = "City";
            City.Enabled = false;
            City.Name = "City";
            City.Visible = false;
            // 
            // Footer
            // 
            Footer.Description = "Footer";
            Footer.Enabled = false;
            Footer.Name = "Footer";
            Footer.Visible = false;
            // 
            // Header
            // 
            Header.Description = "Header";
            Header.Enabled = false;
            Header.Name = "Header";
            Header.Visible = false;
            // 
            // Organization
            // 
            Organization.Description = "Organization";
            Organization.Enabled = false;
            Organization.Name = "Organization";
            Organization.Visible = false;
            // 
            // State
            // 
            State.Description = "State";
            State.Enabled = false;
            State.Name = "State";
            State.Visible = false;
            // 
            // User
            // 
            User.Description = "User";
            User.Enabled = false;
            User.Name = "User";
            User.Visible = false;
            // 
            // Cockpit
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, BottomMargin });
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User });
            Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
