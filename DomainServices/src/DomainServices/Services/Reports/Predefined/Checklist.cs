/*
 * Prints checklist items on A4 pages measured in tenths of a millimetre. The rows come from an
 * object data source that constructs a subservice with an IServiceProvider argument and reads its
 * Value member. The report binds to that member's Items. Rows are grouped by ChecklistId under a
 * bold checklist name, and each row shows a check mark and an item name. The bottom margin prints
 * the date and "Page {0} of {1}".
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Parameters;


namespace DomainServices.Services.Reports.Predefined
{
    public class Checklist : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// A hidden, disabled Guid parameter.
        /// </summary>
        private Parameter missionId;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo1;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRLabel titleLabel;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel checklistNameLabel;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRTable detailTable;
        private DevExpress.XtraReports.UI.XRTableRow detailRow;
        private DevExpress.XtraReports.UI.XRTableCell checkCell;
        private DevExpress.XtraReports.UI.XRTableCell nameCell;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private IContainer components = null;

        public Checklist()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Here the container also owns objectDataSource1, so disposing the report disposes the
        /// data source too.
        /// </summary>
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
        /// The group sort order is None, so items must arrive ordered by ChecklistId, or one
        /// checklist will appear as several groups. WithFirstDetail keeps each name header on the
        /// same page as its first item. The table width 1829 equals 2100 − 130 − 141, and the 0.06
        /// cell weight makes the check column about 110 units wide.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            missionId = new Parameter();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            pageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            pageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            titleLabel = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            checklistNameLabel = new DevExpress.XtraReports.UI.XRLabel();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            detailTable = new DevExpress.XtraReports.UI.XRTable();
            detailRow = new DevExpress.XtraReports.UI.XRTableRow();
            checkCell = new DevExpress.XtraReports.UI.XRTableCell();
            nameCell = new DevExpress.XtraReports.UI.XRTableCell();
            PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)detailTable).BeginInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // missionId
            // 
            missionId.Enabled = false;
            missionId.Name = "missionId";
            missionId.Type = typeof(Guid);
            missionId.ValueInfo = "00000000-0000-0000-0000-000000000000";
            missionId.Visible = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 130F;
            TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { pageInfo1, pageInfo2 });
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 130F;
            BottomMargin.Name = "BottomMargin";
            // 
            // pageInfo1
            // 
            pageInfo1.Dpi = 254F;
            pageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            pageInfo1.Name = "pageInfo1";
            pageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            pageInfo1.SizeF = new System.Drawing.SizeF(914.5F, 58F);
            pageInfo1.StyleName = "PageInfo";
            // 
            // pageInfo2
            // 
            pageInfo2.Dpi = 254F;
            pageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(914.5F, 0F);
            pageInfo2.Name = "pageInfo2";
            pageInfo2.SizeF = new System.Drawing.SizeF(914.5F, 58F);
            pageInfo2.StyleName = "PageInfo";
            pageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            pageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { titleLabel });
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 120F;
            ReportHeader.Name = "ReportHeader";
            // 
            // titleLabel
            // 
            titleLabel.Dpi = 254F;
            titleLabel.Font = new DevExpress.Drawing.DXFont("Arial", 16F, DevExpress.Drawing.DXFontStyle.Bold);
            titleLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            titleLabel.Name = "titleLabel";
            titleLabel.SizeF = new System.Drawing.SizeF(1829F, 90F);
            titleLabel.Text = "Checklisten";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { checklistNameLabel });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("ChecklistId", DevExpress.XtraReports.UI.XRColumnSortOrder.None) });
            GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            GroupHeader1.HeightF = 90F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // checklistNameLabel
            // 
            checklistNameLabel.Dpi = 254F;
            checklistNameLabel.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ChecklistName]") });
            checklistNameLabel.Font = new DevExpress.Drawing.DXFont("Arial", 12F, DevExpress.Drawing.DXFontStyle.Bold);
            checklistNameLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20F);
            checklistNameLabel.Name = "checklistNameLabel";
            checklistNameLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 5, 5, 254F);
            checklistNameLabel.SizeF = new System.Drawing.SizeF(1829F, 65F);
            checklistNameLabel.Text = "Liste";
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { detailTable });
            Detail.Dpi = 254F;
            Detail.HeightF = 65F;
            Detail.Name = "Detail";
            // 
            // detailTable
            // 
            detailTable.Dpi = 254F;
            detailTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            detailTable.Name = "detailTable";
            detailTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { detailRow });
            detailTable.SizeF = new System.Drawing.SizeF(1829F, 65F);
            // 
            // detailRow
            // 
            detailRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { checkCell, nameCell });
            detailRow.Dpi = 254F;
            detailRow.Name = "detailRow";
            detailRow.Weight = 1D;
            // 
            // checkCell
            // 
            checkCell.Borders = DevExpress.XtraPrinting.BorderSide.None;
            checkCell.Dpi = 254F;
            checkCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CheckMark]") });
            checkCell.Font = new DevExpress.Drawing.DXFont("Arial", 11F, DevExpress.Drawing.DXFontStyle.Bold);
            checkCell.Name = "checkCell";
            checkCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            checkCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            checkCell.Weight = 0.06D;
            // 
            // nameCell
            // 
            nameCell.Borders = DevExpress.XtraPrinting.BorderSide.None;
            nameCell.Dpi = 254F;
            nameCell.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] { new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ItemName]") });
            nameCell.Font = new DevExpress.Drawing.DXFont("Arial", 11F);
            nameCell.Name = "nameCell";
            nameCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            nameCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            nameCell.Weight = 0.94D;
            // 
            // PageInfo
            // 
            PageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            PageInfo.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            PageInfo.Name = "PageInfo";
            PageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254);
            // 
            // parameter1
            // 
            parameter1.Name = "serviceProvider";
            parameter1.Type = typeof(IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] { parameter1 });
            // 
            // objectDataSource1
            // 
            objectDataSource1.Constructor = objectConstructorInfo1;
            objectDataSource1.DataMember = "Value";
            objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.ChecklistReportDataSourceSubservice);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Checklist
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, BottomMargin, ReportHeader, GroupHeader1, Detail });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataMember = "Items";
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            Margins = new DevExpress.Drawing.DXMargins(130F, 141F, 130F, 130F);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] { new DevExpress.XtraReports.Parameters.ParameterLayoutItem(missionId, DevExpress.XtraReports.Parameters.Orientation.Horizontal) });
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { missionId });
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { PageInfo });
            Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)detailTable).EndInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
