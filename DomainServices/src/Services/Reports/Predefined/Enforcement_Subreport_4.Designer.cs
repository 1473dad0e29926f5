namespace Services.Reports.Predefined
{
    public class Enforcement_Subreport_4 : DevExpress.XtraReports.UI.XtraReport
    {
        public Enforcement_Subreport_4()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle1 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Enforcement_Subreport_4));
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            label18 = new DevExpress.XtraReports.UI.XRLabel();
            label19 = new DevExpress.XtraReports.UI.XRLabel();
            label17 = new DevExpress.XtraReports.UI.XRLabel();
            label16 = new DevExpress.XtraReports.UI.XRLabel();
            label15 = new DevExpress.XtraReports.UI.XRLabel();
            label14 = new DevExpress.XtraReports.UI.XRLabel();
            label13 = new DevExpress.XtraReports.UI.XRLabel();
            label12 = new DevExpress.XtraReports.UI.XRLabel();
            label11 = new DevExpress.XtraReports.UI.XRLabel();
            label10 = new DevExpress.XtraReports.UI.XRLabel();
            label9 = new DevExpress.XtraReports.UI.XRLabel();
            label8 = new DevExpress.XtraReports.UI.XRLabel();
            label7 = new DevExpress.XtraReports.UI.XRLabel();
            label6 = new DevExpress.XtraReports.UI.XRLabel();
            label5 = new DevExpress.XtraReports.UI.XRLabel();
            label4 = new DevExpress.XtraReports.UI.XRLabel();
            label3 = new DevExpress.XtraReports.UI.XRLabel();
            label2 = new DevExpress.XtraReports.UI.XRLabel();
            label1 = new DevExpress.XtraReports.UI.XRLabel();
            shape1 = new DevExpress.XtraReports.UI.XRShape();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Title = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailCaption2 = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailData2 = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailData3_Odd = new DevExpress.XtraReports.UI.XRControlStyle();
            PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
            calculatedField1 = new DevExpress.XtraReports.UI.CalculatedField();
            messageId = new DevExpress.XtraReports.Parameters.Parameter();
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
            MissionDefinitionValue = new DevExpress.XtraReports.Parameters.Parameter();
            MissionAlarmDetailValue = new DevExpress.XtraReports.Parameters.Parameter();
            AzValue = new DevExpress.XtraReports.Parameters.Parameter();
            LastEditDateValue = new DevExpress.XtraReports.Parameters.Parameter();
            MissionCreationUserValue = new DevExpress.XtraReports.Parameters.Parameter();
            MissionCreationDateValue = new DevExpress.XtraReports.Parameters.Parameter();
            LeadingSectorFirstRow = new DevExpress.XtraReports.Parameters.Parameter();
            LeadingSectorSecondRow = new DevExpress.XtraReports.Parameters.Parameter();
            LeaderNameValue = new DevExpress.XtraReports.Parameters.Parameter();
            LeaderContactType1 = new DevExpress.XtraReports.Parameters.Parameter();
            LeaderContactValue1 = new DevExpress.XtraReports.Parameters.Parameter();
            LeaderContactType2 = new DevExpress.XtraReports.Parameters.Parameter();
            LeaderContactValue2 = new DevExpress.XtraReports.Parameters.Parameter();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 14.812F;
            TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.HierarchyPrintOptions.Indent = 50.8F;
            Detail.KeepTogether = true;
            Detail.Name = "Detail";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            DetailReport.DataMember = "Sectors";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label18, label19, label17, label16, label15, label14, label13, label12, label11, label10, label9, label8, label7, label6, label5, label4, label3, label2, label1, shape1 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 1294.854F;
            Detail1.HierarchyPrintOptions.Indent = 50.8F;
            Detail1.MultiColumn.ColumnCount = 5;
            Detail1.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.AcrossThenDown;
            Detail1.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            Detail1.Name = "Detail1";
            // 
            // label18
            // 
            label18.Dpi = 254F;
            label18.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SubtasksString]") });
            label18.LocationFloat = new DevExpress.Utils.PointFloat(214.651F, 1032.593F);
            label18.Multiline = true;
            label18.Name = "label18";
            label18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label18.SizeF = new System.Drawing.SizeF(344.497F, 59.418F);
            label18.Text = "label11";
            // 
            // label19
            // 
            label19.Dpi = 254F;
            label19.LocationFloat = new DevExpress.Utils.PointFloat(31.741F, 1032.593F);
            label19.Multiline = true;
            label19.Name = "label19";
            label19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label19.SizeF = new System.Drawing.SizeF(193.866F, 58.418F);
            label19.Text = "Aufgaben: ";
            // 
            // label17
            // 
            label17.Dpi = 254F;
            label17.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 141.27F);
            label17.Multiline = true;
            label17.Name = "label17";
            label17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label17.SizeF = new System.Drawing.SizeF(132.151F, 58.418F);
            label17.Text = "Führer:\n";
            // 
            // label16
            // 
            label16.Dpi = 254F;
            label16.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 916.616F);
            label16.Multiline = true;
            label16.Name = "label16";
            label16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label16.SizeF = new System.Drawing.SizeF(159.474F, 58.418F);
            label16.Text = "Standort:";
            // 
            // label15
            // 
            label15.Dpi = 254F;
            label15.LocationFloat = new DevExpress.Utils.PointFloat(29.095F, 829.098F);
            label15.Multiline = true;
            label15.Name = "label15";
            label15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label15.SizeF = new System.Drawing.SizeF(159.479F, 58.418F);
            label15.Text = "Adresse:";
            // 
            // label14
            // 
            label14.Dpi = 254F;
            label14.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 730.995F);
            label14.Multiline = true;
            label14.Name = "label14";
            label14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label14.SizeF = new System.Drawing.SizeF(132.151F, 58.418F);
            label14.Text = "Auftrag:";
            // 
            // label13
            // 
            label13.Dpi = 254F;
            label13.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 611.95F);
            label13.Multiline = true;
            label13.Name = "label13";
            label13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label13.SizeF = new System.Drawing.SizeF(103.051F, 58.418F);
            label13.Text = "MOZ:";
            // 
            // label12
            // 
            label12.Dpi = 254F;
            label12.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 498.413F);
            label12.Multiline = true;
            label12.Name = "label12";
            label12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label12.SizeF = new System.Drawing.SizeF(132.151F, 58.418F);
            label12.Text = "Kräfte:";
            // 
            // label11
            // 
            label11.Dpi = 254F;
            label11.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MarkerLocation]") });
            label11.LocationFloat = new DevExpress.Utils.PointFloat(188.571F, 916.616F);
            label11.Multiline = true;
            label11.Name = "label11";
            label11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label11.SizeF = new System.Drawing.SizeF(367.932F, 58.418F);
            label11.Text = "label11";
            // 
            // label10
            // 
            label10.Dpi = 254F;
            label10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MapAddress]") });
            label10.LocationFloat = new DevExpress.Utils.PointFloat(188.574F, 829.098F);
            label10.Multiline = true;
            label10.Name = "label10";
            label10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label10.SizeF = new System.Drawing.SizeF(365.162F, 58.418F);
            label10.Text = "label10";
            // 
            // label9
            // 
            label9.Dpi = 254F;
            label9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MainTask]") });
            label9.LocationFloat = new DevExpress.Utils.PointFloat(161.376F, 730.995F);
            label9.Multiline = true;
            label9.Name = "label9";
            label9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label9.SizeF = new System.Drawing.SizeF(395.255F, 58.418F);
            label9.Text = "label9";
            // 
            // label8
            // 
            label8.Dpi = 254F;
            label8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TimeAndPlace]") });
            label8.LocationFloat = new DevExpress.Utils.PointFloat(134.791F, 611.95F);
            label8.Multiline = true;
            label8.Name = "label8";
            label8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label8.SizeF = new System.Drawing.SizeF(421.834F, 58.418F);
            label8.Text = "label8";
            // 
            // label7
            // 
            label7.Dpi = 254F;
            label7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Resources]") });
            label7.LocationFloat = new DevExpress.Utils.PointFloat(163.892F, 498.413F);
            label7.Multiline = true;
            label7.Name = "label7";
            label7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label7.SizeF = new System.Drawing.SizeF(395.255F, 58.418F);
            label7.Text = "label7";
            // 
            // label6
            // 
            label6.Dpi = 254F;
            label6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Contact2]") });
            label6.LocationFloat = new DevExpress.Utils.PointFloat(161.376F, 387.302F);
            label6.Multiline = true;
            label6.Name = "label6";
            label6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label6.SizeF = new System.Drawing.SizeF(395.255F, 58.418F);
            label6.Text = "label6";
            // 
            // label5
            // 
            label5.Dpi = 254F;
            label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ContactTypeString2] + ':'") });
            label5.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 387.302F);
            label5.Multiline = true;
            label5.Name = "label5";
            label5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label5.SizeF = new System.Drawing.SizeF(129.63F, 58.418F);
            label5.Text = ":";
            // 
            // label4
            // 
            label4.Dpi = 254F;
            label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Contact1]") });
            label4.LocationFloat = new DevExpress.Utils.PointFloat(161.376F, 257.672F);
            label4.Multiline = true;
            label4.Name = "label4";
            label4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label4.SizeF = new System.Drawing.SizeF(395.255F, 58.418F);
            label4.Text = "label4";
            // 
            // label3
            // 
            label3.Dpi = 254F;
            label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ContactTypeString1] + ':'") });
            label3.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 257.672F);
            label3.Multiline = true;
            label3.Name = "label3";
            label3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label3.SizeF = new System.Drawing.SizeF(132.151F, 58.418F);
            label3.Text = ":";
            // 
            // label2
            // 
            label2.Dpi = 254F;
            label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader]") });
            label2.LocationFloat = new DevExpress.Utils.PointFloat(161.376F, 141.27F);
            label2.Multiline = true;
            label2.Name = "label2";
            label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label2.SizeF = new System.Drawing.SizeF(400.298F, 58.418F);
            label2.Text = "label2";
            // 
            // label1
            // 
            label1.Dpi = 254F;
            label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]") });
            label1.LocationFloat = new DevExpress.Utils.PointFloat(31.743F, 26.455F);
            label1.Multiline = true;
            label1.Name = "label1";
            label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label1.SizeF = new System.Drawing.SizeF(529.927F, 58.418F);
            label1.StylePriority.UseTextAlignment = false;
            label1.Text = "label1";
            label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // shape1
            // 
            shape1.Dpi = 254F;
            shape1.LocationFloat = new DevExpress.Utils.PointFloat(31.741F, 21.164F);
            shape1.Name = "shape1";
            shape1.Shape = shapeRectangle1;
            shape1.SizeF = new System.Drawing.SizeF(529.927F, 1273.686F);
            shape1.Stretch = true;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 2.667F;
            BottomMargin.Name = "BottomMargin";
            // 
            // Title
            // 
            Title.BackColor = System.Drawing.Color.Transparent;
            Title.BorderColor = System.Drawing.Color.Black;
            Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Title.BorderWidth = 1F;
            Title.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F);
            Title.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            Title.Name = "Title";
            Title.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            // 
            // DetailCaption2
            // 
            DetailCaption2.BackColor = System.Drawing.Color.FromArgb(111, 111, 111);
            DetailCaption2.BorderColor = System.Drawing.Color.White;
            DetailCaption2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            DetailCaption2.BorderWidth = 2F;
            DetailCaption2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            DetailCaption2.ForeColor = System.Drawing.Color.White;
            DetailCaption2.Name = "DetailCaption2";
            DetailCaption2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            DetailCaption2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailData2
            // 
            DetailData2.BorderColor = System.Drawing.Color.Transparent;
            DetailData2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            DetailData2.BorderWidth = 2F;
            DetailData2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            DetailData2.ForeColor = System.Drawing.Color.Black;
            DetailData2.Name = "DetailData2";
            DetailData2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            DetailData2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailData3_Odd
            // 
            DetailData3_Odd.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            DetailData3_Odd.BorderColor = System.Drawing.Color.Transparent;
            DetailData3_Odd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DetailData3_Odd.BorderWidth = 1F;
            DetailData3_Odd.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            DetailData3_Odd.ForeColor = System.Drawing.Color.Black;
            DetailData3_Odd.Name = "DetailData3_Odd";
            DetailData3_Odd.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            DetailData3_Odd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageInfo
            // 
            PageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            PageInfo.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            PageInfo.Name = "PageInfo";
            PageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            // 
            // calculatedField1
            // 
            calculatedField1.Name = "calculatedField1";
            // 
            // messageId
            // 
            messageId.Enabled = false;
            messageId.Name = "messageId";
            messageId.Type = typeof(System.Guid);
            messageId.ValueInfo = "00000000-0000-0000-0000-000000000000";
            messageId.Visible = false;
            // 
            // Logo
            // 
            Logo.Description = "Logo";
            Logo.Enabled = false;
            Logo.Name = "Logo";
            Logo.ValueInfo = resources.GetString("Logo.ValueInfo");
            Logo.Visible = false;
            // 
            // Country
            // 
            Country.Description = "Country";
            Country.Enabled = false;
            Country.Name = "Country";
            Country.ValueInfo = "Germany";
            Country.Visible = false;
            // 
            // Street
            // 
            Street.Description = "Street";
            Street.Enabled = false;
            Street.Name = "Street";
            Street.ValueInfo = "Musterstraße 1";
            Street.Visible = false;
            // 
            // PostalCode
            // 
            PostalCode.Description = "PostalCode";
            PostalCode.Enabled = false;
            PostalCode.Name = "PostalCode";
            PostalCode.ValueInfo = "12345";
            PostalCode.Visible = false;
            // 
            // AddressLine2
            // 
            AddressLine2.Description = "AddressLine2";
            AddressLine2.Enabled = false;
            AddressLine2.Name = "AddressLine2";
            AddressLine2.Type = typeof(int);
            AddressLine2.ValueInfo = "0";
            AddressLine2.Visible = false;
            // 
            // City
            // 
            City.Description = "City";
            City.Enabled = false;
            City.Name = "City";
            City.ValueInfo = "Musterstadt";
            City.Visible = false;
            // 
            // Footer
            // 
            Footer.Description = "Footer";
            Footer.Enabled = false;
            Footer.Name = "Footer";
            Footer.ValueInfo = "Hiere is the Footer";
            Footer.Visible = false;
            // 
            // Header
            // 
            Header.Description = "Header";
            Header.Enabled = false;
            Header.Name = "Header";
            Header.ValueInfo = "Sample Company GmbH";
            Header.Visible = false;
            // 
            // Organization
            // 
            Organization.Description = "Organization";
            Organization.Enabled = false;
            Organization.Name = "Organization";
            Organization.Type = typeof(int);
            Organization.ValueInfo = "0";
            Organization.Visible = false;
            // 
            // State
            // 
            State.Description = "State";
            State.Enabled = false;
            State.Name = "State";
            State.ValueInfo = "Musterland";
            State.Visible = false;
            // 
            // User
            // 
            User.Description = "User";
            User.Enabled = false;
            User.Name = "User";
            User.ValueInfo = "Doe, Jane";
            User.Visible = false;
            // 
            // MissionDefinitionValue
            // 
            MissionDefinitionValue.Name = "MissionDefinitionValue";
            MissionDefinitionValue.ValueInfo = "reboot";
            MissionDefinitionValue.Visible = false;
            // 
            // MissionAlarmDetailValue
            // 
            MissionAlarmDetailValue.Name = "MissionAlarmDetailValue";
            MissionAlarmDetailValue.ValueInfo = "Unbranded Steel Sausages";
            MissionAlarmDetailValue.Visible = false;
            // 
            // AzValue
            // 
            AzValue.Name = "AzValue";
            AzValue.ValueInfo = "Kids & Movies";
            AzValue.Visible = false;
            // 
            // LastEditDateValue
            // 
            LastEditDateValue.Name = "LastEditDateValue";
            LastEditDateValue.Visible = false;
            // 
            // MissionCreationUserValue
            // 
            MissionCreationUserValue.Name = "MissionCreationUserValue";
            MissionCreationUserValue.ValueInfo = "analyzer";
            MissionCreationUserValue.Visible = false;
            // 
            // MissionCreationDateValue
            // 
            MissionCreationDateValue.Name = "MissionCreationDateValue";
            MissionCreationDateValue.Visible = false;
            // 
            // LeadingSectorFirstRow
            // 
            LeadingSectorFirstRow.Name = "LeadingSectorFirstRow";
            LeadingSectorFirstRow.ValueInfo = "Police Chief";
            LeadingSectorFirstRow.Visible = false;
            // 
            // LeadingSectorSecondRow
            // 
            LeadingSectorSecondRow.Name = "LeadingSectorSecondRow";
            LeadingSectorSecondRow.Visible = false;
            // 
            // LeaderNameValue
            // 
            LeaderNameValue.Name = "LeaderNameValue";
            LeaderNameValue.ValueInfo = "Practical Fresh Hat";
            LeaderNameValue.Visible = false;
            // 
            // LeaderContactType1
            // 
            LeaderContactType1.Name = "LeaderContactType1";
            LeaderContactType1.ValueInfo = "seize";
            LeaderContactType1.Visible = false;
            // 
            // LeaderContactValue1
            // 
            LeaderContactValue1.Name = "LeaderContactValue1";
            LeaderContactValue1.ValueInfo = "Fiji Dollar";
            LeaderContactValue1.Visible = false;
            // 
            // LeaderContactType2
            // 
            LeaderContactType2.Name = "LeaderContactType2";
            LeaderContactType2.ValueInfo = "Indiana";
            LeaderContactType2.Visible = false;
            // 
            // LeaderContactValue2
            // 
            LeaderContactValue2.Name = "LeaderContactValue2";
            LeaderContactValue2.ValueInfo = "Intelligent";
            LeaderContactValue2.Visible = false;
            // 
            // objectDataSource1
            // 
            parameter1.Name = "serviceProvider";
            parameter1.Type = typeof(System.IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] { parameter1 });
            objectDataSource1.Constructor = objectConstructorInfo1;
            objectDataSource1.DataMember = "Value";
            objectDataSource1.DataSource = typeof(Services.Reports.Internal.Subservices.EnforcementReportDataSourceSubservice);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Enforcement_Subreport_4
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, DetailReport, BottomMargin });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { calculatedField1 });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Margins = new DevExpress.Drawing.DXMargins(2.646F, 0F, 14.812F, 2.667F);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4Rotated;
            ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] { new DevExpress.XtraReports.Parameters.ParameterLayoutItem(messageId, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Logo, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Country, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Street, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(PostalCode, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(AddressLine2, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(City, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Footer, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Header, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(Organization, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(State, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(User, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(MissionDefinitionValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(MissionAlarmDetailValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(AzValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LastEditDateValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(MissionCreationUserValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(MissionCreationDateValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeadingSectorFirstRow, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeadingSectorSecondRow, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeaderNameValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeaderContactType1, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeaderContactValue1, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeaderContactType2, DevExpress.XtraReports.Parameters.Orientation.Horizontal), new DevExpress.XtraReports.Parameters.ParameterLayoutItem(LeaderContactValue2, DevExpress.XtraReports.Parameters.Orientation.Horizontal) });
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { messageId, Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User, MissionDefinitionValue, MissionAlarmDetailValue, AzValue, LastEditDateValue, MissionCreationUserValue, MissionCreationDateValue, LeadingSectorFirstRow, LeadingSectorSecondRow, LeaderNameValue, LeaderContactType1, LeaderContactValue1, LeaderContactType2, LeaderContactValue2 });
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { Title, DetailCaption2, DetailData2, DetailData3_Odd, PageInfo });
            Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel label18;
        private DevExpress.XtraReports.UI.XRLabel label19;
        private DevExpress.XtraReports.UI.XRLabel label17;
        private DevExpress.XtraReports.UI.XRLabel label16;
        private DevExpress.XtraReports.UI.XRLabel label15;
        private DevExpress.XtraReports.UI.XRLabel label14;
        private DevExpress.XtraReports.UI.XRLabel label13;
        private DevExpress.XtraReports.UI.XRLabel label12;
        private DevExpress.XtraReports.UI.XRLabel label11;
        private DevExpress.XtraReports.UI.XRLabel label10;
        private DevExpress.XtraReports.UI.XRLabel label9;
        private DevExpress.XtraReports.UI.XRLabel label8;
        private DevExpress.XtraReports.UI.XRLabel label7;
        private DevExpress.XtraReports.UI.XRLabel label6;
        private DevExpress.XtraReports.UI.XRLabel label5;
        private DevExpress.XtraReports.UI.XRLabel label4;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRShape shape1;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailCaption2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData3_Odd;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
        private DevExpress.XtraReports.UI.CalculatedField calculatedField1;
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
        private DevExpress.XtraReports.Parameters.Parameter MissionDefinitionValue;
        private DevExpress.XtraReports.Parameters.Parameter MissionAlarmDetailValue;
        private DevExpress.XtraReports.Parameters.Parameter AzValue;
        private DevExpress.XtraReports.Parameters.Parameter LastEditDateValue;
        private DevExpress.XtraReports.Parameters.Parameter MissionCreationUserValue;
        private DevExpress.XtraReports.Parameters.Parameter MissionCreationDateValue;
        private DevExpress.XtraReports.Parameters.Parameter LeadingSectorFirstRow;
        private DevExpress.XtraReports.Parameters.Parameter LeadingSectorSecondRow;
        private DevExpress.XtraReports.Parameters.Parameter LeaderNameValue;
        private DevExpress.XtraReports.Parameters.Parameter LeaderContactType1;
        private DevExpress.XtraReports.Parameters.Parameter LeaderContactValue1;
        private DevExpress.XtraReports.Parameters.Parameter LeaderContactType2;
        private DevExpress.XtraReports.Parameters.Parameter LeaderContactValue2;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    }
}
