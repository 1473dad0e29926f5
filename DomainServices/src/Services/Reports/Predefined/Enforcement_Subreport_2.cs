/*
 * Builds a landscape A4 DevExpress report whose only data-driven part is a nested band that prints
 * one three-column row per item in the data source's CommandContacts list. The constructor calls
 * InitializeComponent, which creates every band, control, style and parameter and wires the data
 * source. Each row shows the item's SelectedRole, SelectedUser and SelectedContact, boxed by a
 * captioned header label above and a top-bordered footer label below.
 */
#region Using Directives

using DevExpress.XtraReports.UI;

#endregion Using Directives

namespace Services.Reports.Predefined;

public class Enforcement_Subreport_2 : XtraReport
{
    public Enforcement_Subreport_2() => InitializeComponent();

    #region Fields

    TopMarginBand TopMargin;
    DetailBand Detail;
    /// <summary>
    /// GroupUnion.WithFirstRow on GroupHeader1 keeps the caption on the same page as the first
    /// contact row.
    /// </summary>
    DetailReportBand DetailReport;
    GroupHeaderBand GroupHeader1;
    XRLabel label1;
    DetailBand Detail1;
    /// <summary>
    /// Cell weights 1.071, 1.064 and 1.302 sum to about 3.437, so the third cell gets about 873 ×
    /// 0.379 ≈ 331 units.
    /// </summary>
    XRTable table1;
    XRTableRow tableRow1;
    XRTableCell tableCell1;
    XRTableCell tableCell2;
    XRTableCell tableCell3;
    ReportFooterBand ReportFooter1;
    XRLabel label2;
    BottomMarginBand BottomMargin;
    XRControlStyle Title;
    XRControlStyle DetailCaption2;
    XRControlStyle DetailData2;
    XRControlStyle DetailData3_Odd;
    XRControlStyle PageInfo;
    DevExpress.XtraReports.Parameters.Parameter messageId;
    DevExpress.XtraReports.Parameters.Parameter Logo;
    DevExpress.XtraReports.Parameters.Parameter Country;
    DevExpress.XtraReports.Parameters.Parameter Street;
    DevExpress.XtraReports.Parameters.Parameter PostalCode;
    DevExpress.XtraReports.Parameters.Parameter AddressLine2;
    DevExpress.XtraReports.Parameters.Parameter City;
    DevExpress.XtraReports.Parameters.Parameter Footer;
    DevExpress.XtraReports.Parameters.Parameter Header;
    DevExpress.XtraReports.Parameters.Parameter Organization;
    DevExpress.XtraReports.Parameters.Parameter State;
    DevExpress.XtraReports.Parameters.Parameter User;
    DevExpress.XtraReports.Parameters.Parameter MissionDefinitionValue;
    DevExpress.XtraReports.Parameters.Parameter MissionAlarmDetailValue;
    DevExpress.XtraReports.Parameters.Parameter AzValue;
    DevExpress.XtraReports.Parameters.Parameter LastEditDateValue;
    DevExpress.XtraReports.Parameters.Parameter MissionCreationUserValue;
    DevExpress.XtraReports.Parameters.Parameter MissionCreationDateValue;
    DevExpress.XtraReports.Parameters.Parameter LeadingSectorFirstRow;
    DevExpress.XtraReports.Parameters.Parameter LeadingSectorSecondRow;
    DevExpress.XtraReports.Parameters.Parameter LeaderNameValue;
    DevExpress.XtraReports.Parameters.Parameter LeaderContactType1;
    DevExpress.XtraReports.Parameters.Parameter LeaderContactValue1;
    DevExpress.XtraReports.Parameters.Parameter LeaderContactType2;
    DevExpress.XtraReports.Parameters.Parameter LeaderContactValue2;
    /// <summary>
    /// Built with an IServiceProvider constructor argument; DataMember "Value" binds the report to
    /// that member of the subservice.
    /// </summary>
    DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    System.ComponentModel.IContainer components = null;

    #endregion Fields

    /// <summary>
    /// The container owns objectDataSource1, so disposing it also releases the data source.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Designer generated code

    /// <summary>
    /// Units are tenths of a millimetre, so 2970 × 2100 is A4 landscape.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Enforcement_Subreport_2));
        Title = new XRControlStyle();
        DetailCaption2 = new XRControlStyle();
        DetailData2 = new XRControlStyle();
        DetailData3_Odd = new XRControlStyle();
        PageInfo = new XRControlStyle();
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
        this.MissionDefinitionValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.MissionAlarmDetailValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.AzValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.LastEditDateValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.MissionCreationUserValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.MissionCreationDateValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeadingSectorFirstRow = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeadingSectorSecondRow = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeaderNameValue = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeaderContactType1 = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeaderContactValue1 = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeaderContactType2 = new DevExpress.XtraReports.Parameters.Parameter();
        this.LeaderContactValue2 = new DevExpress.XtraReports.Parameters.Parameter();
        TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        Detail = new DevExpress.XtraReports.UI.DetailBand();
        DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
        GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
        label1 = new DevExpress.XtraReports.UI.XRLabel();
        Detail1 = new DevExpress.XtraReports.UI.DetailBand();
        table1 = new DevExpress.XtraReports.UI.XRTable();
        tableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
        tableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
        tableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
        tableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
        ReportFooter1 = new DevExpress.XtraReports.UI.ReportFooterBand();
        label2 = new DevExpress.XtraReports.UI.XRLabel();
        this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
        BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        ((System.ComponentModel.ISupportInitialize)(table1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

        // TopMargin
        TopMargin.Dpi = 254F;
        TopMargin.HeightF = 258.418F;
        TopMargin.Name = "TopMargin";

        // Detail
        Detail.Dpi = 254F;
        Detail.HeightF = 0F;
        Detail.HierarchyPrintOptions.Indent = 50.8F;
        Detail.KeepTogether = true;
        Detail.Name = "Detail";

        // DetailReport
        DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
        GroupHeader1,
        Detail1,
        ReportFooter1});
        DetailReport.DataMember = "CommandContacts";
        DetailReport.DataSource = this.objectDataSource1;
        DetailReport.Dpi = 254F;
        DetailReport.Level = 0;
        DetailReport.Name = "DetailReport";

        // GroupHeader1
        GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        label1});
        GroupHeader1.Dpi = 254F;
        GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstRow;
        GroupHeader1.HeightF = 58.457F;
        GroupHeader1.Name = "GroupHeader1";

        // label1
        label1.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
        label1.BorderWidth = 2F;
        label1.Dpi = 254F;
        label1.LocationFloat = new DevExpress.Utils.PointFloat(122.048F, 0F);
        label1.Multiline = true;
        label1.Name = "label1";
        label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        label1.SizeF = new System.Drawing.SizeF(869.998F, 58.418F);
        label1.StylePriority.UseBorders = false;
        label1.StylePriority.UseBorderWidth = false;
        label1.StylePriority.UseTextAlignment = false;
        label1.Text = "FüSt – Besetzung";
        label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

        // Detail1
        Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        table1});
        Detail1.Dpi = 254F;
        Detail1.HeightF = 63.52F;
        Detail1.HierarchyPrintOptions.Indent = 50.8F;
        Detail1.Name = "Detail1";

        // table1
        table1.Dpi = 254F;
        table1.LocationFloat = new DevExpress.Utils.PointFloat(121.6F, 0F);
        table1.Name = "table1";
        table1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
        tableRow1});
        table1.SizeF = new System.Drawing.SizeF(873.016F, 63.5F);

        // tableRow1
        tableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
        tableCell1,
        tableCell2,
        tableCell3});
        tableRow1.Dpi = 254F;
        tableRow1.Name = "tableRow1";
        tableRow1.Weight = 1D;

        // tableCell1
        tableCell1.Borders = DevExpress.XtraPrinting.BorderSide.Left;
        tableCell1.BorderWidth = 2F;
        tableCell1.Dpi = 254F;
        tableCell1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SelectedRole] ")});
        tableCell1.Multiline = true;
        tableCell1.Name = "tableCell1";
        tableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        tableCell1.StylePriority.UseBorders = false;
        tableCell1.StylePriority.UseBorderWidth = false;
        tableCell1.Text = "tableCell1";
        tableCell1.Weight = 1.0711577604636238D;

        // tableCell2
        tableCell2.Dpi = 254F;
        tableCell2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SelectedUser]")});
        tableCell2.Multiline = true;
        tableCell2.Name = "tableCell2";
        tableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        tableCell2.Text = "tableCell2";
        tableCell2.Weight = 1.064000251969496D;

        // tableCell3
        tableCell3.Borders = DevExpress.XtraPrinting.BorderSide.Right;
        tableCell3.BorderWidth = 2F;
        tableCell3.Dpi = 254F;
        tableCell3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SelectedContact]")});
        tableCell3.Multiline = true;
        tableCell3.Name = "tableCell3";
        tableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        tableCell3.StylePriority.UseBorders = false;
        tableCell3.StylePriority.UseBorderWidth = false;
        tableCell3.Text = "tableCell3";
        tableCell3.Weight = 1.3019263855369512D;

        // ReportFooter1
        ReportFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
        label2});
        ReportFooter1.Dpi = 254F;
        ReportFooter1.HeightF = 58.45F;
        ReportFooter1.Name = "ReportFooter1";

        // label2
        label2.Borders = DevExpress.XtraPrinting.BorderSide.Top;
        label2.BorderWidth = 2F;
        label2.Dpi = 254F;
        label2.LocationFloat = new DevExpress.Utils.PointFloat(121.598F, 0F);
        label2.Multiline = true;
        label2.Name = "label2";
        label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        label2.SizeF = new System.Drawing.SizeF(872.975F, 58.418F);
        label2.StylePriority.UseBorders = false;
        label2.StylePriority.UseBorderWidth = false;

        //
        //objectDataSource1
        //
        DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
        parameter1.Name = "serviceProvider";
        parameter1.Type = typeof(System.IServiceProvider);
        this.objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(parameter1);
        this.objectDataSource1.DataMember = "Value";
        this.objectDataSource1.DataSource = typeof(Services.Reports.Internal.Subservices.EnforcementReportDataSourceSubservice);
        this.objectDataSource1.Name = "objectDataSource1";

        // BottomMargin
        BottomMargin.Dpi = 254F;
        BottomMargin.HeightF = 5.323F;
        BottomMargin.Name = "BottomMargin";

        // Title
        Title.BackColor = System.Drawing.Color.Transparent;
        Title.BorderColor = System.Drawing.Color.Black;
        Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
        Title.BorderWidth = 1F;
        Title.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F);
        Title.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
        Title.Name = "Title";
        Title.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);

        // DetailCaption2
        DetailCaption2.BackColor = System.Drawing.Color.FromArgb(111, 111, 111);
        DetailCaption2.BorderColor = System.Drawing.Color.White;
        DetailCaption2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
        DetailCaption2.BorderWidth = 2F;
        DetailCaption2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
        DetailCaption2.ForeColor = System.Drawing.Color.White;
        DetailCaption2.Name = "DetailCaption2";
        DetailCaption2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
        DetailCaption2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

        // DetailData2
        DetailData2.BorderColor = System.Drawing.Color.Transparent;
        DetailData2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
        DetailData2.BorderWidth = 2F;
        DetailData2.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
        DetailData2.ForeColor = System.Drawing.Color.Black;
        DetailData2.Name = "DetailData2";
        DetailData2.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
        DetailData2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

        // DetailData3_Odd
        DetailData3_Odd.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
        DetailData3_Odd.BorderColor = System.Drawing.Color.Transparent;
        DetailData3_Odd.Borders = DevExpress.XtraPrinting.BorderSide.None;
        DetailData3_Odd.BorderWidth = 1F;
        DetailData3_Odd.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
        DetailData3_Odd.ForeColor = System.Drawing.Color.Black;
        DetailData3_Odd.Name = "DetailData3_Odd";
        DetailData3_Odd.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
        DetailData3_Odd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

        // PageInfo
        PageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
        PageInfo.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
        PageInfo.Name = "PageInfo";
        PageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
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
        this.Street.ValueInfo = "Musterstraße 1";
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
        this.City.ValueInfo = "Hamburg";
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
        this.State.ValueInfo = "Hamburg";
        this.State.Visible = false;
        //
        // User
        //
        this.User.Description = "User";
        this.User.Enabled = false;
        this.User.Name = "User";
        this.User.ValueInfo = "Mustermann, Erika";
        this.User.Visible = false;
        //
        // MissionDefinitionValue
        //
        this.MissionDefinitionValue.Name = "MissionDefinitionValue";
        this.MissionDefinitionValue.ValueInfo = "system";
        this.MissionDefinitionValue.Visible = false;
        //
        // MissionAlarmDetailValue
        //
        this.MissionAlarmDetailValue.Name = "MissionAlarmDetailValue";
        this.MissionAlarmDetailValue.ValueInfo = "interfaces";
        this.MissionAlarmDetailValue.Visible = false;
        //
        // AzValue
        //
        this.AzValue.Name = "AzValue";
        this.AzValue.ValueInfo = "bandwidth";
        this.AzValue.Visible = false;
        //
        // LastEditDateValue
        //
        this.LastEditDateValue.Name = "LastEditDateValue";
        this.LastEditDateValue.Visible = false;
        //
        // MissionCreationUserValue
        //
        this.MissionCreationUserValue.Name = "MissionCreationUserValue";
        this.MissionCreationUserValue.ValueInfo = "Tenge";
        this.MissionCreationUserValue.Visible = false;
        //
        // MissionCreationDateValue
        //
        this.MissionCreationDateValue.Name = "MissionCreationDateValue";
        this.MissionCreationDateValue.Visible = false;
        //
        // LeadingSectorFirstRow
        //
        this.LeadingSectorFirstRow.Name = "LeadingSectorFirstRow";
        this.LeadingSectorFirstRow.ValueInfo = "Police Chief";
        this.LeadingSectorFirstRow.Visible = false;
        //
        // LeadingSectorSecondRow
        //
        this.LeadingSectorSecondRow.Name = "LeadingSectorSecondRow";
        this.LeadingSectorSecondRow.Visible = false;
        //
        // LeaderNameValue
        //
        this.LeaderNameValue.Name = "LeaderNameValue";
        this.LeaderNameValue.ValueInfo = "Personal Loan Account";
        this.LeaderNameValue.Visible = false;
        //
        // LeaderContactType1
        //
        this.LeaderContactType1.Name = "LeaderContactType1";
        this.LeaderContactType1.ValueInfo = "overriding";
        this.LeaderContactType1.Visible = false;
        //
        // LeaderContactValue1
        //
        this.LeaderContactValue1.Name = "LeaderContactValue1";
        this.LeaderContactValue1.ValueInfo = "syndicate";
        this.LeaderContactValue1.Visible = false;
        //
        // LeaderContactType2
        //
        this.LeaderContactType2.Name = "LeaderContactType2";
        this.LeaderContactType2.ValueInfo = "Investment Account";
        this.LeaderContactType2.Visible = false;
        //
        // LeaderContactValue2
        //
        this.LeaderContactValue2.Name = "LeaderContactValue2";
        this.LeaderContactValue2.ValueInfo = "Brunei Dollar";
        this.LeaderContactValue2.Visible = false;

        // Enforcement_Subreport_2
        Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
        TopMargin,
        Detail,
        DetailReport,
        BottomMargin});
        ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { this.objectDataSource1});
        DataSource = this.objectDataSource1;
        DisplayName = "Enforcement Sub 2";
        Dpi = 254F;
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Margins = new DevExpress.Drawing.DXMargins(1076.72F, 777.778F, 258.418F, 5.323F);
        this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
        messageId,
        Logo,
        Country,
        Street,
        PostalCode,
        AddressLine2,
        City,
        Footer,
        Header,
        Organization,
        State,
        User,
        MissionDefinitionValue,
        MissionAlarmDetailValue,
        AzValue,
        LastEditDateValue,
        MissionCreationUserValue,
        MissionCreationDateValue,
        LeadingSectorFirstRow,
        LeadingSectorSecondRow,
        LeaderNameValue,
        LeaderContactType1,
        LeaderContactValue1,
        LeaderContactType2,
        LeaderContactValue2});
        PageHeight = 2100;
        PageWidth = 2970;
        PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4Rotated;
        ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] {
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
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.User, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.MissionDefinitionValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.MissionAlarmDetailValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.AzValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LastEditDateValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.MissionCreationUserValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.MissionCreationDateValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeadingSectorFirstRow, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeadingSectorSecondRow, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeaderNameValue, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeaderContactType1, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeaderContactValue1, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeaderContactType2, DevExpress.XtraReports.Parameters.Orientation.Horizontal),
        new DevExpress.XtraReports.Parameters.ParameterLayoutItem(this.LeaderContactValue2, DevExpress.XtraReports.Parameters.Orientation.Horizontal)});
        ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
        SnapGridSize = 25F;
        StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
        Title,
        DetailCaption2,
        DetailData2,
        DetailData3_Odd,
        PageInfo});
        Version = "23.1";
        ((System.ComponentModel.ISupportInitialize)(table1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }

    #endregion Designer generated code
}
