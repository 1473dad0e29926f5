/*
 * Builds a DevExpress report on A4 paper, measured in tenths of a millimetre, that lays out the
 * "Damages" rows of an object data source in a five-column detail band. Each cell draws a vertical
 * line, a picture bound to Symbol and a label bound to Count. The data source creates
 * AreaReportDataSourceSubservice, passing an IServiceProvider to its constructor, and reads its
 * Value member. Twelve disabled, hidden parameters carry fixed defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Services.Reports.Internal.Subservices;
namespace Services.Reports.Predefined
{
    public class Area_Subreport_3 : XtraReport
    {
        public Area_Subreport_3()
        {
            // Every band, control, style and parameter field stays null until this call creates
            // it.
            InitializeComponent();
        }

        private TopMarginBand TopMargin;
        private DetailBand Detail;
        /// <summary>
        /// Level 0 nested band that repeats Detail3 once per Damages item.
        /// </summary>
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLine line1;
        private XRLabel label1;
        private XRPictureBox pictureBox1;
        private BottomMarginBand BottomMargin;
        private XRControlStyle Title;
        private XRControlStyle DetailCaption2;
        private XRControlStyle DetailData2;
        private XRControlStyle DetailData3_Odd;
        private XRControlStyle PageInfo;
        private XRControlStyle xrControlStyle1;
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
        /// <summary>
        /// Created with the components container, so Dispose releases it along with the container.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, while base cleanup runs
            // in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and EndInit pairs defer applying settings until every property has been
        /// set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Area_Subreport_3));
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo constructorInfo = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter serviceProviderParameter = new DevExpress.DataAccess.ObjectBinding.Parameter();
            TopMargin = new TopMarginBand();
            Detail = new DetailBand();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            line1 = new XRLine();
            label1 = new XRLabel();
            pictureBox1 = new XRPictureBox();
            BottomMargin = new BottomMarginBand();
            Title = new XRControlStyle();
            DetailCaption2 = new XRControlStyle();
            DetailData2 = new XRControlStyle();
            DetailData3_Odd = new XRControlStyle();
            PageInfo = new XRControlStyle();
            xrControlStyle1 = new XRControlStyle();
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
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            //
            // TopMargin
            //
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 2.662f;
            TopMargin.Name = "TopMargin";
            //
            // Detail
            //
            Detail.Dpi = 254f;
            Detail.HeightF = 0f;
            Detail.HierarchyPrintOptions.Indent = 50.8f;
            Detail.Name = "Detail";
            //
            // DetailReport2
            //
            DetailReport2.Bands.AddRange(new Band[] { Detail3 });
            DetailReport2.DataMember = "Damages";
            DetailReport2.DataSource = objectDataSource1;
            DetailReport2.Dpi = 254f;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            //
            // Detail3
            //
            Detail3.Controls.AddRange(new XRControl[] { line1, label1, pictureBox1 });
            Detail3.Dpi = 254f;
            Detail3.HeightF = 299.451f;
            Detail3.HierarchyPrintOptions.Indent = 50.8f;
            Detail3.MultiColumn.ColumnCount = 5;
            Detail3.MultiColumn.Mode = MultiColumnMode.UseColumnWidth;
            Detail3.Name = "Detail3";
            //
            // line1
            //
            line1.Dpi = 254f;
            line1.LineDirection = LineDirection.Vertical;
            line1.LocationFloat = new PointFloat(0f, 0f);
            line1.Name = "line1";
            line1.SizeF = new SizeF(5f, 299.421f);
            //
            // label1
            //
            label1.Dpi = 254f;
            label1.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Count]") });
            label1.LocationFloat = new PointFloat(439.153f, 221.474f);
            label1.Multiline = true;
            label1.Name = "label1";
            label1.Padding = new PaddingInfo(5f, 5f, 0f, 0f, 254f);
            label1.SizeF = new SizeF(288.36f, 58.418f);
            label1.StylePriority.UseTextAlignment = false;
            label1.Text = "label1";
            label1.TextAlignment = TextAlignment.MiddleCenter;
            //
            // pictureBox1
            //
            pictureBox1.Dpi = 254f;
            pictureBox1.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "ImageSource", "[Symbol]") });
            pictureBox1.LocationFloat = new PointFloat(482.225f, 28.352f);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.SizeF = new SizeF(208.995f, 193.122f);
            pictureBox1.Sizing = ImageSizeMode.ZoomImage;
            //
            // BottomMargin
            //
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 1.329f;
            BottomMargin.Name = "BottomMargin";
            //
            // Title
            //
            Title.BackColor = Color.Transparent;
            Title.BorderColor = Color.Black;
            Title.Borders = BorderSide.None;
            Title.BorderWidth = 1f;
            Title.Font = new DXFont("Arial", 14.25f);
            Title.ForeColor = Color.FromArgb(75, 75, 75);
            Title.Name = "Title";
            Title.Padding = new PaddingInfo(15f, 15f, 0f, 0f, 254f);
            //
            // DetailCaption2
            //
            DetailCaption2.BackColor = Color.FromArgb(111, 111, 111);
            DetailCaption2.BorderColor = Color.White;
            DetailCaption2.Borders = BorderSide.Left;
            DetailCaption2.BorderWidth = 2f;
            DetailCaption2.Font = new DXFont("Arial", 8.25f, DXFontStyle.Bold);
            DetailCaption2.ForeColor = Color.White;
            DetailCaption2.Name = "DetailCaption2";
            DetailCaption2.Padding = new PaddingInfo(15f, 15f, 0f, 0f, 254f);
            DetailCaption2.TextAlignment = TextAlignment.MiddleLeft;
            //
            // DetailData2
            //
            DetailData2.BorderColor = Color.Transparent;
            DetailData2.Borders = BorderSide.Left;
            DetailData2.BorderWidth = 2f;
            DetailData2.Font = new DXFont("Arial", 8.25f);
            DetailData2.ForeColor = Color.Black;
            DetailData2.Name = "DetailData2";
            DetailData2.Padding = new PaddingInfo(15f, 15f, 0f, 0f, 254f);
            DetailData2.TextAlignment = TextAlignment.MiddleLeft;
            //
            // DetailData3_Odd
            //
            DetailData3_Odd.BackColor = Color.FromArgb(231, 231, 231);
            DetailData3_Odd.BorderColor = Color.Transparent;
            DetailData3_Odd.Borders = BorderSide.None;
            DetailData3_Odd.BorderWidth = 1f;
            DetailData3_Odd.Font = new DXFont("Arial", 8.25f);
            DetailData3_Odd.ForeColor = Color.Black;
            DetailData3_Odd.Name = "DetailData3_Odd";
            DetailData3_Odd.Padding = new PaddingInfo(15f, 15f, 0f, 0f, 254f);
            DetailData3_Odd.TextAlignment = TextAlignment.MiddleLeft;
            //
            // PageInfo
            //
            PageInfo.Font = new DXFont("Arial", 8.25f, DXFontStyle.Bold);
            PageInfo.ForeColor = Color.FromArgb(75, 75, 75);
            PageInfo.Name = "PageInfo";
            PageInfo.Padding = new PaddingInfo(15f, 15f, 0f, 0f, 254f);
            //
            // xrControlStyle1
            //
            xrControlStyle1.Name = "xrControlStyle1";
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
            Street.ValueInfo = "Sample Street 1";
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
            City.ValueInfo = "Sampletown";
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
            Header.ValueInfo = "Sample Company Ltd";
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
            State.ValueInfo = "Sampletown";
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
            // objectDataSource1
            //
            serviceProviderParameter.Name = "serviceProvider";
            serviceProviderParameter.Type = typeof(IServiceProvider);
            constructorInfo.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] { serviceProviderParameter });
            objectDataSource1.Constructor = constructorInfo;
            objectDataSource1.DataMember = "Value";
            objectDataSource1.DataSource = typeof(AreaReportDataSourceSubservice);
            objectDataSource1.Name = "objectDataSource1";
            //
            // Area_Subreport_3
            //
            Bands.AddRange(new Band[] { TopMargin, Detail, DetailReport2, BottomMargin });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254f;
            Font = new DXFont("Arial", 9.75f);
            Margins = new DXMargins(3.016f, 0f, 2.662f, 1.329f);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = DXPaperKind.A4;
            ParameterPanelLayoutItems.AddRange(new ParameterPanelLayoutItem[]
            {
                new ParameterLayoutItem(messageId, Orientation.Horizontal),
                new ParameterLayoutItem(Logo, Orientation.Horizontal),
                new ParameterLayoutItem(Country, Orientation.Horizontal),
                new ParameterLayoutItem(Street, Orientation.Horizontal),
                new ParameterLayoutItem(PostalCode, Orientation.Horizontal),
                new ParameterLayoutItem(AddressLine2, Orientation.Horizontal),
                new ParameterLayoutItem(City, Orientation.Horizontal),
                new ParameterLayoutItem(Footer, Orientation.Horizontal),
                new ParameterLayoutItem(Header, Orientation.Horizontal),
                new ParameterLayoutItem(Organization, Orientation.Horizontal),
                new ParameterLayoutItem(State, Orientation.Horizontal),
                new ParameterLayoutItem(User, Orientation.Horizontal)
            });
            Parameters.AddRange(new Parameter[] { messageId, Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User });
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25f;
            StyleSheet.AddRange(new XRControlStyle[] { Title, DetailCaption2, DetailData2, DetailData3_Odd, PageInfo, xrControlStyle1 });
            Version = "23.1";
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
