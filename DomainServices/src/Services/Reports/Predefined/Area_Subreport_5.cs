namespace Services.Reports.Predefined;

/// <summary>
/// Area subreport: leading resource and radio details of the area, from the "OrganogramArea" member.
/// </summary>
public class Area_Subreport_5 : DevExpress.XtraReports.UI.XtraReport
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
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    private System.ComponentModel.IContainer components = null;

    public Area_Subreport_5()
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
        Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label1, label2, label3, label4 });
        Detail1.HeightF = 23F;
        Detail1.Name = "Detail1";
        // 
        // label1
        // 
        label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LeadingResourceName]") });
        label1.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
        label1.Multiline = true;
        label1.Name = "label1";
        label1.SizeF = new System.Drawing.SizeF(202.000F, 23F);
        // 
        // label2
        // 
        label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[RadioCallName]") });
        label2.LocationFloat = new DevExpress.Utils.PointFloat(202.000F, 0.000F);
        label2.Multiline = true;
        label2.Name = "label2";
        label2.SizeF = new System.Drawing.SizeF(202.000F, 23F);
        // 
        // label3
        // 
        label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[RadioChannelName]") });
        label3.LocationFloat = new DevExpress.Utils.PointFloat(404.000F, 0.000F);
        label3.Multiline = true;
        label3.Name = "label3";
        label3.SizeF = new System.Drawing.SizeF(202.000F, 23F);
        // 
        // label4
        // 
        label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PhoneNumber]") });
        label4.LocationFloat = new DevExpress.Utils.PointFloat(606.000F, 0.000F);
        label4.Multiline = true;
        label4.Name = "label4";
        label4.SizeF = new System.Drawing.SizeF(202.000F, 23F);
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
        // Area_Subreport_5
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
