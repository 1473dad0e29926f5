#pragma warning disable CS1591

namespace DomainServices.Services.Reports.Predefined {
    public class ResourceManagement : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ResourceManagement() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResourceManagement));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.pictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label56 = new DevExpress.XtraReports.UI.XRLabel();
            this.label1 = new DevExpress.XtraReports.UI.XRLabel();
            this.label54 = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.label9 = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.label10 = new DevExpress.XtraReports.UI.XRLabel();
            this.label8 = new DevExpress.XtraReports.UI.XRLabel();
            this.label7 = new DevExpress.XtraReports.UI.XRLabel();
            this.label6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label5 = new DevExpress.XtraReports.UI.XRLabel();
            this.label4 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter1 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.label65 = new DevExpress.XtraReports.UI.XRLabel();
            this.label64 = new DevExpress.XtraReports.UI.XRLabel();
            this.label63 = new DevExpress.XtraReports.UI.XRLabel();
            this.label62 = new DevExpress.XtraReports.UI.XRLabel();
            this.label61 = new DevExpress.XtraReports.UI.XRLabel();
            this.label57 = new DevExpress.XtraReports.UI.XRLabel();
            this.label21 = new DevExpress.XtraReports.UI.XRLabel();
            this.label20 = new DevExpress.XtraReports.UI.XRLabel();
            this.label19 = new DevExpress.XtraReports.UI.XRLabel();
            this.label18 = new DevExpress.XtraReports.UI.XRLabel();
            this.label17 = new DevExpress.XtraReports.UI.XRLabel();
            this.label16 = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.label2 = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.label23 = new DevExpress.XtraReports.UI.XRLabel();
            this.label22 = new DevExpress.XtraReports.UI.XRLabel();
            this.label15 = new DevExpress.XtraReports.UI.XRLabel();
            this.label14 = new DevExpress.XtraReports.UI.XRLabel();
            this.label13 = new DevExpress.XtraReports.UI.XRLabel();
            this.label3 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter2 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.label70 = new DevExpress.XtraReports.UI.XRLabel();
            this.label69 = new DevExpress.XtraReports.UI.XRLabel();
            this.label68 = new DevExpress.XtraReports.UI.XRLabel();
            this.label67 = new DevExpress.XtraReports.UI.XRLabel();
            this.label66 = new DevExpress.XtraReports.UI.XRLabel();
            this.label58 = new DevExpress.XtraReports.UI.XRLabel();
            this.label39 = new DevExpress.XtraReports.UI.XRLabel();
            this.label43 = new DevExpress.XtraReports.UI.XRLabel();
            this.label42 = new DevExpress.XtraReports.UI.XRLabel();
            this.label41 = new DevExpress.XtraReports.UI.XRLabel();
            this.label40 = new DevExpress.XtraReports.UI.XRLabel();
            this.label36 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.label11 = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.label29 = new DevExpress.XtraReports.UI.XRLabel();
            this.label28 = new DevExpress.XtraReports.UI.XRLabel();
            this.label27 = new DevExpress.XtraReports.UI.XRLabel();
            this.label26 = new DevExpress.XtraReports.UI.XRLabel();
            this.label25 = new DevExpress.XtraReports.UI.XRLabel();
            this.label24 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter3 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.label75 = new DevExpress.XtraReports.UI.XRLabel();
            this.label74 = new DevExpress.XtraReports.UI.XRLabel();
            this.label73 = new DevExpress.XtraReports.UI.XRLabel();
            this.label72 = new DevExpress.XtraReports.UI.XRLabel();
            this.label71 = new DevExpress.XtraReports.UI.XRLabel();
            this.label59 = new DevExpress.XtraReports.UI.XRLabel();
            this.label52 = new DevExpress.XtraReports.UI.XRLabel();
            this.label50 = new DevExpress.XtraReports.UI.XRLabel();
            this.label48 = new DevExpress.XtraReports.UI.XRLabel();
            this.label46 = new DevExpress.XtraReports.UI.XRLabel();
            this.label44 = new DevExpress.XtraReports.UI.XRLabel();
            this.label37 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport3 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.label12 = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            this.label35 = new DevExpress.XtraReports.UI.XRLabel();
            this.label34 = new DevExpress.XtraReports.UI.XRLabel();
            this.label33 = new DevExpress.XtraReports.UI.XRLabel();
            this.label32 = new DevExpress.XtraReports.UI.XRLabel();
            this.label31 = new DevExpress.XtraReports.UI.XRLabel();
            this.label30 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter4 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.label80 = new DevExpress.XtraReports.UI.XRLabel();
            this.label79 = new DevExpress.XtraReports.UI.XRLabel();
            this.label78 = new DevExpress.XtraReports.UI.XRLabel();
            this.label77 = new DevExpress.XtraReports.UI.XRLabel();
            this.label76 = new DevExpress.XtraReports.UI.XRLabel();
            this.label60 = new DevExpress.XtraReports.UI.XRLabel();
            this.label53 = new DevExpress.XtraReports.UI.XRLabel();
            this.label51 = new DevExpress.XtraReports.UI.XRLabel();
            this.label49 = new DevExpress.XtraReports.UI.XRLabel();
            this.label47 = new DevExpress.XtraReports.UI.XRLabel();
            this.label45 = new DevExpress.XtraReports.UI.XRLabel();
            this.label38 = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.label83 = new DevExpress.XtraReports.UI.XRLabel();
            this.label82 = new DevExpress.XtraReports.UI.XRLabel();
            this.label81 = new DevExpress.XtraReports.UI.XRLabel();
            this.label55 = new DevExpress.XtraReports.UI.XRLabel();
            this.pageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.pageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailCaption2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailData2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailData3_Odd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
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
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pictureBox1,
            this.label56,
            this.label1,
            this.label54});
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 389.671F;
            this.TopMargin.Name = "TopMargin";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dpi = 254F;
            this.pictureBox1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "?Logo ")});
            this.pictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(1574.208F, 111.108F);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeF = new System.Drawing.SizeF(254F, 254F);
            this.pictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label56
            // 
            this.label56.Dpi = 254F;
            this.label56.Font = new DevExpress.Drawing.DXFont("Arial", 7.75F);
            this.label56.LocationFloat = new DevExpress.Utils.PointFloat(222.222F, 0F);
            this.label56.Multiline = true;
            this.label56.Name = "label56";
            this.label56.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label56.SizeF = new System.Drawing.SizeF(1316.592F, 58.418F);
            this.label56.StylePriority.UseFont = false;
            this.label56.StylePriority.UseTextAlignment = false;
            this.label56.Text = "VS Nur für den internen Dienstgebrauch";
            this.label56.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Dpi = 254F;
            this.label1.Font = new DevExpress.Drawing.DXFont("Arial", 20F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(7)))), ((int)(((byte)(7)))));
            this.label1.LocationFloat = new DevExpress.Utils.PointFloat(223.593F, 251.526F);
            this.label1.Name = "label1";
            this.label1.SizeF = new System.Drawing.SizeF(1315.228F, 98.462F);
            this.label1.StyleName = "Title";
            this.label1.StylePriority.UseFont = false;
            this.label1.StylePriority.UseForeColor = false;
            this.label1.StylePriority.UseTextAlignment = false;
            this.label1.Text = "Ressourcemanagement";
            this.label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label54
            // 
            this.label54.Dpi = 254F;
            this.label54.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "?Organization")});
            this.label54.Font = new DevExpress.Drawing.DXFont("Arial", 15F);
            this.label54.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(7)))), ((int)(((byte)(7)))), ((int)(((byte)(229)))));
            this.label54.LocationFloat = new DevExpress.Utils.PointFloat(223.593F, 111.108F);
            this.label54.Multiline = true;
            this.label54.Name = "label54";
            this.label54.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label54.SizeF = new System.Drawing.SizeF(1316.551F, 106.027F);
            this.label54.StylePriority.UseFont = false;
            this.label54.StylePriority.UseForeColor = false;
            this.label54.StylePriority.UseTextAlignment = false;
            this.label54.Text = "label54";
            this.label54.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail.Name = "Detail";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.GroupHeader1,
            this.Detail1,
            this.ReportFooter1});
            this.DetailReport.DataMember = "Available";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label9});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader1.HeightF = 71.12F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label9.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label9.BorderWidth = 2F;
            this.label9.Dpi = 254F;
            this.label9.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label9.LocationFloat = new DevExpress.Utils.PointFloat(3.972F, 0F);
            this.label9.Multiline = true;
            this.label9.Name = "label9";
            this.label9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label9.SizeF = new System.Drawing.SizeF(1828.993F, 58.418F);
            this.label9.StylePriority.UseBackColor = false;
            this.label9.StylePriority.UseBorders = false;
            this.label9.StylePriority.UseBorderWidth = false;
            this.label9.StylePriority.UseFont = false;
            this.label9.StylePriority.UseForeColor = false;
            this.label9.Text = "Available";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label10,
            this.label8,
            this.label7,
            this.label6,
            this.label5,
            this.label4});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 63.418F;
            this.Detail1.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail1.Name = "Detail1";
            // 
            // label10
            // 
            this.label10.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label10.Dpi = 254F;
            this.label10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SCBA]")});
            this.label10.LocationFloat = new DevExpress.Utils.PointFloat(1656.778F, 5F);
            this.label10.Multiline = true;
            this.label10.Name = "label10";
            this.label10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label10.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label10.StylePriority.UseBorders = false;
            this.label10.StylePriority.UseTextAlignment = false;
            this.label10.Text = "label10";
            this.label10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label8.Dpi = 254F;
            this.label8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Sum]")});
            this.label8.LocationFloat = new DevExpress.Utils.PointFloat(1517.643F, 5F);
            this.label8.Multiline = true;
            this.label8.Name = "label8";
            this.label8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label8.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label8.StylePriority.UseBorders = false;
            this.label8.StylePriority.UseTextAlignment = false;
            this.label8.Text = "label8";
            this.label8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label7.Dpi = 254F;
            this.label7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Staff]")});
            this.label7.LocationFloat = new DevExpress.Utils.PointFloat(1378.508F, 5F);
            this.label7.Multiline = true;
            this.label7.Name = "label7";
            this.label7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label7.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label7.StylePriority.UseBorders = false;
            this.label7.StylePriority.UseTextAlignment = false;
            this.label7.Text = "label7";
            this.label7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label6.Dpi = 254F;
            this.label6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GroupLeader]")});
            this.label6.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 5F);
            this.label6.Multiline = true;
            this.label6.Name = "label6";
            this.label6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label6.SizeF = new System.Drawing.SizeF(147.115F, 58.418F);
            this.label6.StylePriority.UseBorders = false;
            this.label6.StylePriority.UseTextAlignment = false;
            this.label6.Text = "label6";
            this.label6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label5.Dpi = 254F;
            this.label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceLeader]")});
            this.label5.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 5F);
            this.label5.Multiline = true;
            this.label5.Name = "label5";
            this.label5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label5.SizeF = new System.Drawing.SizeF(147.073F, 57.457F);
            this.label5.StylePriority.UseBorders = false;
            this.label5.StylePriority.UseTextAlignment = false;
            this.label5.Text = "label5";
            this.label5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label4.Dpi = 254F;
            this.label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalName]")});
            this.label4.LocationFloat = new DevExpress.Utils.PointFloat(3.972F, 5F);
            this.label4.Multiline = true;
            this.label4.Name = "label4";
            this.label4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label4.SizeF = new System.Drawing.SizeF(1093.543F, 57.418F);
            this.label4.StylePriority.UseBorders = false;
            this.label4.Text = "label4";
            // 
            // ReportFooter1
            // 
            this.ReportFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label65,
            this.label64,
            this.label63,
            this.label62,
            this.label61,
            this.label57,
            this.label21,
            this.label20,
            this.label19,
            this.label18,
            this.label17,
            this.label16});
            this.ReportFooter1.Dpi = 254F;
            this.ReportFooter1.HeightF = 254F;
            this.ReportFooter1.Name = "ReportFooter1";
            // 
            // label65
            // 
            this.label65.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label65.Dpi = 254F;
            this.label65.LocationFloat = new DevExpress.Utils.PointFloat(1656.778F, 58.418F);
            this.label65.Multiline = true;
            this.label65.Name = "label65";
            this.label65.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label65.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label65.StylePriority.UseBorders = false;
            this.label65.StylePriority.UseTextAlignment = false;
            this.label65.Text = "SCBA";
            this.label65.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label64
            // 
            this.label64.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label64.Dpi = 254F;
            this.label64.LocationFloat = new DevExpress.Utils.PointFloat(1517.643F, 58.418F);
            this.label64.Multiline = true;
            this.label64.Name = "label64";
            this.label64.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label64.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label64.StylePriority.UseBorders = false;
            this.label64.StylePriority.UseTextAlignment = false;
            this.label64.Text = "SUM";
            this.label64.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label63
            // 
            this.label63.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label63.Dpi = 254F;
            this.label63.LocationFloat = new DevExpress.Utils.PointFloat(1378.508F, 58.418F);
            this.label63.Multiline = true;
            this.label63.Name = "label63";
            this.label63.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label63.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label63.StylePriority.UseBorders = false;
            this.label63.StylePriority.UseTextAlignment = false;
            this.label63.Text = "ST";
            this.label63.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label62
            // 
            this.label62.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label62.Dpi = 254F;
            this.label62.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 58.418F);
            this.label62.Multiline = true;
            this.label62.Name = "label62";
            this.label62.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label62.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label62.StylePriority.UseBorders = false;
            this.label62.StylePriority.UseTextAlignment = false;
            this.label62.Text = "GL";
            this.label62.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label61
            // 
            this.label61.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label61.Dpi = 254F;
            this.label61.LocationFloat = new DevExpress.Utils.PointFloat(1097.511F, 58.418F);
            this.label61.Multiline = true;
            this.label61.Name = "label61";
            this.label61.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label61.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label61.StylePriority.UseBorders = false;
            this.label61.StylePriority.UseTextAlignment = false;
            this.label61.Text = "RL";
            this.label61.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label57
            // 
            this.label57.Dpi = 254F;
            this.label57.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Count() + \' \' + \'Ressources\'")});
            this.label57.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 57.418F);
            this.label57.Multiline = true;
            this.label57.Name = "label57";
            this.label57.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label57.SizeF = new System.Drawing.SizeF(537.037F, 58.418F);
            this.label57.Text = "label57";
            // 
            // label21
            // 
            this.label21.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label21.Dpi = 254F;
            this.label21.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([SCBA])")});
            this.label21.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label21.LocationFloat = new DevExpress.Utils.PointFloat(1656.778F, 0F);
            this.label21.Multiline = true;
            this.label21.Name = "label21";
            this.label21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label21.SizeF = new System.Drawing.SizeF(143.105F, 57.418F);
            this.label21.StylePriority.UseBorders = false;
            this.label21.StylePriority.UseFont = false;
            this.label21.StylePriority.UseTextAlignment = false;
            this.label21.Text = "label5";
            this.label21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label20
            // 
            this.label20.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label20.Dpi = 254F;
            this.label20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Sum])")});
            this.label20.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label20.LocationFloat = new DevExpress.Utils.PointFloat(1517.643F, 0F);
            this.label20.Multiline = true;
            this.label20.Name = "label20";
            this.label20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label20.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label20.StylePriority.UseBorders = false;
            this.label20.StylePriority.UseFont = false;
            this.label20.StylePriority.UseTextAlignment = false;
            this.label20.Text = "label5";
            this.label20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label19.Dpi = 254F;
            this.label19.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Staff])")});
            this.label19.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label19.LocationFloat = new DevExpress.Utils.PointFloat(1378.508F, 0F);
            this.label19.Multiline = true;
            this.label19.Name = "label19";
            this.label19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label19.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label19.StylePriority.UseBorders = false;
            this.label19.StylePriority.UseFont = false;
            this.label19.StylePriority.UseTextAlignment = false;
            this.label19.Text = "label5";
            this.label19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label18.Dpi = 254F;
            this.label18.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([GroupLeader])")});
            this.label18.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label18.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 0F);
            this.label18.Multiline = true;
            this.label18.Name = "label18";
            this.label18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label18.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label18.StylePriority.UseBorders = false;
            this.label18.StylePriority.UseFont = false;
            this.label18.StylePriority.UseTextAlignment = false;
            this.label18.Text = "label5";
            this.label18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label17.Dpi = 254F;
            this.label17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", " [].Sum([ResourceLeader]) ")});
            this.label17.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label17.LocationFloat = new DevExpress.Utils.PointFloat(1097.472F, 0F);
            this.label17.Multiline = true;
            this.label17.Name = "label17";
            this.label17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label17.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label17.StylePriority.UseBorders = false;
            this.label17.StylePriority.UseFont = false;
            this.label17.StylePriority.UseTextAlignment = false;
            this.label17.Text = "label5";
            this.label17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label16.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label16.Dpi = 254F;
            this.label16.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.label16.LocationFloat = new DevExpress.Utils.PointFloat(3.972F, 0F);
            this.label16.Multiline = true;
            this.label16.Name = "label16";
            this.label16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label16.SizeF = new System.Drawing.SizeF(1093.502F, 58.418F);
            this.label16.StylePriority.UseBackColor = false;
            this.label16.StylePriority.UseBorders = false;
            this.label16.StylePriority.UseFont = false;
            this.label16.StylePriority.UseForeColor = false;
            this.label16.StylePriority.UseTextAlignment = false;
            this.label16.Text = "Total Available";
            this.label16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // objectDataSource1
            // 
            parameter1.Name = "serviceProvider";
            parameter1.Type = typeof(System.IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] {
            parameter1});
            this.objectDataSource1.Constructor = objectConstructorInfo1;
            this.objectDataSource1.DataMember = "Value";
            this.objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.ResourceManagementReportDataSourceSubservice);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.GroupHeader2,
            this.Detail2,
            this.ReportFooter2});
            this.DetailReport1.DataMember = "Staging";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label2});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader2.HeightF = 79.056F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label2.BorderWidth = 2F;
            this.label2.Dpi = 254F;
            this.label2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label2.LocationFloat = new DevExpress.Utils.PointFloat(3.972F, 10.319F);
            this.label2.Multiline = true;
            this.label2.Name = "label2";
            this.label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label2.SizeF = new System.Drawing.SizeF(1828.993F, 58.418F);
            this.label2.StylePriority.UseBackColor = false;
            this.label2.StylePriority.UseBorders = false;
            this.label2.StylePriority.UseBorderWidth = false;
            this.label2.StylePriority.UseFont = false;
            this.label2.StylePriority.UseForeColor = false;
            this.label2.Text = "Staging";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label23,
            this.label22,
            this.label15,
            this.label14,
            this.label13,
            this.label3});
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 63.653F;
            this.Detail2.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail2.Name = "Detail2";
            // 
            // label23
            // 
            this.label23.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label23.Dpi = 254F;
            this.label23.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SCBA]")});
            this.label23.LocationFloat = new DevExpress.Utils.PointFloat(1664.846F, 5F);
            this.label23.Multiline = true;
            this.label23.Name = "label23";
            this.label23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label23.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label23.StylePriority.UseBorders = false;
            this.label23.StylePriority.UseTextAlignment = false;
            this.label23.Text = "label23";
            this.label23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label22.Dpi = 254F;
            this.label22.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Sum]")});
            this.label22.LocationFloat = new DevExpress.Utils.PointFloat(1520.302F, 5F);
            this.label22.Multiline = true;
            this.label22.Name = "label22";
            this.label22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label22.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label22.StylePriority.UseBorders = false;
            this.label22.StylePriority.UseTextAlignment = false;
            this.label22.Text = "label22";
            this.label22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label15.Dpi = 254F;
            this.label15.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Staff]")});
            this.label15.LocationFloat = new DevExpress.Utils.PointFloat(1378.508F, 5F);
            this.label15.Multiline = true;
            this.label15.Name = "label15";
            this.label15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label15.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label15.StylePriority.UseBorders = false;
            this.label15.StylePriority.UseTextAlignment = false;
            this.label15.Text = "label15";
            this.label15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label14.Dpi = 254F;
            this.label14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GroupLeader]")});
            this.label14.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 5F);
            this.label14.Multiline = true;
            this.label14.Name = "label14";
            this.label14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label14.SizeF = new System.Drawing.SizeF(147.115F, 58.49F);
            this.label14.StylePriority.UseBorders = false;
            this.label14.StylePriority.UseTextAlignment = false;
            this.label14.Text = "label14";
            this.label14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label13.Dpi = 254F;
            this.label13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceLeader]")});
            this.label13.LocationFloat = new DevExpress.Utils.PointFloat(1094.865F, 5F);
            this.label13.Multiline = true;
            this.label13.Name = "label13";
            this.label13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label13.SizeF = new System.Drawing.SizeF(147.032F, 58.449F);
            this.label13.StylePriority.UseBorders = false;
            this.label13.StylePriority.UseTextAlignment = false;
            this.label13.Text = "label13";
            this.label13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label3.Dpi = 254F;
            this.label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalName]")});
            this.label3.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 5F);
            this.label3.Multiline = true;
            this.label3.Name = "label3";
            this.label3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label3.SizeF = new System.Drawing.SizeF(1093.502F, 58.418F);
            this.label3.StylePriority.UseBorders = false;
            this.label3.Text = "label3";
            // 
            // ReportFooter2
            // 
            this.ReportFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label70,
            this.label69,
            this.label68,
            this.label67,
            this.label66,
            this.label58,
            this.label39,
            this.label43,
            this.label42,
            this.label41,
            this.label40,
            this.label36});
            this.ReportFooter2.Dpi = 254F;
            this.ReportFooter2.HeightF = 254F;
            this.ReportFooter2.Name = "ReportFooter2";
            // 
            // label70
            // 
            this.label70.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label70.Dpi = 254F;
            this.label70.LocationFloat = new DevExpress.Utils.PointFloat(1664.846F, 58F);
            this.label70.Multiline = true;
            this.label70.Name = "label70";
            this.label70.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label70.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label70.StylePriority.UseBorders = false;
            this.label70.StylePriority.UseTextAlignment = false;
            this.label70.Text = "SCBA";
            this.label70.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label69
            // 
            this.label69.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label69.Dpi = 254F;
            this.label69.LocationFloat = new DevExpress.Utils.PointFloat(1520.288F, 58F);
            this.label69.Multiline = true;
            this.label69.Name = "label69";
            this.label69.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label69.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label69.StylePriority.UseBorders = false;
            this.label69.StylePriority.UseTextAlignment = false;
            this.label69.Text = "SUM";
            this.label69.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label68
            // 
            this.label68.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label68.Dpi = 254F;
            this.label68.LocationFloat = new DevExpress.Utils.PointFloat(1378.384F, 58F);
            this.label68.Multiline = true;
            this.label68.Name = "label68";
            this.label68.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label68.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label68.StylePriority.UseBorders = false;
            this.label68.StylePriority.UseTextAlignment = false;
            this.label68.Text = "ST";
            this.label68.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label67
            // 
            this.label67.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label67.Dpi = 254F;
            this.label67.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 58F);
            this.label67.Multiline = true;
            this.label67.Name = "label67";
            this.label67.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label67.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label67.StylePriority.UseBorders = false;
            this.label67.StylePriority.UseTextAlignment = false;
            this.label67.Text = "GL";
            this.label67.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label66
            // 
            this.label66.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label66.Dpi = 254F;
            this.label66.LocationFloat = new DevExpress.Utils.PointFloat(1094.865F, 58F);
            this.label66.Multiline = true;
            this.label66.Name = "label66";
            this.label66.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label66.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label66.StylePriority.UseBorders = false;
            this.label66.StylePriority.UseTextAlignment = false;
            this.label66.Text = "RL";
            this.label66.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label58
            // 
            this.label58.Dpi = 254F;
            this.label58.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Count() + \' \' + \'Ressources\'")});
            this.label58.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 57.418F);
            this.label58.Multiline = true;
            this.label58.Name = "label58";
            this.label58.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label58.SizeF = new System.Drawing.SizeF(537.037F, 58.418F);
            this.label58.Text = "label57";
            // 
            // label39
            // 
            this.label39.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label39.Dpi = 254F;
            this.label39.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", " [].Sum([ResourceLeader]) ")});
            this.label39.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label39.LocationFloat = new DevExpress.Utils.PointFloat(1094.865F, 0F);
            this.label39.Multiline = true;
            this.label39.Name = "label39";
            this.label39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label39.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label39.StylePriority.UseBorders = false;
            this.label39.StylePriority.UseFont = false;
            this.label39.StylePriority.UseTextAlignment = false;
            this.label39.Text = "label5";
            this.label39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label43
            // 
            this.label43.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label43.Dpi = 254F;
            this.label43.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([SCBA])")});
            this.label43.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label43.LocationFloat = new DevExpress.Utils.PointFloat(1664.846F, 0F);
            this.label43.Multiline = true;
            this.label43.Name = "label43";
            this.label43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label43.SizeF = new System.Drawing.SizeF(143.064F, 57.418F);
            this.label43.StylePriority.UseBorders = false;
            this.label43.StylePriority.UseFont = false;
            this.label43.StylePriority.UseTextAlignment = false;
            this.label43.Text = "label5";
            this.label43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label42
            // 
            this.label42.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label42.Dpi = 254F;
            this.label42.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Sum])")});
            this.label42.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label42.LocationFloat = new DevExpress.Utils.PointFloat(1520.302F, 0F);
            this.label42.Multiline = true;
            this.label42.Name = "label42";
            this.label42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label42.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label42.StylePriority.UseBorders = false;
            this.label42.StylePriority.UseFont = false;
            this.label42.StylePriority.UseTextAlignment = false;
            this.label42.Text = "label5";
            this.label42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label41
            // 
            this.label41.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label41.Dpi = 254F;
            this.label41.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Staff])")});
            this.label41.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label41.LocationFloat = new DevExpress.Utils.PointFloat(1378.508F, 0F);
            this.label41.Multiline = true;
            this.label41.Name = "label41";
            this.label41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label41.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label41.StylePriority.UseBorders = false;
            this.label41.StylePriority.UseFont = false;
            this.label41.StylePriority.UseTextAlignment = false;
            this.label41.Text = "label5";
            this.label41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label40
            // 
            this.label40.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label40.Dpi = 254F;
            this.label40.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([GroupLeader])")});
            this.label40.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label40.LocationFloat = new DevExpress.Utils.PointFloat(1236.685F, 0F);
            this.label40.Multiline = true;
            this.label40.Name = "label40";
            this.label40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label40.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label40.StylePriority.UseBorders = false;
            this.label40.StylePriority.UseFont = false;
            this.label40.StylePriority.UseTextAlignment = false;
            this.label40.Text = "label5";
            this.label40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label36
            // 
            this.label36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label36.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label36.Dpi = 254F;
            this.label36.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label36.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.label36.LocationFloat = new DevExpress.Utils.PointFloat(2.646F, 0F);
            this.label36.Multiline = true;
            this.label36.Name = "label36";
            this.label36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label36.SizeF = new System.Drawing.SizeF(1094.99F, 58.418F);
            this.label36.StylePriority.UseBackColor = false;
            this.label36.StylePriority.UseBorders = false;
            this.label36.StylePriority.UseFont = false;
            this.label36.StylePriority.UseForeColor = false;
            this.label36.StylePriority.UseTextAlignment = false;
            this.label36.Text = "Total Staging";
            this.label36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.GroupHeader3,
            this.Detail3,
            this.ReportFooter3});
            this.DetailReport2.DataMember = "Mission";
            this.DetailReport2.DataSource = this.objectDataSource1;
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Level = 2;
            this.DetailReport2.Name = "DetailReport2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label11});
            this.GroupHeader3.Dpi = 254F;
            this.GroupHeader3.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader3.HeightF = 71.12F;
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label11.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label11.BorderWidth = 2F;
            this.label11.Dpi = 254F;
            this.label11.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label11.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 0F);
            this.label11.Multiline = true;
            this.label11.Name = "label11";
            this.label11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label11.SizeF = new System.Drawing.SizeF(1828.993F, 58.418F);
            this.label11.StylePriority.UseBackColor = false;
            this.label11.StylePriority.UseBorders = false;
            this.label11.StylePriority.UseBorderWidth = false;
            this.label11.StylePriority.UseFont = false;
            this.label11.StylePriority.UseForeColor = false;
            this.label11.Text = "Mission";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label29,
            this.label28,
            this.label27,
            this.label26,
            this.label25,
            this.label24});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 63.42F;
            this.Detail3.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail3.Name = "Detail3";
            // 
            // label29
            // 
            this.label29.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label29.Dpi = 254F;
            this.label29.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SCBA]")});
            this.label29.LocationFloat = new DevExpress.Utils.PointFloat(1685.883F, 5F);
            this.label29.Multiline = true;
            this.label29.Name = "label29";
            this.label29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label29.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label29.StylePriority.UseBorders = false;
            this.label29.StylePriority.UseTextAlignment = false;
            this.label29.Text = "label29";
            this.label29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label28
            // 
            this.label28.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label28.Dpi = 254F;
            this.label28.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Sum]")});
            this.label28.LocationFloat = new DevExpress.Utils.PointFloat(1538.81F, 5F);
            this.label28.Multiline = true;
            this.label28.Name = "label28";
            this.label28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label28.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label28.StylePriority.UseBorders = false;
            this.label28.StylePriority.UseTextAlignment = false;
            this.label28.Text = "label28";
            this.label28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label27
            // 
            this.label27.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label27.Dpi = 254F;
            this.label27.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Staff]")});
            this.label27.LocationFloat = new DevExpress.Utils.PointFloat(1391.736F, 5F);
            this.label27.Multiline = true;
            this.label27.Name = "label27";
            this.label27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label27.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label27.StylePriority.UseBorders = false;
            this.label27.StylePriority.UseTextAlignment = false;
            this.label27.Text = "label27";
            this.label27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label26.Dpi = 254F;
            this.label26.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GroupLeader]")});
            this.label26.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 5F);
            this.label26.Multiline = true;
            this.label26.Name = "label26";
            this.label26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label26.SizeF = new System.Drawing.SizeF(147.115F, 58.418F);
            this.label26.StylePriority.UseBorders = false;
            this.label26.StylePriority.UseTextAlignment = false;
            this.label26.Text = "label26";
            this.label26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label25
            // 
            this.label25.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label25.Dpi = 254F;
            this.label25.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceLeader]")});
            this.label25.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 5F);
            this.label25.Multiline = true;
            this.label25.Name = "label25";
            this.label25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label25.SizeF = new System.Drawing.SizeF(147.032F, 58.418F);
            this.label25.StylePriority.UseBorders = false;
            this.label25.StylePriority.UseTextAlignment = false;
            this.label25.Text = "label25";
            this.label25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label24.Dpi = 254F;
            this.label24.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalName]")});
            this.label24.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 5F);
            this.label24.Multiline = true;
            this.label24.Name = "label24";
            this.label24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label24.SizeF = new System.Drawing.SizeF(1093.502F, 58.418F);
            this.label24.StylePriority.UseBorders = false;
            this.label24.Text = "label24";
            // 
            // ReportFooter3
            // 
            this.ReportFooter3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label75,
            this.label74,
            this.label73,
            this.label72,
            this.label71,
            this.label59,
            this.label52,
            this.label50,
            this.label48,
            this.label46,
            this.label44,
            this.label37});
            this.ReportFooter3.Dpi = 254F;
            this.ReportFooter3.HeightF = 254F;
            this.ReportFooter3.Name = "ReportFooter3";
            // 
            // label75
            // 
            this.label75.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label75.Dpi = 254F;
            this.label75.LocationFloat = new DevExpress.Utils.PointFloat(1685.906F, 58.418F);
            this.label75.Multiline = true;
            this.label75.Name = "label75";
            this.label75.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label75.SizeF = new System.Drawing.SizeF(143.064F, 58.418F);
            this.label75.StylePriority.UseBorders = false;
            this.label75.StylePriority.UseTextAlignment = false;
            this.label75.Text = "SCBA";
            this.label75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label74
            // 
            this.label74.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label74.Dpi = 254F;
            this.label74.LocationFloat = new DevExpress.Utils.PointFloat(1538.788F, 58.418F);
            this.label74.Multiline = true;
            this.label74.Name = "label74";
            this.label74.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label74.SizeF = new System.Drawing.SizeF(147.085F, 58.418F);
            this.label74.StylePriority.UseBorders = false;
            this.label74.StylePriority.UseTextAlignment = false;
            this.label74.Text = "SUM";
            this.label74.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label73
            // 
            this.label73.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label73.Dpi = 254F;
            this.label73.LocationFloat = new DevExpress.Utils.PointFloat(1391.704F, 58.418F);
            this.label73.Multiline = true;
            this.label73.Name = "label73";
            this.label73.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label73.SizeF = new System.Drawing.SizeF(147.085F, 58.418F);
            this.label73.StylePriority.UseBorders = false;
            this.label73.StylePriority.UseTextAlignment = false;
            this.label73.Text = "ST";
            this.label73.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label72
            // 
            this.label72.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label72.Dpi = 254F;
            this.label72.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 58.418F);
            this.label72.Multiline = true;
            this.label72.Name = "label72";
            this.label72.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label72.SizeF = new System.Drawing.SizeF(147.085F, 58.418F);
            this.label72.StylePriority.UseBorders = false;
            this.label72.StylePriority.UseTextAlignment = false;
            this.label72.Text = "GL";
            this.label72.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label71
            // 
            this.label71.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label71.Dpi = 254F;
            this.label71.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 58.418F);
            this.label71.Multiline = true;
            this.label71.Name = "label71";
            this.label71.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label71.SizeF = new System.Drawing.SizeF(147.085F, 58.418F);
            this.label71.StylePriority.UseBorders = false;
            this.label71.StylePriority.UseTextAlignment = false;
            this.label71.Text = "RL";
            this.label71.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label59
            // 
            this.label59.Dpi = 254F;
            this.label59.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Count() + \' \' + \'Ressources\'")});
            this.label59.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 58.418F);
            this.label59.Multiline = true;
            this.label59.Name = "label59";
            this.label59.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label59.SizeF = new System.Drawing.SizeF(537.037F, 58.418F);
            this.label59.Text = "label57";
            // 
            // label52
            // 
            this.label52.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label52.Dpi = 254F;
            this.label52.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([SCBA])")});
            this.label52.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label52.LocationFloat = new DevExpress.Utils.PointFloat(1685.906F, 0F);
            this.label52.Multiline = true;
            this.label52.Name = "label52";
            this.label52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label52.SizeF = new System.Drawing.SizeF(143.064F, 57.418F);
            this.label52.StylePriority.UseBorders = false;
            this.label52.StylePriority.UseFont = false;
            this.label52.StylePriority.UseTextAlignment = false;
            this.label52.Text = "label5";
            this.label52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label50
            // 
            this.label50.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label50.Dpi = 254F;
            this.label50.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Sum])")});
            this.label50.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label50.LocationFloat = new DevExpress.Utils.PointFloat(1538.788F, 0F);
            this.label50.Multiline = true;
            this.label50.Name = "label50";
            this.label50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label50.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label50.StylePriority.UseBorders = false;
            this.label50.StylePriority.UseFont = false;
            this.label50.StylePriority.UseTextAlignment = false;
            this.label50.Text = "label5";
            this.label50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label48
            // 
            this.label48.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label48.Dpi = 254F;
            this.label48.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Staff])")});
            this.label48.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label48.LocationFloat = new DevExpress.Utils.PointFloat(1391.704F, 0F);
            this.label48.Multiline = true;
            this.label48.Name = "label48";
            this.label48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label48.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label48.StylePriority.UseBorders = false;
            this.label48.StylePriority.UseFont = false;
            this.label48.StylePriority.UseTextAlignment = false;
            this.label48.Text = "label5";
            this.label48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label46
            // 
            this.label46.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label46.Dpi = 254F;
            this.label46.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([GroupLeader])")});
            this.label46.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label46.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 0F);
            this.label46.Multiline = true;
            this.label46.Name = "label46";
            this.label46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label46.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label46.StylePriority.UseBorders = false;
            this.label46.StylePriority.UseFont = false;
            this.label46.StylePriority.UseTextAlignment = false;
            this.label46.Text = "label5";
            this.label46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label44
            // 
            this.label44.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label44.Dpi = 254F;
            this.label44.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", " [].Sum([ResourceLeader]) ")});
            this.label44.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label44.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 0F);
            this.label44.Multiline = true;
            this.label44.Name = "label44";
            this.label44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label44.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label44.StylePriority.UseBorders = false;
            this.label44.StylePriority.UseFont = false;
            this.label44.StylePriority.UseTextAlignment = false;
            this.label44.Text = "label5";
            this.label44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label37
            // 
            this.label37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label37.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label37.Dpi = 254F;
            this.label37.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.label37.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 0F);
            this.label37.Multiline = true;
            this.label37.Name = "label37";
            this.label37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label37.SizeF = new System.Drawing.SizeF(1093.502F, 58.418F);
            this.label37.StylePriority.UseBackColor = false;
            this.label37.StylePriority.UseBorders = false;
            this.label37.StylePriority.UseFont = false;
            this.label37.StylePriority.UseForeColor = false;
            this.label37.StylePriority.UseTextAlignment = false;
            this.label37.Text = "Total In Mission";
            this.label37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.GroupHeader4,
            this.Detail4,
            this.ReportFooter4});
            this.DetailReport3.DataMember = "Finished";
            this.DetailReport3.DataSource = this.objectDataSource1;
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.Level = 3;
            this.DetailReport3.Name = "DetailReport3";
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label12});
            this.GroupHeader4.Dpi = 254F;
            this.GroupHeader4.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader4.HeightF = 71.12F;
            this.GroupHeader4.Name = "GroupHeader4";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label12.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label12.BorderWidth = 2F;
            this.label12.Dpi = 254F;
            this.label12.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.label12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.label12.Multiline = true;
            this.label12.Name = "label12";
            this.label12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label12.SizeF = new System.Drawing.SizeF(1828.993F, 58.418F);
            this.label12.StylePriority.UseBackColor = false;
            this.label12.StylePriority.UseBorders = false;
            this.label12.StylePriority.UseBorderWidth = false;
            this.label12.StylePriority.UseFont = false;
            this.label12.StylePriority.UseForeColor = false;
            this.label12.Text = "Finished" +
    "\n\n";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label35,
            this.label34,
            this.label33,
            this.label32,
            this.label31,
            this.label30});
            this.Detail4.Dpi = 254F;
            this.Detail4.HeightF = 63.42F;
            this.Detail4.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail4.Name = "Detail4";
            // 
            // label35
            // 
            this.label35.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label35.Dpi = 254F;
            this.label35.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SCBA]")});
            this.label35.LocationFloat = new DevExpress.Utils.PointFloat(1685.883F, 5F);
            this.label35.Multiline = true;
            this.label35.Name = "label35";
            this.label35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label35.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label35.StylePriority.UseBorders = false;
            this.label35.StylePriority.UseTextAlignment = false;
            this.label35.Text = "label35";
            this.label35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label34
            // 
            this.label34.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label34.Dpi = 254F;
            this.label34.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Sum]")});
            this.label34.LocationFloat = new DevExpress.Utils.PointFloat(1538.81F, 5F);
            this.label34.Multiline = true;
            this.label34.Name = "label34";
            this.label34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label34.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label34.StylePriority.UseBorders = false;
            this.label34.StylePriority.UseTextAlignment = false;
            this.label34.Text = "label34";
            this.label34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label33
            // 
            this.label33.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label33.Dpi = 254F;
            this.label33.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Staff]")});
            this.label33.LocationFloat = new DevExpress.Utils.PointFloat(1391.736F, 5F);
            this.label33.Multiline = true;
            this.label33.Name = "label33";
            this.label33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label33.SizeF = new System.Drawing.SizeF(147.073F, 58.418F);
            this.label33.StylePriority.UseBorders = false;
            this.label33.StylePriority.UseTextAlignment = false;
            this.label33.Text = "label33";
            this.label33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label32
            // 
            this.label32.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label32.Dpi = 254F;
            this.label32.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GroupLeader]")});
            this.label32.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 5F);
            this.label32.Multiline = true;
            this.label32.Name = "label32";
            this.label32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label32.SizeF = new System.Drawing.SizeF(147.115F, 58.418F);
            this.label32.StylePriority.UseBorders = false;
            this.label32.StylePriority.UseTextAlignment = false;
            this.label32.Text = "label32";
            this.label32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label31
            // 
            this.label31.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label31.Dpi = 254F;
            this.label31.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ResourceLeader]")});
            this.label31.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 5F);
            this.label31.Multiline = true;
            this.label31.Name = "label31";
            this.label31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label31.SizeF = new System.Drawing.SizeF(147.032F, 58.418F);
            this.label31.StylePriority.UseBorders = false;
            this.label31.StylePriority.UseTextAlignment = false;
            this.label31.Text = "label31";
            this.label31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label30
            // 
            this.label30.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label30.Dpi = 254F;
            this.label30.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalName]")});
            this.label30.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 5F);
            this.label30.Multiline = true;
            this.label30.Name = "label30";
            this.label30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label30.SizeF = new System.Drawing.SizeF(1093.502F, 58.418F);
            this.label30.StylePriority.UseBorders = false;
            this.label30.Text = "label30";
            // 
            // ReportFooter4
            // 
            this.ReportFooter4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label80,
            this.label79,
            this.label78,
            this.label77,
            this.label76,
            this.label60,
            this.label53,
            this.label51,
            this.label49,
            this.label47,
            this.label45,
            this.label38});
            this.ReportFooter4.Dpi = 254F;
            this.ReportFooter4.HeightF = 254F;
            this.ReportFooter4.Name = "ReportFooter4";
            // 
            // label80
            // 
            this.label80.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label80.Dpi = 254F;
            this.label80.LocationFloat = new DevExpress.Utils.PointFloat(1685.883F, 57.418F);
            this.label80.Multiline = true;
            this.label80.Name = "label80";
            this.label80.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label80.SizeF = new System.Drawing.SizeF(143.105F, 58.418F);
            this.label80.StylePriority.UseBorders = false;
            this.label80.StylePriority.UseTextAlignment = false;
            this.label80.Text = "SCBA";
            this.label80.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label79
            // 
            this.label79.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label79.Dpi = 254F;
            this.label79.LocationFloat = new DevExpress.Utils.PointFloat(1538.81F, 57.418F);
            this.label79.Multiline = true;
            this.label79.Name = "label79";
            this.label79.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label79.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label79.StylePriority.UseBorders = false;
            this.label79.StylePriority.UseTextAlignment = false;
            this.label79.Text = "SUM";
            this.label79.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label78
            // 
            this.label78.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label78.Dpi = 254F;
            this.label78.LocationFloat = new DevExpress.Utils.PointFloat(1391.736F, 57.418F);
            this.label78.Multiline = true;
            this.label78.Name = "label78";
            this.label78.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label78.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label78.StylePriority.UseBorders = false;
            this.label78.StylePriority.UseTextAlignment = false;
            this.label78.Text = "ST";
            this.label78.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label77
            // 
            this.label77.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label77.Dpi = 254F;
            this.label77.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 57.418F);
            this.label77.Multiline = true;
            this.label77.Name = "label77";
            this.label77.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label77.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label77.StylePriority.UseBorders = false;
            this.label77.StylePriority.UseTextAlignment = false;
            this.label77.Text = "GL";
            this.label77.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label76
            // 
            this.label76.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label76.Dpi = 254F;
            this.label76.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 57.418F);
            this.label76.Multiline = true;
            this.label76.Name = "label76";
            this.label76.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label76.SizeF = new System.Drawing.SizeF(146.991F, 58.418F);
            this.label76.StylePriority.UseBorders = false;
            this.label76.StylePriority.UseTextAlignment = false;
            this.label76.Text = "RL";
            this.label76.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label60
            // 
            this.label60.Dpi = 254F;
            this.label60.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Count() + \' \' + \'Ressources\'")});
            this.label60.LocationFloat = new DevExpress.Utils.PointFloat(3.971F, 58.418F);
            this.label60.Multiline = true;
            this.label60.Name = "label60";
            this.label60.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label60.SizeF = new System.Drawing.SizeF(537.037F, 58.418F);
            this.label60.Text = "label57";
            // 
            // label53
            // 
            this.label53.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label53.Dpi = 254F;
            this.label53.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([SCBA])")});
            this.label53.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label53.LocationFloat = new DevExpress.Utils.PointFloat(1685.883F, 0F);
            this.label53.Multiline = true;
            this.label53.Name = "label53";
            this.label53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label53.SizeF = new System.Drawing.SizeF(142.34F, 57.418F);
            this.label53.StylePriority.UseBorders = false;
            this.label53.StylePriority.UseFont = false;
            this.label53.StylePriority.UseTextAlignment = false;
            this.label53.Text = "label5";
            this.label53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label51
            // 
            this.label51.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label51.Dpi = 254F;
            this.label51.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Sum])")});
            this.label51.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label51.LocationFloat = new DevExpress.Utils.PointFloat(1538.81F, 0F);
            this.label51.Multiline = true;
            this.label51.Name = "label51";
            this.label51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label51.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label51.StylePriority.UseBorders = false;
            this.label51.StylePriority.UseFont = false;
            this.label51.StylePriority.UseTextAlignment = false;
            this.label51.Text = "label5";
            this.label51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label49
            // 
            this.label49.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label49.Dpi = 254F;
            this.label49.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([Staff])")});
            this.label49.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label49.LocationFloat = new DevExpress.Utils.PointFloat(1391.736F, 0F);
            this.label49.Multiline = true;
            this.label49.Name = "label49";
            this.label49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label49.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label49.StylePriority.UseBorders = false;
            this.label49.StylePriority.UseFont = false;
            this.label49.StylePriority.UseTextAlignment = false;
            this.label49.Text = "label5";
            this.label49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label47
            // 
            this.label47.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label47.Dpi = 254F;
            this.label47.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[].Sum([GroupLeader])")});
            this.label47.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label47.LocationFloat = new DevExpress.Utils.PointFloat(1244.622F, 0F);
            this.label47.Multiline = true;
            this.label47.Name = "label47";
            this.label47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label47.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label47.StylePriority.UseBorders = false;
            this.label47.StylePriority.UseFont = false;
            this.label47.StylePriority.UseTextAlignment = false;
            this.label47.Text = "label5";
            this.label47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label45
            // 
            this.label45.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label45.Dpi = 254F;
            this.label45.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", " [].Sum([ResourceLeader]) ")});
            this.label45.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Underline);
            this.label45.LocationFloat = new DevExpress.Utils.PointFloat(1097.513F, 0F);
            this.label45.Multiline = true;
            this.label45.Name = "label45";
            this.label45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label45.SizeF = new System.Drawing.SizeF(147.085F, 57.418F);
            this.label45.StylePriority.UseBorders = false;
            this.label45.StylePriority.UseFont = false;
            this.label45.StylePriority.UseTextAlignment = false;
            this.label45.Text = "label5";
            this.label45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label38
            // 
            this.label38.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.label38.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label38.Dpi = 254F;
            this.label38.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label38.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.label38.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.label38.Multiline = true;
            this.label38.Name = "label38";
            this.label38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label38.SizeF = new System.Drawing.SizeF(1097.47F, 58.418F);
            this.label38.StylePriority.UseBackColor = false;
            this.label38.StylePriority.UseBorders = false;
            this.label38.StylePriority.UseFont = false;
            this.label38.StylePriority.UseForeColor = false;
            this.label38.StylePriority.UseTextAlignment = false;
            this.label38.Text = "Total Finished";
            this.label38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label83,
            this.label82,
            this.label81,
            this.label55,
            this.pageInfo1,
            this.pageInfo2});
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 509.146F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // label83
            // 
            this.label83.Dpi = 254F;
            this.label83.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.418F);
            this.label83.Multiline = true;
            this.label83.Name = "label83";
            this.label83.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label83.SizeF = new System.Drawing.SizeF(388.889F, 58.418F);
            this.label83.Text = "GL = Group Leader";
            // 
            // label82
            // 
            this.label82.Dpi = 254F;
            this.label82.LocationFloat = new DevExpress.Utils.PointFloat(2.646F, 114.19F);
            this.label82.Multiline = true;
            this.label82.Name = "label82";
            this.label82.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label82.SizeF = new System.Drawing.SizeF(386.243F, 58.418F);
            this.label82.Text = "ST = Staff";
            // 
            // label81
            // 
            this.label81.Dpi = 254F;
            this.label81.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.label81.Multiline = true;
            this.label81.Name = "label81";
            this.label81.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label81.SizeF = new System.Drawing.SizeF(388.889F, 58.418F);
            this.label81.Text = "RL = Ressource Leader";
            // 
            // label55
            // 
            this.label55.Dpi = 254F;
            this.label55.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "?User")});
            this.label55.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label55.LocationFloat = new DevExpress.Utils.PointFloat(7.402F, 450.728F);
            this.label55.Multiline = true;
            this.label55.Name = "label55";
            this.label55.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label55.SizeF = new System.Drawing.SizeF(1825.562F, 58.418F);
            this.label55.StylePriority.UseFont = false;
            this.label55.StylePriority.UseTextAlignment = false;
            this.label55.Text = "label55";
            this.label55.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // pageInfo1
            // 
            this.pageInfo1.Dpi = 254F;
            this.pageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.pageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(4.757F, 450.728F);
            this.pageInfo1.Name = "pageInfo1";
            this.pageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.pageInfo1.SizeF = new System.Drawing.SizeF(914.5F, 58F);
            this.pageInfo1.StyleName = "PageInfo";
            this.pageInfo1.StylePriority.UseFont = false;
            // 
            // pageInfo2
            // 
            this.pageInfo2.Dpi = 254F;
            this.pageInfo2.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.pageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(919.257F, 450.728F);
            this.pageInfo2.Name = "pageInfo2";
            this.pageInfo2.SizeF = new System.Drawing.SizeF(914.5F, 58F);
            this.pageInfo2.StyleName = "PageInfo";
            this.pageInfo2.StylePriority.UseFont = false;
            this.pageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.pageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.Color.Black;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F);
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.Title.Name = "Title";
            this.Title.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            // 
            // DetailCaption2
            // 
            this.DetailCaption2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.DetailCaption2.BorderColor = System.Drawing.Color.White;
            this.DetailCaption2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailCaption2.BorderWidth = 2F;
            this.DetailCaption2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.DetailCaption2.ForeColor = System.Drawing.Color.White;
            this.DetailCaption2.Name = "DetailCaption2";
            this.DetailCaption2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            this.DetailCaption2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailData2
            // 
            this.DetailData2.BorderColor = System.Drawing.Color.Transparent;
            this.DetailData2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailData2.BorderWidth = 2F;
            this.DetailData2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.DetailData2.ForeColor = System.Drawing.Color.Black;
            this.DetailData2.Name = "DetailData2";
            this.DetailData2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            this.DetailData2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailData3_Odd
            // 
            this.DetailData3_Odd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DetailData3_Odd.BorderColor = System.Drawing.Color.Transparent;
            this.DetailData3_Odd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailData3_Odd.BorderWidth = 1F;
            this.DetailData3_Odd.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.DetailData3_Odd.ForeColor = System.Drawing.Color.Black;
            this.DetailData3_Odd.Name = "DetailData3_Odd";
            this.DetailData3_Odd.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            this.DetailData3_Odd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageInfo
            // 
            this.PageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.PageInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.PageInfo.Name = "PageInfo";
            this.PageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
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
            this.Logo.Enabled = false;
            this.Logo.Name = "Logo";
            this.Logo.ValueInfo = resources.GetString("Logo.ValueInfo");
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
            this.Street.ValueInfo = "Beispielweg 12";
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
            this.City.ValueInfo = "Musterstadt";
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
            this.Header.ValueInfo = "Brinerio GMBH";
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
            this.State.ValueInfo = "Musterstadt";
            this.State.Visible = false;
            // 
            // User
            // 
            this.User.Description = "User";
            this.User.Enabled = false;
            this.User.Name = "User";
            this.User.ValueInfo = "Doe, Jane";
            this.User.Visible = false;
            // 
            // ResourceManagement
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.DetailReport,
            this.DetailReport1,
            this.DetailReport2,
            this.DetailReport3,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(122.063F, 141F, 389.671F, 509.146F);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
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
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Title,
            this.DetailCaption2,
            this.DetailData2,
            this.DetailData3_Odd,
            this.PageInfo});
            this.Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox1;
        private DevExpress.XtraReports.UI.XRLabel label56;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRLabel label54;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel label9;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel label10;
        private DevExpress.XtraReports.UI.XRLabel label8;
        private DevExpress.XtraReports.UI.XRLabel label7;
        private DevExpress.XtraReports.UI.XRLabel label6;
        private DevExpress.XtraReports.UI.XRLabel label5;
        private DevExpress.XtraReports.UI.XRLabel label4;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.XRLabel label65;
        private DevExpress.XtraReports.UI.XRLabel label64;
        private DevExpress.XtraReports.UI.XRLabel label63;
        private DevExpress.XtraReports.UI.XRLabel label62;
        private DevExpress.XtraReports.UI.XRLabel label61;
        private DevExpress.XtraReports.UI.XRLabel label57;
        private DevExpress.XtraReports.UI.XRLabel label21;
        private DevExpress.XtraReports.UI.XRLabel label20;
        private DevExpress.XtraReports.UI.XRLabel label19;
        private DevExpress.XtraReports.UI.XRLabel label18;
        private DevExpress.XtraReports.UI.XRLabel label17;
        private DevExpress.XtraReports.UI.XRLabel label16;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.XRLabel label23;
        private DevExpress.XtraReports.UI.XRLabel label22;
        private DevExpress.XtraReports.UI.XRLabel label15;
        private DevExpress.XtraReports.UI.XRLabel label14;
        private DevExpress.XtraReports.UI.XRLabel label13;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter2;
        private DevExpress.XtraReports.UI.XRLabel label70;
        private DevExpress.XtraReports.UI.XRLabel label69;
        private DevExpress.XtraReports.UI.XRLabel label68;
        private DevExpress.XtraReports.UI.XRLabel label67;
        private DevExpress.XtraReports.UI.XRLabel label66;
        private DevExpress.XtraReports.UI.XRLabel label58;
        private DevExpress.XtraReports.UI.XRLabel label39;
        private DevExpress.XtraReports.UI.XRLabel label43;
        private DevExpress.XtraReports.UI.XRLabel label42;
        private DevExpress.XtraReports.UI.XRLabel label41;
        private DevExpress.XtraReports.UI.XRLabel label40;
        private DevExpress.XtraReports.UI.XRLabel label36;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        private DevExpress.XtraReports.UI.XRLabel label11;
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        private DevExpress.XtraReports.UI.XRLabel label29;
        private DevExpress.XtraReports.UI.XRLabel label28;
        private DevExpress.XtraReports.UI.XRLabel label27;
        private DevExpress.XtraReports.UI.XRLabel label26;
        private DevExpress.XtraReports.UI.XRLabel label25;
        private DevExpress.XtraReports.UI.XRLabel label24;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter3;
        private DevExpress.XtraReports.UI.XRLabel label75;
        private DevExpress.XtraReports.UI.XRLabel label74;
        private DevExpress.XtraReports.UI.XRLabel label73;
        private DevExpress.XtraReports.UI.XRLabel label72;
        private DevExpress.XtraReports.UI.XRLabel label71;
        private DevExpress.XtraReports.UI.XRLabel label59;
        private DevExpress.XtraReports.UI.XRLabel label52;
        private DevExpress.XtraReports.UI.XRLabel label50;
        private DevExpress.XtraReports.UI.XRLabel label48;
        private DevExpress.XtraReports.UI.XRLabel label46;
        private DevExpress.XtraReports.UI.XRLabel label44;
        private DevExpress.XtraReports.UI.XRLabel label37;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport3;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader4;
        private DevExpress.XtraReports.UI.XRLabel label12;
        private DevExpress.XtraReports.UI.DetailBand Detail4;
        private DevExpress.XtraReports.UI.XRLabel label35;
        private DevExpress.XtraReports.UI.XRLabel label34;
        private DevExpress.XtraReports.UI.XRLabel label33;
        private DevExpress.XtraReports.UI.XRLabel label32;
        private DevExpress.XtraReports.UI.XRLabel label31;
        private DevExpress.XtraReports.UI.XRLabel label30;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter4;
        private DevExpress.XtraReports.UI.XRLabel label80;
        private DevExpress.XtraReports.UI.XRLabel label79;
        private DevExpress.XtraReports.UI.XRLabel label78;
        private DevExpress.XtraReports.UI.XRLabel label77;
        private DevExpress.XtraReports.UI.XRLabel label76;
        private DevExpress.XtraReports.UI.XRLabel label60;
        private DevExpress.XtraReports.UI.XRLabel label53;
        private DevExpress.XtraReports.UI.XRLabel label51;
        private DevExpress.XtraReports.UI.XRLabel label49;
        private DevExpress.XtraReports.UI.XRLabel label47;
        private DevExpress.XtraReports.UI.XRLabel label45;
        private DevExpress.XtraReports.UI.XRLabel label38;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel label83;
        private DevExpress.XtraReports.UI.XRLabel label82;
        private DevExpress.XtraReports.UI.XRLabel label81;
        private DevExpress.XtraReports.UI.XRLabel label55;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo1;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo2;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailCaption2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData3_Odd;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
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
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    }
}
#pragma warning restore CS1591
