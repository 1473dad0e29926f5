namespace Services.Reports.Predefined;

/// <summary>
/// Organogram subreport: one row per area of the "Header" member with abbreviation, name, leading resource, radio call and staff.
/// </summary>
public class Organogramm_Subreport_1 : DevExpress.XtraReports.UI.XtraReport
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
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    private System.ComponentModel.IContainer components = null;

    public Organogramm_Subreport_1()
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
        DetailReport.DataMember = "Header";
        DetailReport.DataSource = objectDataSource1;
        DetailReport.Level = 0;
        DetailReport.Name = "DetailReport";
        // 
        // Detail1
        // 
        Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label1, label2, label3, label4, label5 });
        Detail1.HeightF = 23F;
        Detail1.Name = "Detail1";
        // 
        // label1
        // 
        label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Abbreviation]") });
        label1.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
        label1.Multiline = true;
        label1.Name = "label1";
        label1.SizeF = new System.Drawing.SizeF(111.600F, 23F);
        // 
        // label2
        // 
        label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]") });
        label2.LocationFloat = new DevExpress.Utils.PointFloat(111.600F, 0.000F);
        label2.Multiline = true;
        label2.Name = "label2";
        label2.SizeF = new System.Drawing.SizeF(111.600F, 23F);
        // 
        // label3
        // 
        label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[LeadingResourceName]") });
        label3.LocationFloat = new DevExpress.Utils.PointFloat(223.200F, 0.000F);
        label3.Multiline = true;
        label3.Name = "label3";
        label3.SizeF = new System.Drawing.SizeF(111.600F, 23F);
        // 
        // label4
        // 
        label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[RadioCallName]") });
        label4.LocationFloat = new DevExpress.Utils.PointFloat(334.800F, 0.000F);
        label4.Multiline = true;
        label4.Name = "label4";
        label4.SizeF = new System.Drawing.SizeF(111.600F, 23F);
        // 
        // label5
        // 
        label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ActualStaff]") });
        label5.LocationFloat = new DevExpress.Utils.PointFloat(446.400F, 0.000F);
        label5.Multiline = true;
        label5.Name = "label5";
        label5.SizeF = new System.Drawing.SizeF(111.600F, 23F);
        // 
        // BottomMargin
        // 
        BottomMargin.Name = "BottomMargin";
        // 
        // objectDataSource1
        // 
        objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(new DevExpress.DataAccess.ObjectBinding.Parameter("serviceProvider", typeof(System.IServiceProvider), null));
        objectDataSource1.DataMember = "Value";
        objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.OrganogramReportDataSourceSubservice);
        objectDataSource1.Name = "objectDataSource1";
        // 
        // Organogramm_Subreport_1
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
