namespace Services.Reports.Predefined;

/// <summary>
/// Dispatch note subreport: one row per resource of the "Resources" member with its staff and FMS status times.
/// </summary>
public class DispatchNote_Subreport_3 : DevExpress.XtraReports.UI.XtraReport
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
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    private System.ComponentModel.IContainer components = null;

    public DispatchNote_Subreport_3()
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
        DetailReport.DataMember = "Resources";
        DetailReport.DataSource = objectDataSource1;
        DetailReport.Level = 0;
        DetailReport.Name = "DetailReport";
        // 
        // Detail1
        // 
        Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label1, label2, label3, label4, label5, label6, label7 });
        Detail1.HeightF = 23F;
        Detail1.Name = "Detail1";
        // 
        // label1
        // 
        label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Name]") });
        label1.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
        label1.Multiline = true;
        label1.Name = "label1";
        label1.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label2
        // 
        label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Staff]") });
        label2.LocationFloat = new DevExpress.Utils.PointFloat(117.286F, 0.000F);
        label2.Multiline = true;
        label2.Name = "label2";
        label2.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label3
        // 
        label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FMSStatusAlarmed]") });
        label3.LocationFloat = new DevExpress.Utils.PointFloat(234.571F, 0.000F);
        label3.Multiline = true;
        label3.Name = "label3";
        label3.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label4
        // 
        label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FMSStatusMarch]") });
        label4.LocationFloat = new DevExpress.Utils.PointFloat(351.857F, 0.000F);
        label4.Multiline = true;
        label4.Name = "label4";
        label4.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label5
        // 
        label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FMSStatusArrived]") });
        label5.LocationFloat = new DevExpress.Utils.PointFloat(469.143F, 0.000F);
        label5.Multiline = true;
        label5.Name = "label5";
        label5.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label6
        // 
        label6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FMSStatusFinished]") });
        label6.LocationFloat = new DevExpress.Utils.PointFloat(586.429F, 0.000F);
        label6.Multiline = true;
        label6.Name = "label6";
        label6.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // label7
        // 
        label7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FMSStatusStation]") });
        label7.LocationFloat = new DevExpress.Utils.PointFloat(703.714F, 0.000F);
        label7.Multiline = true;
        label7.Name = "label7";
        label7.SizeF = new System.Drawing.SizeF(117.286F, 23F);
        // 
        // BottomMargin
        // 
        BottomMargin.Name = "BottomMargin";
        // 
        // objectDataSource1
        // 
        objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(new DevExpress.DataAccess.ObjectBinding.Parameter("serviceProvider", typeof(System.IServiceProvider), null));
        objectDataSource1.DataMember = "Value";
        objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.DispatchNoteReportDataSourceSubservice);
        objectDataSource1.Name = "objectDataSource1";
        // 
        // DispatchNote_Subreport_3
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
