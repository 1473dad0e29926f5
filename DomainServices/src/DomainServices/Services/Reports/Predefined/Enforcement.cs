    /*
     * Lays out a landscape A4 report, 1169 wide by 827 high, from five subreports. One sits in the
     * top margin. In the detail band, three sit side by side on the first 23-unit row and one
     * full-width subreport sits below them. It declares the same twelve hidden parameters as the
     * dispatch note, with defaults only for Logo, User and messageId.
     */
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Parameters;
    using System.Collections.Generic;
    
    namespace DomainServices.Services.Reports.Predefined {
        
        public class Enforcement : DevExpress.XtraReports.UI.XtraReport {
            private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
            private DevExpress.XtraReports.UI.XRSubreport subreport5;
            private DevExpress.XtraReports.UI.DetailBand Detail;
            private DevExpress.XtraReports.UI.XRSubreport subreport4;
            private DevExpress.XtraReports.UI.XRSubreport subreport3;
            private DevExpress.XtraReports.UI.XRSubreport subreport2;
            private DevExpress.XtraReports.UI.XRSubreport subreport1;
            private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
            private DevExpress.XtraReports.Parameters.Parameter messageId;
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

            public Enforcement() {
                InitializeComponent();
            }

            /// <summary>
            /// Disposes the container only when disposing explicitly and it is non-null, and base
            /// disposal always follows.
            /// </summary>
            protected override void Dispose(bool disposing) {
                if (disposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// The first detail row spans x 0–300 for subreport1, 383.333–639.583 for subreport3
            /// and 737.5–1136.458 for subreport2, so they don't overlap. subreport4's width of
            /// 1167.952 fits within the 1169 page minus the 1.042 left margin. TopMargin height
            /// 87.583 matches the top value in Margins.
            /// </summary>
            private void InitializeComponent() {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Enforcement));
                this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
                this.subreport5 = new DevExpress.XtraReports.UI.XRSubreport();
                this.Detail = new DevExpress.XtraReports.UI.DetailBand();
                this.subreport4 = new DevExpress.XtraReports.UI.XRSubreport();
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
                this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                this.subreport5});
                this.TopMargin.HeightF = 87.583F;
                this.TopMargin.Name = "TopMargin";
                // 
                // subreport5
                // 
                this.subreport5.LocationFloat = new DevExpress.Utils.PointFloat(19.792F, 0F);
                this.subreport5.Name = "subreport5";
                this.subreport5.ReportSource = new global::Services.Reports.Predefined.Enforcement_Subreport_5();
                this.subreport5.SizeF = new System.Drawing.SizeF(241.65F, 23F);
                // 
                // Detail
                // 
                this.Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
                this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
                this.subreport4,
                this.subreport3,
                this.subreport2,
                this.subreport1});
                this.Detail.HeightF = 210.417F;
                this.Detail.Name = "Detail";
                this.Detail.StylePriority.UseBorders = false;
                // 
                // subreport4
                // 
                this.subreport4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
                this.subreport4.Name = "subreport4";
                this.subreport4.ReportSource = new global::Services.Reports.Predefined.Enforcement_Subreport_4();
                this.subreport4.SizeF = new System.Drawing.SizeF(1167.952F, 23F);
                // 
                // subreport3
                // 
                this.subreport3.LocationFloat = new DevExpress.Utils.PointFloat(383.333F, 0F);
                this.subreport3.Name = "subreport3";
                this.subreport3.ReportSource = new global::Services.Reports.Predefined.Enforcement_Subreport_3();
                this.subreport3.SizeF = new System.Drawing.SizeF(256.25F, 23F);
                // 
                // subreport2
                // 
                this.subreport2.LocationFloat = new DevExpress.Utils.PointFloat(737.5F, 0F);
                this.subreport2.Name = "subreport2";
                this.subreport2.ReportSource = new global::Services.Reports.Predefined.Enforcement_Subreport_2();
                this.subreport2.SizeF = new System.Drawing.SizeF(398.958F, 23F);
                // 
                // subreport1
                // 
                this.subreport1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
                this.subreport1.Name = "subreport1";
                this.subreport1.ReportSource = new global::Services.Reports.Predefined.Enforcement_Subreport_1();
                this.subreport1.SizeF = new System.Drawing.SizeF(300F, 23F);
                // 
                // BottomMargin
                // 
                this.BottomMargin.HeightF = 1.042F;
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
                // Enforcement
                // 
                this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
                this.TopMargin,
                this.Detail,
                this.BottomMargin});
                this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
                this.Landscape = true;
                this.Margins = new DevExpress.Drawing.DXMargins(1.042F, 0F, 87.583F, 1.042F);
                this.PageHeight = 827;
                this.PageWidth = 1169;
                this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
                this.ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] {
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.messageId, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Logo, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Country, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Street, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.PostalCode, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.AddressLine2, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.City, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Footer, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Header, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.Organization, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.State, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
                new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.User, DevExpress.XtraReports.Parameters.Orientation.Horizontal)});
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
        }
    }
