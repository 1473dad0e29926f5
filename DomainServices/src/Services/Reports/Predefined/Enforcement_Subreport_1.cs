namespace Services.Reports.Predefined;

/// <summary>
/// Enforcement subreport: the leader block (sector rows, name, call sign, radio groups) from the "Leader" member.
/// </summary>
public class Enforcement_Subreport_1 : DevExpress.XtraReports.UI.XtraReport
{
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.XRLabel label1;
    private DevExpress.XtraReports.UI.XRLabel label2;
    private DevExpress.XtraReports.UI.XRLabel label3;
    private DevExpress.XtraReports.UI.XRLabel label4;
    private DevExpress.XtraReports.UI.XRLabel label5;
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    private System.ComponentModel.IContainer components = null;

    public Enforcement_Subreport_1()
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
        Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { label1, label2, label3, label4, label5 });
        Detail.HeightF = 23F;
        Detail.Name = "Detail";
        // 
        // label1
        // 
        label1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.LeaderSectorFirstRow]") });
        label1.LocationFloat = new DevExpress.Utils.PointFloat(0.000F, 0.000F);
        label1.Multiline = true;
        label1.Name = "label1";
        label1.SizeF = new System.Drawing.SizeF(60.000F, 23F);
        // 
        // label2
        // 
        label2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.LeaderSectorSecondRow]") });
        label2.LocationFloat = new DevExpress.Utils.PointFloat(60.000F, 0.000F);
        label2.Multiline = true;
        label2.Name = "label2";
        label2.SizeF = new System.Drawing.SizeF(60.000F, 23F);
        // 
        // label3
        // 
        label3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.LeaderNameValue]") });
        label3.LocationFloat = new DevExpress.Utils.PointFloat(120.000F, 0.000F);
        label3.Multiline = true;
        label3.Name = "label3";
        label3.SizeF = new System.Drawing.SizeF(60.000F, 23F);
        // 
        // label4
        // 
        label4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.CallSign]") });
        label4.LocationFloat = new DevExpress.Utils.PointFloat(180.000F, 0.000F);
        label4.Multiline = true;
        label4.Name = "label4";
        label4.SizeF = new System.Drawing.SizeF(60.000F, 23F);
        // 
        // label5
        // 
        label5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Leader.RadioGroups]") });
        label5.LocationFloat = new DevExpress.Utils.PointFloat(240.000F, 0.000F);
        label5.Multiline = true;
        label5.Name = "label5";
        label5.SizeF = new System.Drawing.SizeF(60.000F, 23F);
        // 
        // BottomMargin
        // 
        BottomMargin.Name = "BottomMargin";
        // 
        // objectDataSource1
        // 
        objectDataSource1.Constructor = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo(new DevExpress.DataAccess.ObjectBinding.Parameter("serviceProvider", typeof(System.IServiceProvider), null));
        objectDataSource1.DataMember = "Value";
        objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.EnforcementReportDataSourceSubservice);
        objectDataSource1.Name = "objectDataSource1";
        // 
        // Enforcement_Subreport_1
        // 
        Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, Detail, BottomMargin });
        ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
        DataSource = objectDataSource1;
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Version = "23.1";
        ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
    }

    #endregion
}
