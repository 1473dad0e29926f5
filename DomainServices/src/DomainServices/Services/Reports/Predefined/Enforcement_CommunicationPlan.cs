namespace DomainServices.Services.Reports.Predefined
{
    /// <summary>
    /// Communication plan of an enforcement: mission and leader on top, then one row per sector contact.
    /// </summary>
    public class Enforcement_CommunicationPlan : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.XRLabel label4;
        private DevExpress.XtraReports.UI.XRLabel label5;
        private DevExpress.XtraReports.UI.XRLabel label6;
        private DevExpress.XtraReports.UI.XRLabel label7;
        private DevExpress.XtraReports.UI.XRLabel label8;
        private DevExpress.XtraReports.UI.XRLabel label9;
        private DevExpress.XtraReports.UI.XRLabel label10;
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
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private System.ComponentModel.IContainer components = null;

        public Enforcement_CommunicationPlan()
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
            components = new System.ComponentModel.Container();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            label1 = new DevExpress.XtraReports.UI.XRLabel();
            label2 = new DevExpress.XtraReports.UI.XRLabel();
            label3 = new DevExpress.XtraReports.UI.XRLabel();
            label4 = new DevExpress.XtraReports.UI.XRLabel();
            label5 = new DevExpress.XtraReports.UI.XRLabel();
            label6 = new DevExpress.XtraReports.UI.XRLabel();
            label7 = new DevExpress.XtraReports.UI.XRLabel();
            label8 = new DevExpress.XtraReports.UI.XRLabel();
            label9 = new DevExpress.XtraReports.UI.XRLabel();
            label10 = new DevExpress.XtraReports.UI.XRLabel();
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
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // TopMargin
            // 
            TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label1, label2, label3, label4 });
            Detail.HeightF = 23F;
            Detail.Name = "Detail";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            DetailReport.DataMember = "Sectors";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label5, label6, label7, label8, label9, label10 });
            Detail1.HeightF = 23F;
            Detail1.Name = "Detail1";
            // 
            // label1
            // 
            label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Mission.MissionDefinitionValue]") });
            label1.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
            label1.Multiline = true;
            label1.Name = "label1";
            label1.SizeF = new System.Drawing.SizeF(162.500F, 23F);
            // 
            // label2
            // 
            label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Mission.MissionStartDateString]") });
            label2.LocationFloat = new DevExpress.Utils.PointFloat(162.500F, 0.000F);
            label2.Multiline = true;
            label2.Name = "label2";
            label2.SizeF = new System.Drawing.SizeF(162.500F, 23F);
            // 
            // label3
            // 
            label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.LeaderNameValue]") });
            label3.LocationFloat = new DevExpress.Utils.PointFloat(325.000F, 0.000F);
            label3.Multiline = true;
            label3.Name = "label3";
            label3.SizeF = new System.Drawing.SizeF(162.500F, 23F);
            // 
            // label4
            // 
            label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.CallSign]") });
            label4.LocationFloat = new DevExpress.Utils.PointFloat(487.500F, 0.000F);
            label4.Multiline = true;
            label4.Name = "label4";
            label4.SizeF = new System.Drawing.SizeF(162.500F, 23F);
            // 
            // label5
            // 
            label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Role]") });
            label5.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
            label5.Multiline = true;
            label5.Name = "label5";
            label5.SizeF = new System.Drawing.SizeF(108.333F, 23F);
            // 
            // label6
            // 
            label6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]") });
            label6.LocationFloat = new DevExpress.Utils.PointFloat(108.333F, 0.000F);
            label6.Multiline = true;
            label6.Name = "label6";
            label6.SizeF = new System.Drawing.SizeF(108.333F, 23F);
            // 
            // label7
            // 
            label7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Phone]") });
            label7.LocationFloat = new DevExpress.Utils.PointFloat(216.667F, 0.000F);
            label7.Multiline = true;
            label7.Name = "label7";
            label7.SizeF = new System.Drawing.SizeF(108.333F, 23F);
            // 
            // label8
            // 
            label8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CallSign]") });
            label8.LocationFloat = new DevExpress.Utils.PointFloat(325.000F, 0.000F);
            label8.Multiline = true;
            label8.Name = "label8";
            label8.SizeF = new System.Drawing.SizeF(108.333F, 23F);
            // 
            // label9
            // 
            label9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[RadioGroups]") });
            label9.LocationFloat = new DevExpress.Utils.PointFloat(433.333F, 0.000F);
            label9.Multiline = true;
            label9.Name = "label9";
            label9.SizeF = new System.Drawing.SizeF(108.333F, 23F);
            // 
            // label10
            // 
            label10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Email]") });
            label10.LocationFloat = new DevExpress.Utils.PointFloat(541.667F, 0.000F);
            label10.Multiline = true;
            label10.Name = "label10";
            label10.SizeF = new System.Drawing.SizeF(108.333F, 23F);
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
            // objectDataSource1
            // 
            objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(new DevExpress.DataAccess.ObjectBinding.Parameter("serviceProvider", typeof(System.IServiceProvider), null));
            objectDataSource1.DataMember = "Value";
            objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.CommunicationPlanReportDataSourceSubservice);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Enforcement_CommunicationPlan
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, DetailReport, BottomMargin });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User });
            Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
