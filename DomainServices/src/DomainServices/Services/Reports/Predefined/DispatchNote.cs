/*
 * Lays out a portrait A4 report from three subreports: one in the top margin and two stacked in
 * the detail band. The bottom margin shows a "Seite:" label next to the page number. Twelve hidden
 * parameters are declared, registered and placed in the parameter panel. The subreport classes
 * supply the real content, and the constructor must run InitializeComponent before the report is
 * used.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using System.Data;
using System.Collections.Generic;
using DevExpress.DataAccess.ObjectBinding;

namespace DomainServices.Services.Reports.Predefined {
    
    public class DispatchNote : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRSubreport subreport1;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRSubreport subreport3;
        private DevExpress.XtraReports.UI.XRSubreport subreport2;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo1;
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

        public DispatchNote() {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal and only when it exists, then
        /// always runs base disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The TopMargin and BottomMargin band heights (199.043 and 53.125) repeat the top and
        /// bottom values in Margins, so a change to one needs the other. subreport2 sits at y=0 and
        /// subreport3 at y=23, each 23 high, so they stack with no gap.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispatchNote));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.subreport1 = new DevExpress.XtraReports.UI.XRSubreport();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.subreport3 = new DevExpress.XtraReports.UI.XRSubreport();
            this.subreport2 = new DevExpress.XtraReports.UI.XRSubreport();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.label1 = new DevExpress.XtraReports.UI.XRLabel();
            this.pageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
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
            this.subreport1});
            this.TopMargin.HeightF = 199.043F;
            this.TopMargin.Name = "TopMargin";
            // 
            // subreport1
            // 
            this.subreport1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.subreport1.Name = "subreport1";
            this.subreport1.ReportSource = new global::Services.Reports.Predefined.DispatchNote_Subreport_1();
            this.subreport1.SizeF = new System.Drawing.SizeF(821.777F, 23F);
            // 
            // Detail
            // 
            this.Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.subreport3,
            this.subreport2});
            this.Detail.HeightF = 86.458F;
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseBorders = false;
            // 
            // subreport3
            // 
            this.subreport3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.subreport3.Name = "subreport3";
            this.subreport3.ReportSource = new global::Services.Reports.Predefined.DispatchNote_Subreport_3();
            this.subreport3.SizeF = new System.Drawing.SizeF(821.777F, 23F);
            // 
            // subreport2
            // 
            this.subreport2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.subreport2.Name = "subreport2";
            this.subreport2.ReportSource = new global::Services.Reports.Predefined.DispatchNote_Subreport_2();
            this.subreport2.SizeF = new System.Drawing.SizeF(821.777F, 23F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label1,
            this.pageInfo1});
            this.BottomMargin.HeightF = 53.125F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // label1
            // 
            this.label1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label1.LocationFloat = new DevExpress.Utils.PointFloat(685.417F, 19.708F);
            this.label1.Multiline = true;
            this.label1.Name = "label1";
            this.label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.label1.SizeF = new System.Drawing.SizeF(67.708F, 23F);
            this.label1.StylePriority.UseFont = false;
            this.label1.StylePriority.UseTextAlignment = false;
            this.label1.Text = "Seite:";
            this.label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // pageInfo1
            // 
            this.pageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(754.069F, 19.708F);
            this.pageInfo1.Name = "pageInfo1";
            this.pageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.pageInfo1.SizeF = new System.Drawing.SizeF(61.458F, 23F);
            this.pageInfo1.StylePriority.UseTextAlignment = false;
            this.pageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            this.Country.ValueInfo = "Germany";
            this.Country.Visible = false;
            // 
            // Street
            // 
            this.Street.Description = "Street";
            this.Street.Name = "Street";
            this.Street.ValueInfo = "Example Street 1";
            this.Street.Visible = false;
            // 
            // PostalCode
            // 
            this.PostalCode.Description = "PostalCode";
            this.PostalCode.Name = "PostalCode";
            this.PostalCode.ValueInfo = "12345";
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
            this.City.ValueInfo = "Example City";
            this.City.Visible = false;
            // 
            // Footer
            // 
            this.Footer.Description = "Footer";
            this.Footer.Name = "Footer";
            this.Footer.ValueInfo = "Hiere is the Footer";
            this.Footer.Visible = false;
            // 
            // Header
            // 
            this.Header.Description = "Header";
            this.Header.Name = "Header";
            this.Header.ValueInfo = "Example Company GMBH";
            this.Header.Visible = false;
            // 
            // Organization
            // 
            this.Organization.Description = "Organization";
            this.Organization.Name = "Organization";
            this.Organization.ValueInfo = "Example Company";
            this.Organization.Visible = false;
            // 
            // State
            // 
            this.State.Description = "State";
            this.State.Name = "State";
            this.State.ValueInfo = "Example City";
            this.State.Visible = false;
            // 
            // User
            // 
            this.User.Description = "User";
            this.User.Name = "User";
            this.User.ValueInfo = "Doe, Jane";
            this.User.Visible = false;
            // 
            // DispatchNote
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.BottomMargin});
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(1.042F, 4.167F, 199.043F, 53.125F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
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
