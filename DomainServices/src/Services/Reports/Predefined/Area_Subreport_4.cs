namespace Services.Reports.Predefined;

/// <summary>
/// Area subreport: the symbol picture of the area, from the "OrganogramArea" member.
/// </summary>
public class Area_Subreport_4 : DevExpress.XtraReports.UI.XtraReport
{
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
    private DevExpress.XtraReports.UI.DetailBand Detail1;
    private DevExpress.XtraReports.UI.XRPictureBox pictureBox1;
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    private System.ComponentModel.IContainer components = null;

    public Area_Subreport_4()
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
        pictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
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
        Detail.HeightF = 0F;
        Detail.Name = "Detail";
        // 
        // DetailReport
        // 
        DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
        DetailReport.DataMember = "OrganogramArea";
        DetailReport.DataSource = objectDataSource1;
        DetailReport.Level = 0;
        DetailReport.Name = "DetailReport";
        // 
        // Detail1
        // 
        Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { pictureBox1 });
        Detail1.HeightF = 35F;
        Detail1.Name = "Detail1";
        // 
        // pictureBox1
        // 
        pictureBox1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Symbol]") });
        pictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.SizeF = new System.Drawing.SizeF(35F, 35F);
        pictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
        // 
        // BottomMargin
        // 
        BottomMargin.Name = "BottomMargin";
        // 
        // objectDataSource1
        // 
        objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(new DevExpress.DataAccess.ObjectBinding.Parameter("serviceProvider", typeof(System.IServiceProvider), null));
        objectDataSource1.DataMember = "Value";
        objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.AreaReportDataSourceSubservice);
        objectDataSource1.Name = "objectDataSource1";
        // 
        // Area_Subreport_4
        // 
        Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, DetailReport, BottomMargin });
        ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
        DataSource = objectDataSource1;
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Version = "23.1";
        ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }

    #endregion
}
