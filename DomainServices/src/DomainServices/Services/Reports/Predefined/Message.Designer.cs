using System;

namespace DomainServices.Services.Reports.Predefined {
    
    public class Message : DevExpress.XtraReports.UI.XtraReport {
        
        private System.ComponentModel.IContainer components = null;
        
        public Message() {
            InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle1 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Message));
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle2 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle3 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle4 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle5 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle6 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle7 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle8 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle9 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle10 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle11 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle12 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle13 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle14 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle15 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle16 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle17 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle18 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle19 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle20 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle21 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle22 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle23 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle24 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle25 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle26 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle27 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle28 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle29 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle30 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle31 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle32 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle33 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle34 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle35 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.XtraPrinting.Shape.ShapeRectangle shapeRectangle36 = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter1 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.label46 = new DevExpress.XtraReports.UI.XRLabel();
            this.label56 = new DevExpress.XtraReports.UI.XRLabel();
            this.label55 = new DevExpress.XtraReports.UI.XRLabel();
            this.label54 = new DevExpress.XtraReports.UI.XRLabel();
            this.label53 = new DevExpress.XtraReports.UI.XRLabel();
            this.label52 = new DevExpress.XtraReports.UI.XRLabel();
            this.label51 = new DevExpress.XtraReports.UI.XRLabel();
            this.label50 = new DevExpress.XtraReports.UI.XRLabel();
            this.label49 = new DevExpress.XtraReports.UI.XRLabel();
            this.label48 = new DevExpress.XtraReports.UI.XRLabel();
            this.label47 = new DevExpress.XtraReports.UI.XRLabel();
            this.label45 = new DevExpress.XtraReports.UI.XRLabel();
            this.label44 = new DevExpress.XtraReports.UI.XRLabel();
            this.label43 = new DevExpress.XtraReports.UI.XRLabel();
            this.label42 = new DevExpress.XtraReports.UI.XRLabel();
            this.label41 = new DevExpress.XtraReports.UI.XRLabel();
            this.label40 = new DevExpress.XtraReports.UI.XRLabel();
            this.label39 = new DevExpress.XtraReports.UI.XRLabel();
            this.label38 = new DevExpress.XtraReports.UI.XRLabel();
            this.label37 = new DevExpress.XtraReports.UI.XRLabel();
            this.label36 = new DevExpress.XtraReports.UI.XRLabel();
            this.label35 = new DevExpress.XtraReports.UI.XRLabel();
            this.label34 = new DevExpress.XtraReports.UI.XRLabel();
            this.shape40 = new DevExpress.XtraReports.UI.XRShape();
            this.pictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label33 = new DevExpress.XtraReports.UI.XRLabel();
            this.label32 = new DevExpress.XtraReports.UI.XRLabel();
            this.label31 = new DevExpress.XtraReports.UI.XRLabel();
            this.label30 = new DevExpress.XtraReports.UI.XRLabel();
            this.label29 = new DevExpress.XtraReports.UI.XRLabel();
            this.shape39 = new DevExpress.XtraReports.UI.XRShape();
            this.pictureBox2 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label28 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label27 = new DevExpress.XtraReports.UI.XRLabel();
            this.label26 = new DevExpress.XtraReports.UI.XRLabel();
            this.label25 = new DevExpress.XtraReports.UI.XRLabel();
            this.label18 = new DevExpress.XtraReports.UI.XRLabel();
            this.label24 = new DevExpress.XtraReports.UI.XRLabel();
            this.label23 = new DevExpress.XtraReports.UI.XRLabel();
            this.label22 = new DevExpress.XtraReports.UI.XRLabel();
            this.label21 = new DevExpress.XtraReports.UI.XRLabel();
            this.label20 = new DevExpress.XtraReports.UI.XRLabel();
            this.label19 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox16 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox15 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.shape38 = new DevExpress.XtraReports.UI.XRShape();
            this.shape37 = new DevExpress.XtraReports.UI.XRShape();
            this.shape36 = new DevExpress.XtraReports.UI.XRShape();
            this.label17 = new DevExpress.XtraReports.UI.XRLabel();
            this.label16 = new DevExpress.XtraReports.UI.XRLabel();
            this.shape35 = new DevExpress.XtraReports.UI.XRShape();
            this.shape34 = new DevExpress.XtraReports.UI.XRShape();
            this.shape33 = new DevExpress.XtraReports.UI.XRShape();
            this.shape32 = new DevExpress.XtraReports.UI.XRShape();
            this.shape31 = new DevExpress.XtraReports.UI.XRShape();
            this.shape30 = new DevExpress.XtraReports.UI.XRShape();
            this.shape29 = new DevExpress.XtraReports.UI.XRShape();
            this.shape28 = new DevExpress.XtraReports.UI.XRShape();
            this.shape27 = new DevExpress.XtraReports.UI.XRShape();
            this.shape26 = new DevExpress.XtraReports.UI.XRShape();
            this.label15 = new DevExpress.XtraReports.UI.XRLabel();
            this.label14 = new DevExpress.XtraReports.UI.XRLabel();
            this.label13 = new DevExpress.XtraReports.UI.XRLabel();
            this.label12 = new DevExpress.XtraReports.UI.XRLabel();
            this.label11 = new DevExpress.XtraReports.UI.XRLabel();
            this.label10 = new DevExpress.XtraReports.UI.XRLabel();
            this.label9 = new DevExpress.XtraReports.UI.XRLabel();
            this.label8 = new DevExpress.XtraReports.UI.XRLabel();
            this.label7 = new DevExpress.XtraReports.UI.XRLabel();
            this.label6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label5 = new DevExpress.XtraReports.UI.XRLabel();
            this.label4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label3 = new DevExpress.XtraReports.UI.XRLabel();
            this.label2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label1 = new DevExpress.XtraReports.UI.XRLabel();
            this.shape25 = new DevExpress.XtraReports.UI.XRShape();
            this.shape24 = new DevExpress.XtraReports.UI.XRShape();
            this.shape23 = new DevExpress.XtraReports.UI.XRShape();
            this.shape22 = new DevExpress.XtraReports.UI.XRShape();
            this.shape21 = new DevExpress.XtraReports.UI.XRShape();
            this.shape20 = new DevExpress.XtraReports.UI.XRShape();
            this.shape19 = new DevExpress.XtraReports.UI.XRShape();
            this.shape18 = new DevExpress.XtraReports.UI.XRShape();
            this.shape17 = new DevExpress.XtraReports.UI.XRShape();
            this.shape16 = new DevExpress.XtraReports.UI.XRShape();
            this.shape15 = new DevExpress.XtraReports.UI.XRShape();
            this.shape14 = new DevExpress.XtraReports.UI.XRShape();
            this.shape13 = new DevExpress.XtraReports.UI.XRShape();
            this.shape12 = new DevExpress.XtraReports.UI.XRShape();
            this.shape11 = new DevExpress.XtraReports.UI.XRShape();
            this.shape10 = new DevExpress.XtraReports.UI.XRShape();
            this.shape9 = new DevExpress.XtraReports.UI.XRShape();
            this.shape8 = new DevExpress.XtraReports.UI.XRShape();
            this.shape7 = new DevExpress.XtraReports.UI.XRShape();
            this.shape6 = new DevExpress.XtraReports.UI.XRShape();
            this.shape5 = new DevExpress.XtraReports.UI.XRShape();
            this.shape4 = new DevExpress.XtraReports.UI.XRShape();
            this.shape3 = new DevExpress.XtraReports.UI.XRShape();
            this.shape1 = new DevExpress.XtraReports.UI.XRShape();
            this.shape2 = new DevExpress.XtraReports.UI.XRShape();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailCaption1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailData1 = new DevExpress.XtraReports.UI.XRControlStyle();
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
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 105.838F;
            this.TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.label46,
            this.label56,
            this.label55,
            this.label54,
            this.label53,
            this.label52,
            this.label51,
            this.label50,
            this.label49,
            this.label48,
            this.label47,
            this.label45,
            this.label44,
            this.label43,
            this.label42,
            this.label41,
            this.label40,
            this.label39,
            this.label38,
            this.label37,
            this.label36,
            this.label35,
            this.label34,
            this.shape40,
            this.pictureBox3,
            this.label33,
            this.label32,
            this.label31,
            this.label30,
            this.label29,
            this.shape39,
            this.pictureBox2,
            this.label28,
            this.pictureBox1,
            this.label27,
            this.label26,
            this.label25,
            this.label18,
            this.label24,
            this.label23,
            this.label22,
            this.label21,
            this.label20,
            this.label19,
            this.pictureBox16,
            this.pictureBox15,
            this.shape38,
            this.shape37,
            this.shape36,
            this.label17,
            this.label16,
            this.shape35,
            this.shape34,
            this.shape33,
            this.shape32,
            this.shape31,
            this.shape30,
            this.shape29,
            this.shape28,
            this.shape27,
            this.shape26,
            this.label15,
            this.label14,
            this.label13,
            this.label12,
            this.label11,
            this.label10,
            this.label9,
            this.label8,
            this.label7,
            this.label6,
            this.label5,
            this.label4,
            this.label3,
            this.label2,
            this.label1,
            this.shape25,
            this.shape24,
            this.shape23,
            this.shape22,
            this.shape21,
            this.shape20,
            this.shape19,
            this.shape18,
            this.shape17,
            this.shape16,
            this.shape15,
            this.shape14,
            this.shape13,
            this.shape12,
            this.shape11,
            this.shape10,
            this.shape9,
            this.shape8,
            this.shape7,
            this.shape6,
            this.shape5,
            this.shape4,
            this.shape3,
            this.shape1,
            this.shape2});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 2605.03F;
            this.Detail.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail.Name = "Detail";
            // 
            // label46
            // 
            this.label46.Dpi = 254F;
            this.label46.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[From]")});
            this.label46.LocationFloat = new DevExpress.Utils.PointFloat(449.735F, 2017.93F);
            this.label46.Multiline = true;
            this.label46.Name = "label46";
            this.label46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label46.SizeF = new System.Drawing.SizeF(390.542F, 58.418F);
            this.label46.Text = "label46";
            // 
            // label56
            // 
            this.label56.Dpi = 254F;
            this.label56.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 2193.427F);
            this.label56.Multiline = true;
            this.label56.Name = "label56";
            this.label56.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label56.SizeF = new System.Drawing.SizeF(606.275F, 58.418F);
            this.label56.Text = "FM stelle / Aufgeber";
            // 
            // label55
            // 
            this.label55.Dpi = 254F;
            this.label55.LocationFloat = new DevExpress.Utils.PointFloat(1288.112F, 2134.902F);
            this.label55.Multiline = true;
            this.label55.Name = "label55";
            this.label55.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label55.SizeF = new System.Drawing.SizeF(608.548F, 58.418F);
            this.label55.Text = "Raum für besondere Vermerke";
            // 
            // label54
            // 
            this.label54.Dpi = 254F;
            this.label54.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ReceiversCcString]")});
            this.label54.LocationFloat = new DevExpress.Utils.PointFloat(399.223F, 2227.495F);
            this.label54.Multiline = true;
            this.label54.Name = "label54";
            this.label54.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label54.SizeF = new System.Drawing.SizeF(441.055F, 58.418F);
            this.label54.Text = "label54";
            // 
            // label53
            // 
            this.label53.Dpi = 254F;
            this.label53.LocationFloat = new DevExpress.Utils.PointFloat(208.747F, 2135.009F);
            this.label53.Multiline = true;
            this.label53.Name = "label53";
            this.label53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label53.SizeF = new System.Drawing.SizeF(254F, 58.418F);
            this.label53.Text = "Verteiler";
            // 
            // label52
            // 
            this.label52.Dpi = 254F;
            this.label52.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FromUserRole]")});
            this.label52.LocationFloat = new DevExpress.Utils.PointFloat(1412.553F, 2017.93F);
            this.label52.Multiline = true;
            this.label52.Name = "label52";
            this.label52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label52.SizeF = new System.Drawing.SizeF(484.127F, 58.418F);
            this.label52.StylePriority.UseTextAlignment = false;
            this.label52.Text = "label52";
            this.label52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // label51
            // 
            this.label51.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.label51.Dpi = 254F;
            this.label51.LocationFloat = new DevExpress.Utils.PointFloat(1325.286F, 2076.348F);
            this.label51.Multiline = true;
            this.label51.Name = "label51";
            this.label51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label51.SizeF = new System.Drawing.SizeF(632.482F, 58.418F);
            this.label51.StylePriority.UseBorders = false;
            this.label51.StylePriority.UseTextAlignment = false;
            this.label51.Text = "Unterschrift / Funktion ";
            this.label51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // label50
            // 
            this.label50.Dpi = 254F;
            this.label50.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TimeAsString]")});
            this.label50.LocationFloat = new DevExpress.Utils.PointFloat(903.275F, 2017.93F);
            this.label50.Multiline = true;
            this.label50.Name = "label50";
            this.label50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label50.SizeF = new System.Drawing.SizeF(377.108F, 58.418F);
            this.label50.Text = "label50";
            // 
            // label49
            // 
            this.label49.Dpi = 254F;
            this.label49.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DateAsString]")});
            this.label49.LocationFloat = new DevExpress.Utils.PointFloat(902.116F, 1959.512F);
            this.label49.Multiline = true;
            this.label49.Name = "label49";
            this.label49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label49.SizeF = new System.Drawing.SizeF(378.266F, 58.418F);
            this.label49.Text = "label49";
            // 
            // label48
            // 
            this.label48.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.label48.Dpi = 254F;
            this.label48.LocationFloat = new DevExpress.Utils.PointFloat(903.275F, 2076.348F);
            this.label48.Multiline = true;
            this.label48.Name = "label48";
            this.label48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label48.SizeF = new System.Drawing.SizeF(377.108F, 58.418F);
            this.label48.StylePriority.UseBorders = false;
            this.label48.StylePriority.UseTextAlignment = false;
            this.label48.Text = "Uhrzeit";
            this.label48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // label47
            // 
            this.label47.Dpi = 254F;
            this.label47.LocationFloat = new DevExpress.Utils.PointFloat(840.423F, 1865.011F);
            this.label47.Multiline = true;
            this.label47.Name = "label47";
            this.label47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label47.SizeF = new System.Drawing.SizeF(280.423F, 58.418F);
            this.label47.Text = "Abfassungszeit:";
            // 
            // label45
            // 
            this.label45.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.label45.Dpi = 254F;
            this.label45.LocationFloat = new DevExpress.Utils.PointFloat(449.735F, 2076.348F);
            this.label45.Multiline = true;
            this.label45.Name = "label45";
            this.label45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label45.SizeF = new System.Drawing.SizeF(390.542F, 58.418F);
            this.label45.StylePriority.UseBorders = false;
            this.label45.Text = "Einheit/ Einrichtung";
            // 
            // label44
            // 
            this.label44.Dpi = 254F;
            this.label44.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 1865.011F);
            this.label44.Multiline = true;
            this.label44.Name = "label44";
            this.label44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label44.SizeF = new System.Drawing.SizeF(254F, 58.418F);
            this.label44.Text = "Absender:";
            // 
            // label43
            // 
            this.label43.Dpi = 254F;
            this.label43.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label43.LocationFloat = new DevExpress.Utils.PointFloat(208.747F, 2076.348F);
            this.label43.Multiline = true;
            this.label43.Name = "label43";
            this.label43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label43.SizeF = new System.Drawing.SizeF(191.675F, 58.418F);
            this.label43.StylePriority.UseFont = false;
            this.label43.Text = "WER?";
            // 
            // label42
            // 
            this.label42.Dpi = 254F;
            this.label42.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Text]")});
            this.label42.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 995.011F);
            this.label42.Multiline = true;
            this.label42.Name = "label42";
            this.label42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label42.SizeF = new System.Drawing.SizeF(1557.333F, 869.998F);
            this.label42.Text = "label42";
            // 
            // label41
            // 
            this.label41.Dpi = 254F;
            this.label41.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MessageTypeName]")});
            this.label41.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label41.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 936.593F);
            this.label41.Multiline = true;
            this.label41.Name = "label41";
            this.label41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label41.SizeF = new System.Drawing.SizeF(502.852F, 58.418F);
            this.label41.StylePriority.UseFont = false;
            this.label41.Text = "label41";
            // 
            // label40
            // 
            this.label40.Dpi = 254F;
            this.label40.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 766.596F);
            this.label40.Multiline = true;
            this.label40.Name = "label40";
            this.label40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label40.SizeF = new System.Drawing.SizeF(254F, 58.418F);
            this.label40.Text = "Inhalt:";
            // 
            // label39
            // 
            this.label39.Dpi = 254F;
            this.label39.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label39.LocationFloat = new DevExpress.Utils.PointFloat(208.747F, 936.593F);
            this.label39.Multiline = true;
            this.label39.Name = "label39";
            this.label39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label39.SizeF = new System.Drawing.SizeF(191.675F, 58.418F);
            this.label39.StylePriority.UseFont = false;
            this.label39.Text = "WAS?";
            // 
            // label38
            // 
            this.label38.Dpi = 254F;
            this.label38.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label38.LocationFloat = new DevExpress.Utils.PointFloat(208.747F, 843.897F);
            this.label38.Multiline = true;
            this.label38.Name = "label38";
            this.label38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label38.SizeF = new System.Drawing.SizeF(181.672F, 58.418F);
            this.label38.StylePriority.UseFont = false;
            this.label38.Text = "WANN?";
            // 
            // label37
            // 
            this.label37.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.label37.Dpi = 254F;
            this.label37.LocationFloat = new DevExpress.Utils.PointFloat(1579.286F, 516.589F);
            this.label37.Multiline = true;
            this.label37.Name = "label37";
            this.label37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label37.SizeF = new System.Drawing.SizeF(378.472F, 58.418F);
            this.label37.StylePriority.UseBorders = false;
            this.label37.Text = "Tel Nr.";
            // 
            // label36
            // 
            this.label36.Dpi = 254F;
            this.label36.LocationFloat = new DevExpress.Utils.PointFloat(1579.286F, 575.007F);
            this.label36.Multiline = true;
            this.label36.Name = "label36";
            this.label36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label36.SizeF = new System.Drawing.SizeF(378.472F, 58.418F);
            this.label36.Text = "";
            // 
            // label35
            // 
            this.label35.Dpi = 254F;
            this.label35.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ReceiversString]")});
            this.label35.Font = new DevExpress.Drawing.DXFont("Arial", 11F, DevExpress.Drawing.DXFontStyle.Bold);
            this.label35.LocationFloat = new DevExpress.Utils.PointFloat(1024.15F, 633.425F);
            this.label35.Multiline = true;
            this.label35.Name = "label35";
            this.label35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label35.SizeF = new System.Drawing.SizeF(415.385F, 111.359F);
            this.label35.StylePriority.UseFont = false;
            this.label35.Text = "label35";
            // 
            // label34
            // 
            this.label34.Dpi = 254F;
            this.label34.LocationFloat = new DevExpress.Utils.PointFloat(994.522F, 575.007F);
            this.label34.Multiline = true;
            this.label34.Name = "label34";
            this.label34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label34.SizeF = new System.Drawing.SizeF(309.896F, 58.418F);
            this.label34.Text = "Anschift";
            // 
            // shape40
            // 
            this.shape40.Dpi = 254F;
            this.shape40.LocationFloat = new DevExpress.Utils.PointFloat(736.841F, 633.425F);
            this.shape40.Name = "shape40";
            this.shape40.Shape = shapeRectangle1;
            this.shape40.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dpi = 254F;
            this.pictureBox3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "IsNullOrEmpty([Direction]) ")});
            this.pictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox3.ImageSource"));
            this.pictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(736.841F, 633.425F);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.pictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label33
            // 
            this.label33.Dpi = 254F;
            this.label33.LocationFloat = new DevExpress.Utils.PointFloat(586.423F, 575.007F);
            this.label33.Multiline = true;
            this.label33.Name = "label33";
            this.label33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label33.SizeF = new System.Drawing.SizeF(384.011F, 58.418F);
            this.label33.Text = "Gesprächsnotiz";
            // 
            // label32
            // 
            this.label32.Dpi = 254F;
            this.label32.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PriorityString]")});
            this.label32.LocationFloat = new DevExpress.Utils.PointFloat(227.513F, 633.425F);
            this.label32.Multiline = true;
            this.label32.Name = "label32";
            this.label32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label32.SizeF = new System.Drawing.SizeF(350.24F, 58.418F);
            this.label32.Text = "label32";
            // 
            // label31
            // 
            this.label31.Dpi = 254F;
            this.label31.LocationFloat = new DevExpress.Utils.PointFloat(216.421F, 575.007F);
            this.label31.Multiline = true;
            this.label31.Name = "label31";
            this.label31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label31.SizeF = new System.Drawing.SizeF(364.005F, 58.418F);
            this.label31.Text = "Gesprächsnotiz";
            // 
            // label30
            // 
            this.label30.Dpi = 254F;
            this.label30.LocationFloat = new DevExpress.Utils.PointFloat(649.274F, 507.673F);
            this.label30.Multiline = true;
            this.label30.Name = "label30";
            this.label30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label30.SizeF = new System.Drawing.SizeF(254F, 49.893F);
            this.label30.Text = "Spruch";
            // 
            // label29
            // 
            this.label29.Dpi = 254F;
            this.label29.LocationFloat = new DevExpress.Utils.PointFloat(303.836F, 507.673F);
            this.label29.Multiline = true;
            this.label29.Name = "label29";
            this.label29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label29.SizeF = new System.Drawing.SizeF(254F, 49.893F);
            this.label29.Text = "Durchsage";
            // 
            // shape39
            // 
            this.shape39.Dpi = 254F;
            this.shape39.LocationFloat = new DevExpress.Utils.PointFloat(597.749F, 507.673F);
            this.shape39.Name = "shape39";
            this.shape39.Shape = shapeRectangle2;
            this.shape39.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dpi = 254F;
            this.pictureBox2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Accuracy] <> 2")});
            this.pictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox2.ImageSource"));
            this.pictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(599.274F, 507.673F);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.pictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label28
            // 
            this.label28.Dpi = 254F;
            this.label28.LocationFloat = new DevExpress.Utils.PointFloat(216.421F, 416.589F);
            this.label28.Multiline = true;
            this.label28.Name = "label28";
            this.label28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label28.SizeF = new System.Drawing.SizeF(364.005F, 58.418F);
            this.label28.Text = "Spruchkopf";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dpi = 254F;
            this.pictureBox1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Accuracy] <> 1")});
            this.pictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox1.ImageSource"));
            this.pictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(253.836F, 507.673F);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.pictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label27
            // 
            this.label27.Dpi = 254F;
            this.label27.LocationFloat = new DevExpress.Utils.PointFloat(1290.416F, 348.418F);
            this.label27.Multiline = true;
            this.label27.Name = "label27";
            this.label27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label27.SizeF = new System.Drawing.SizeF(359.995F, 58.418F);
            this.label27.StylePriority.UseTextAlignment = false;
            this.label27.Text = "Uhrzeit Zeichen";
            this.label27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.Dpi = 254F;
            this.label26.LocationFloat = new DevExpress.Utils.PointFloat(930.421F, 348.418F);
            this.label26.Multiline = true;
            this.label26.Name = "label26";
            this.label26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label26.SizeF = new System.Drawing.SizeF(350.033F, 58.418F);
            this.label26.StylePriority.UseTextAlignment = false;
            this.label26.Text = "Dat. Uhrz. Zeichen\n";
            this.label26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label25
            // 
            this.label25.Dpi = 254F;
            this.label25.LocationFloat = new DevExpress.Utils.PointFloat(620.438F, 348.418F);
            this.label25.Multiline = true;
            this.label25.Name = "label25";
            this.label25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label25.SizeF = new System.Drawing.SizeF(309.979F, 58.418F);
            this.label25.StylePriority.UseTextAlignment = false;
            this.label25.Text = "Uhrzeit Zeichen";
            this.label25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.Dpi = 254F;
            this.label18.LocationFloat = new DevExpress.Utils.PointFloat(216.421F, 348.418F);
            this.label18.Multiline = true;
            this.label18.Name = "label18";
            this.label18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label18.SizeF = new System.Drawing.SizeF(404.018F, 58.418F);
            this.label18.StylePriority.UseTextAlignment = false;
            this.label18.Text = "Dat. Uhrz. Zeichen";
            this.label18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label24
            // 
            this.label24.Dpi = 254F;
            this.label24.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CompleteStatusWithInitials]")});
            this.label24.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 290F);
            this.label24.Multiline = true;
            this.label24.Name = "label24";
            this.label24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label24.SizeF = new System.Drawing.SizeF(359.995F, 58.418F);
            this.label24.StylePriority.UseTextAlignment = false;
            this.label24.Text = "label24";
            this.label24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.Dpi = 254F;
            this.label23.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ViewedStatusWithInitials]")});
            this.label23.LocationFloat = new DevExpress.Utils.PointFloat(930.421F, 290F);
            this.label23.Multiline = true;
            this.label23.Name = "label23";
            this.label23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label23.SizeF = new System.Drawing.SizeF(349.992F, 58.418F);
            this.label23.StylePriority.UseTextAlignment = false;
            this.label23.Text = "label23";
            this.label23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.Dpi = 254F;
            this.label22.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QualityManagerDateWithInitials]")});
            this.label22.LocationFloat = new DevExpress.Utils.PointFloat(620.438F, 290F);
            this.label22.Multiline = true;
            this.label22.Name = "label22";
            this.label22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label22.SizeF = new System.Drawing.SizeF(309.979F, 58.418F);
            this.label22.StylePriority.UseTextAlignment = false;
            this.label22.Text = "label22";
            this.label22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label21
            // 
            this.label21.Dpi = 254F;
            this.label21.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[IncomingDateWithInitials]")});
            this.label21.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 290F);
            this.label21.Multiline = true;
            this.label21.Name = "label21";
            this.label21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label21.SizeF = new System.Drawing.SizeF(420.015F, 58.418F);
            this.label21.StylePriority.UseTextAlignment = false;
            this.label21.Text = "label21";
            this.label21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label20
            // 
            this.label20.Dpi = 254F;
            this.label20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TransportWayTranslated]")});
            this.label20.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 231.582F);
            this.label20.Multiline = true;
            this.label20.Name = "label20";
            this.label20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label20.SizeF = new System.Drawing.SizeF(359.995F, 58.418F);
            this.label20.StylePriority.UseTextAlignment = false;
            this.label20.Text = "label19";
            this.label20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.Dpi = 254F;
            this.label19.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TransportWayTranslated]")});
            this.label19.LocationFloat = new DevExpress.Utils.PointFloat(198.413F, 231.582F);
            this.label19.Multiline = true;
            this.label19.Name = "label19";
            this.label19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label19.SizeF = new System.Drawing.SizeF(419.354F, 58.418F);
            this.label19.StylePriority.UseTextAlignment = false;
            this.label19.Text = "label19";
            this.label19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // pictureBox16
            // 
            this.pictureBox16.Dpi = 254F;
            this.pictureBox16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Direction] <> 1")});
            this.pictureBox16.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox16.ImageSource"));
            this.pictureBox16.LocationFloat = new DevExpress.Utils.PointFloat(1666.553F, 327.778F);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.pictureBox16.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox15
            // 
            this.pictureBox15.Dpi = 254F;
            this.pictureBox15.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Direction] <> 2")});
            this.pictureBox15.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox15.ImageSource"));
            this.pictureBox15.LocationFloat = new DevExpress.Utils.PointFloat(1666.553F, 142.594F);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.pictureBox15.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // shape38
            // 
            this.shape38.Dpi = 254F;
            this.shape38.LocationFloat = new DevExpress.Utils.PointFloat(253.836F, 507.673F);
            this.shape38.Name = "shape38";
            this.shape38.Shape = shapeRectangle3;
            this.shape38.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape37
            // 
            this.shape37.Dpi = 254F;
            this.shape37.LocationFloat = new DevExpress.Utils.PointFloat(1666.553F, 327.778F);
            this.shape37.Name = "shape37";
            this.shape37.Shape = shapeRectangle4;
            this.shape37.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape36
            // 
            this.shape36.Dpi = 254F;
            this.shape36.LocationFloat = new DevExpress.Utils.PointFloat(1666.553F, 145.239F);
            this.shape36.Name = "shape36";
            this.shape36.Shape = shapeRectangle5;
            this.shape36.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // label17
            // 
            this.label17.Dpi = 254F;
            this.label17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MsgNumber]")});
            this.label17.LocationFloat = new DevExpress.Utils.PointFloat(1716.553F, 52.662F);
            this.label17.Multiline = true;
            this.label17.Name = "label17";
            this.label17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label17.SizeF = new System.Drawing.SizeF(243.882F, 58.418F);
            this.label17.Text = "label17";
            // 
            // label16
            // 
            this.label16.Dpi = 254F;
            this.label16.LocationFloat = new DevExpress.Utils.PointFloat(1650.415F, 52.662F);
            this.label16.Multiline = true;
            this.label16.Name = "label16";
            this.label16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label16.SizeF = new System.Drawing.SizeF(66.138F, 58.418F);
            this.label16.Text = "Nr.";
            // 
            // shape35
            // 
            this.shape35.Dpi = 254F;
            this.shape35.LocationFloat = new DevExpress.Utils.PointFloat(1579.286F, 145.484F);
            this.shape35.Name = "shape35";
            this.shape35.Shape = shapeRectangle6;
            this.shape35.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape34
            // 
            this.shape34.Dpi = 254F;
            this.shape34.LocationFloat = new DevExpress.Utils.PointFloat(1509.286F, 145.484F);
            this.shape34.Name = "shape34";
            this.shape34.Shape = shapeRectangle7;
            this.shape34.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape33
            // 
            this.shape33.Dpi = 254F;
            this.shape33.LocationFloat = new DevExpress.Utils.PointFloat(1439.545F, 145.484F);
            this.shape33.Name = "shape33";
            this.shape33.Shape = shapeRectangle8;
            this.shape33.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape32
            // 
            this.shape32.Dpi = 254F;
            this.shape32.LocationFloat = new DevExpress.Utils.PointFloat(1367.772F, 145.484F);
            this.shape32.Name = "shape32";
            this.shape32.Shape = shapeRectangle9;
            this.shape32.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape31
            // 
            this.shape31.Dpi = 254F;
            this.shape31.LocationFloat = new DevExpress.Utils.PointFloat(1304.418F, 145.484F);
            this.shape31.Name = "shape31";
            this.shape31.Shape = shapeRectangle10;
            this.shape31.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape30
            // 
            this.shape30.Dpi = 254F;
            this.shape30.LocationFloat = new DevExpress.Utils.PointFloat(550.272F, 145.484F);
            this.shape30.Name = "shape30";
            this.shape30.Shape = shapeRectangle11;
            this.shape30.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape29
            // 
            this.shape29.Dpi = 254F;
            this.shape29.LocationFloat = new DevExpress.Utils.PointFloat(470.421F, 145.239F);
            this.shape29.Name = "shape29";
            this.shape29.Shape = shapeRectangle12;
            this.shape29.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape28
            // 
            this.shape28.Dpi = 254F;
            this.shape28.LocationFloat = new DevExpress.Utils.PointFloat(390.421F, 145.239F);
            this.shape28.Name = "shape28";
            this.shape28.Shape = shapeRectangle13;
            this.shape28.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape27
            // 
            this.shape27.Dpi = 254F;
            this.shape27.LocationFloat = new DevExpress.Utils.PointFloat(306.746F, 145.484F);
            this.shape27.Name = "shape27";
            this.shape27.Shape = shapeRectangle14;
            this.shape27.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // shape26
            // 
            this.shape26.Dpi = 254F;
            this.shape26.LocationFloat = new DevExpress.Utils.PointFloat(230.421F, 145.484F);
            this.shape26.Name = "shape26";
            this.shape26.Shape = shapeRectangle15;
            this.shape26.SizeF = new System.Drawing.SizeF(50F, 50F);
            // 
            // label15
            // 
            this.label15.Dpi = 254F;
            this.label15.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label15.LocationFloat = new DevExpress.Utils.PointFloat(1301F, 61.08F);
            this.label15.Multiline = true;
            this.label15.Name = "label15";
            this.label15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label15.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label15.StylePriority.UseFont = false;
            this.label15.Text = "Me";
            // 
            // label14
            // 
            this.label14.Dpi = 254F;
            this.label14.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label14.LocationFloat = new DevExpress.Utils.PointFloat(1367.772F, 60.599F);
            this.label14.Multiline = true;
            this.label14.Name = "label14";
            this.label14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label14.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label14.StylePriority.UseFont = false;
            this.label14.Text = "Fe";
            // 
            // label13
            // 
            this.label13.Dpi = 254F;
            this.label13.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label13.LocationFloat = new DevExpress.Utils.PointFloat(1439.545F, 61.08F);
            this.label13.Multiline = true;
            this.label13.Name = "label13";
            this.label13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label13.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label13.StylePriority.UseFont = false;
            this.label13.Text = "Fu";
            // 
            // label12
            // 
            this.label12.Dpi = 254F;
            this.label12.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label12.LocationFloat = new DevExpress.Utils.PointFloat(1509.286F, 61.063F);
            this.label12.Multiline = true;
            this.label12.Name = "label12";
            this.label12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label12.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label12.StylePriority.UseFont = false;
            this.label12.Text = "Fs";
            // 
            // label11
            // 
            this.label11.Dpi = 254F;
            this.label11.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label11.LocationFloat = new DevExpress.Utils.PointFloat(1579.286F, 61.08F);
            this.label11.Multiline = true;
            this.label11.Name = "label11";
            this.label11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label11.SizeF = new System.Drawing.SizeF(60F, 52.662F);
            this.label11.StylePriority.UseFont = false;
            this.label11.Text = "Fax";
            // 
            // label10
            // 
            this.label10.Dpi = 254F;
            this.label10.LocationFloat = new DevExpress.Utils.PointFloat(1650.415F, 0F);
            this.label10.Multiline = true;
            this.label10.Name = "label10";
            this.label10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label10.SizeF = new System.Drawing.SizeF(310.02F, 58.418F);
            this.label10.StylePriority.UseTextAlignment = false;
            this.label10.Text = "Nachweisung";
            this.label10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Dpi = 254F;
            this.label9.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 0F);
            this.label9.Multiline = true;
            this.label9.Name = "label9";
            this.label9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label9.SizeF = new System.Drawing.SizeF(359.995F, 58.418F);
            this.label9.StylePriority.UseTextAlignment = false;
            this.label9.Text = "Beförderungsvermerk\n";
            this.label9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Dpi = 254F;
            this.label8.LocationFloat = new DevExpress.Utils.PointFloat(930.421F, 0F);
            this.label8.Multiline = true;
            this.label8.Name = "label8";
            this.label8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label8.SizeF = new System.Drawing.SizeF(359.995F, 58.418F);
            this.label8.StylePriority.UseTextAlignment = false;
            this.label8.Text = "Annahmevermerk\n";
            this.label8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Dpi = 254F;
            this.label7.LocationFloat = new DevExpress.Utils.PointFloat(620.438F, 0F);
            this.label7.Multiline = true;
            this.label7.Name = "label7";
            this.label7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label7.SizeF = new System.Drawing.SizeF(309.979F, 58.418F);
            this.label7.StylePriority.UseTextAlignment = false;
            this.label7.Text = "Quittung\n";
            this.label7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Dpi = 254F;
            this.label6.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label6.LocationFloat = new DevExpress.Utils.PointFloat(550.274F, 58.418F);
            this.label6.Multiline = true;
            this.label6.Name = "label6";
            this.label6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label6.SizeF = new System.Drawing.SizeF(60F, 52.662F);
            this.label6.StylePriority.UseFont = false;
            this.label6.Text = "Fax";
            // 
            // label5
            // 
            this.label5.Dpi = 254F;
            this.label5.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label5.LocationFloat = new DevExpress.Utils.PointFloat(470.421F, 58.418F);
            this.label5.Multiline = true;
            this.label5.Name = "label5";
            this.label5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label5.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label5.StylePriority.UseFont = false;
            this.label5.Text = "Fs";
            // 
            // label4
            // 
            this.label4.Dpi = 254F;
            this.label4.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label4.LocationFloat = new DevExpress.Utils.PointFloat(389.839F, 58.418F);
            this.label4.Multiline = true;
            this.label4.Name = "label4";
            this.label4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label4.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label4.StylePriority.UseFont = false;
            this.label4.Text = "Fu";
            // 
            // label3
            // 
            this.label3.Dpi = 254F;
            this.label3.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label3.LocationFloat = new DevExpress.Utils.PointFloat(310.13F, 57.938F);
            this.label3.Multiline = true;
            this.label3.Name = "label3";
            this.label3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label3.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label3.StylePriority.UseFont = false;
            this.label3.Text = "Fe";
            // 
            // label2
            // 
            this.label2.Dpi = 254F;
            this.label2.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            this.label2.LocationFloat = new DevExpress.Utils.PointFloat(230.13F, 58.418F);
            this.label2.Multiline = true;
            this.label2.Name = "label2";
            this.label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label2.SizeF = new System.Drawing.SizeF(60F, 50F);
            this.label2.StylePriority.UseFont = false;
            this.label2.Text = "Me";
            // 
            // label1
            // 
            this.label1.Dpi = 254F;
            this.label1.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 0F);
            this.label1.Multiline = true;
            this.label1.Name = "label1";
            this.label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.label1.SizeF = new System.Drawing.SizeF(420.015F, 58.418F);
            this.label1.StylePriority.UseTextAlignment = false;
            this.label1.Text = "Aufnahmevermerk";
            this.label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // shape25
            // 
            this.shape25.Dpi = 254F;
            this.shape25.LocationFloat = new DevExpress.Utils.PointFloat(1280.421F, 2135.009F);
            this.shape25.Name = "shape25";
            this.shape25.Shape = shapeRectangle16;
            this.shape25.SizeF = new System.Drawing.SizeF(680.018F, 434.979F);
            // 
            // shape24
            // 
            this.shape24.Dpi = 254F;
            this.shape24.LocationFloat = new DevExpress.Utils.PointFloat(1280.421F, 1865.011F);
            this.shape24.Name = "shape24";
            this.shape24.Shape = shapeRectangle17;
            this.shape24.SizeF = new System.Drawing.SizeF(680.018F, 270F);
            // 
            // shape23
            // 
            this.shape23.Dpi = 254F;
            this.shape23.LocationFloat = new DevExpress.Utils.PointFloat(840.423F, 1865.011F);
            this.shape23.Name = "shape23";
            this.shape23.Shape = shapeRectangle18;
            this.shape23.SizeF = new System.Drawing.SizeF(440F, 270F);
            // 
            // shape22
            // 
            this.shape22.Dpi = 254F;
            this.shape22.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 1865.011F);
            this.shape22.Name = "shape22";
            this.shape22.Shape = shapeRectangle19;
            this.shape22.SizeF = new System.Drawing.SizeF(440F, 270F);
            // 
            // shape21
            // 
            this.shape21.Dpi = 254F;
            this.shape21.LocationFloat = new DevExpress.Utils.PointFloat(397.775F, 995.011F);
            this.shape21.Name = "shape21";
            this.shape21.Shape = shapeRectangle20;
            this.shape21.SizeF = new System.Drawing.SizeF(1560F, 870F);
            // 
            // shape20
            // 
            this.shape20.Dpi = 254F;
            this.shape20.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 905.014F);
            this.shape20.Name = "shape20";
            this.shape20.Shape = shapeRectangle21;
            this.shape20.SizeF = new System.Drawing.SizeF(1560F, 90F);
            // 
            // shape19
            // 
            this.shape19.Dpi = 254F;
            this.shape19.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 825.014F);
            this.shape19.Name = "shape19";
            this.shape19.Shape = shapeRectangle22;
            this.shape19.SizeF = new System.Drawing.SizeF(1560F, 80F);
            // 
            // shape18
            // 
            this.shape18.Dpi = 254F;
            this.shape18.LocationFloat = new DevExpress.Utils.PointFloat(400.423F, 745.014F);
            this.shape18.Name = "shape18";
            this.shape18.Shape = shapeRectangle23;
            this.shape18.SizeF = new System.Drawing.SizeF(1560F, 80F);
            // 
            // shape17
            // 
            this.shape17.Dpi = 254F;
            this.shape17.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 2134.766F);
            this.shape17.Name = "shape17";
            this.shape17.Shape = shapeRectangle24;
            this.shape17.SizeF = new System.Drawing.SizeF(1080F, 435.227F);
            // 
            // shape16
            // 
            this.shape16.Dpi = 254F;
            this.shape16.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 744.766F);
            this.shape16.Name = "shape16";
            this.shape16.Shape = shapeRectangle25;
            this.shape16.SizeF = new System.Drawing.SizeF(200F, 1390F);
            // 
            // shape15
            // 
            this.shape15.Dpi = 254F;
            this.shape15.LocationFloat = new DevExpress.Utils.PointFloat(970.423F, 475.007F);
            this.shape15.Name = "shape15";
            this.shape15.Shape = shapeRectangle26;
            this.shape15.SizeF = new System.Drawing.SizeF(989.997F, 270.007F);
            // 
            // shape14
            // 
            this.shape14.Dpi = 254F;
            this.shape14.LocationFloat = new DevExpress.Utils.PointFloat(580.423F, 575.007F);
            this.shape14.Name = "shape14";
            this.shape14.Shape = shapeRectangle27;
            this.shape14.SizeF = new System.Drawing.SizeF(390F, 170F);
            // 
            // shape13
            // 
            this.shape13.Dpi = 254F;
            this.shape13.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 575.007F);
            this.shape13.Name = "shape13";
            this.shape13.Shape = shapeRectangle28;
            this.shape13.SizeF = new System.Drawing.SizeF(390F, 170F);
            // 
            // shape12
            // 
            this.shape12.Dpi = 254F;
            this.shape12.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 475.007F);
            this.shape12.Name = "shape12";
            this.shape12.Shape = shapeRectangle29;
            this.shape12.SizeF = new System.Drawing.SizeF(770F, 100F);
            // 
            // shape11
            // 
            this.shape11.Dpi = 254F;
            this.shape11.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 405.01F);
            this.shape11.Name = "shape11";
            this.shape11.Shape = shapeRectangle30;
            this.shape11.SizeF = new System.Drawing.SizeF(1760.003F, 70F);
            // 
            // shape10
            // 
            this.shape10.Dpi = 254F;
            this.shape10.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 290F);
            this.shape10.Name = "shape10";
            this.shape10.Shape = shapeRectangle31;
            this.shape10.SizeF = new System.Drawing.SizeF(359.995F, 115F);
            // 
            // shape9
            // 
            this.shape9.Dpi = 254F;
            this.shape9.LocationFloat = new DevExpress.Utils.PointFloat(930.421F, 290F);
            this.shape9.Name = "shape9";
            this.shape9.Shape = shapeRectangle32;
            this.shape9.SizeF = new System.Drawing.SizeF(359.995F, 115F);
            // 
            // shape8
            // 
            this.shape8.Dpi = 254F;
            this.shape8.LocationFloat = new DevExpress.Utils.PointFloat(620.438F, 290F);
            this.shape8.Name = "shape8";
            this.shape8.Shape = shapeRectangle33;
            this.shape8.SizeF = new System.Drawing.SizeF(309.979F, 115F);
            // 
            // shape7
            // 
            this.shape7.Dpi = 254F;
            this.shape7.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 290F);
            this.shape7.Name = "shape7";
            this.shape7.Shape = shapeRectangle34;
            this.shape7.SizeF = new System.Drawing.SizeF(420.015F, 115F);
            // 
            // shape6
            // 
            this.shape6.Dpi = 254F;
            this.shape6.LocationFloat = new DevExpress.Utils.PointFloat(1650.415F, 0F);
            this.shape6.Name = "shape6";
            this.shape6.Shape = shapeRectangle35;
            this.shape6.SizeF = new System.Drawing.SizeF(310.02F, 405.01F);
            // 
            // shape5
            // 
            this.shape5.Dpi = 254F;
            this.shape5.LocationFloat = new DevExpress.Utils.PointFloat(1290.418F, 0F);
            this.shape5.Name = "shape5";
            this.shape5.Shape = shapeRectangle36;
            this.shape5.SizeF = new System.Drawing.SizeF(360F, 290F);
            // 
            // shape4
            // 
            this.shape4.Dpi = 254F;
            this.shape4.LocationFloat = new DevExpress.Utils.PointFloat(930.421F, 0F);
            this.shape4.Name = "shape4";
            this.shape4.Shape = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            this.shape4.SizeF = new System.Drawing.SizeF(360F, 290F);
            // 
            // shape3
            // 
            this.shape3.Dpi = 254F;
            this.shape3.LocationFloat = new DevExpress.Utils.PointFloat(620.423F, 0F);
            this.shape3.Name = "shape3";
            this.shape3.Shape = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            this.shape3.SizeF = new System.Drawing.SizeF(310F, 290F);
            // 
            // shape1
            // 
            this.shape1.Dpi = 254F;
            this.shape1.LocationFloat = new DevExpress.Utils.PointFloat(197.778F, 0F);
            this.shape1.Name = "shape1";
            this.shape1.Shape = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            this.shape1.SizeF = new System.Drawing.SizeF(420F, 290F);
            // 
            // shape2
            // 
            this.shape2.Dpi = 254F;
            this.shape2.LocationFloat = new DevExpress.Utils.PointFloat(200.423F, 0F);
            this.shape2.Name = "shape2";
            this.shape2.Shape = new DevExpress.XtraPrinting.Shape.ShapeRectangle();
            this.shape2.SizeF = new System.Drawing.SizeF(1760F, 2570F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 232F;
            this.BottomMargin.Name = "BottomMargin";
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
            // DetailCaption1
            // 
            this.DetailCaption1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.DetailCaption1.BorderColor = System.Drawing.Color.White;
            this.DetailCaption1.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailCaption1.BorderWidth = 2F;
            this.DetailCaption1.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.DetailCaption1.ForeColor = System.Drawing.Color.White;
            this.DetailCaption1.Name = "DetailCaption1";
            this.DetailCaption1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            this.DetailCaption1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailData1
            // 
            this.DetailData1.BorderColor = System.Drawing.Color.Transparent;
            this.DetailData1.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailData1.BorderWidth = 2F;
            this.DetailData1.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.DetailData1.ForeColor = System.Drawing.Color.Black;
            this.DetailData1.Name = "DetailData1";
            this.DetailData1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 15, 0, 0, 254F);
            this.DetailData1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            this.Logo.Visible = false;
            // 
            // Country
            // 
            this.Country.Description = "Country";
            this.Country.Enabled = false;
            this.Country.Name = "Country";
            this.Country.Visible = false;
            // 
            // Street
            // 
            this.Street.Description = "Street";
            this.Street.Enabled = false;
            this.Street.Name = "Street";
            this.Street.Visible = false;
            // 
            // PostalCode
            // 
            this.PostalCode.Description = "PostalCode";
            this.PostalCode.Enabled = false;
            this.PostalCode.Name = "PostalCode";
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
            this.City.Visible = false;
            // 
            // Footer
            // 
            this.Footer.Description = "Footer";
            this.Footer.Enabled = false;
            this.Footer.Name = "Footer";
            this.Footer.Visible = false;
            // 
            // Header
            // 
            this.Header.Description = "Header";
            this.Header.Enabled = false;
            this.Header.Name = "Header";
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
            this.State.Visible = false;
            // 
            // User
            // 
            this.User.Description = "User";
            this.User.Enabled = false;
            this.User.Name = "User";
            this.User.Visible = false;
            // 
            // objectDataSource1
            // 
            parameter1.Name = "serviceProvider";
            parameter1.Type = typeof(IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] {
            parameter1});
            this.objectDataSource1.Constructor = objectConstructorInfo1;
            this.objectDataSource1.DataMember = "Value";
            this.objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.MessageReportDataSourceSubservice);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // Message
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataMember = "Message";
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(2.646F, 0F, 105.838F, 232F);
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
            this.DetailCaption1,
            this.DetailData1,
            this.DetailData3_Odd,
            this.PageInfo});
            this.Version = "23.1";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel label46;
        private DevExpress.XtraReports.UI.XRLabel label56;
        private DevExpress.XtraReports.UI.XRLabel label55;
        private DevExpress.XtraReports.UI.XRLabel label54;
        private DevExpress.XtraReports.UI.XRLabel label53;
        private DevExpress.XtraReports.UI.XRLabel label52;
        private DevExpress.XtraReports.UI.XRLabel label51;
        private DevExpress.XtraReports.UI.XRLabel label50;
        private DevExpress.XtraReports.UI.XRLabel label49;
        private DevExpress.XtraReports.UI.XRLabel label48;
        private DevExpress.XtraReports.UI.XRLabel label47;
        private DevExpress.XtraReports.UI.XRLabel label45;
        private DevExpress.XtraReports.UI.XRLabel label44;
        private DevExpress.XtraReports.UI.XRLabel label43;
        private DevExpress.XtraReports.UI.XRLabel label42;
        private DevExpress.XtraReports.UI.XRLabel label41;
        private DevExpress.XtraReports.UI.XRLabel label40;
        private DevExpress.XtraReports.UI.XRLabel label39;
        private DevExpress.XtraReports.UI.XRLabel label38;
        private DevExpress.XtraReports.UI.XRLabel label37;
        private DevExpress.XtraReports.UI.XRLabel label36;
        private DevExpress.XtraReports.UI.XRLabel label35;
        private DevExpress.XtraReports.UI.XRLabel label34;
        private DevExpress.XtraReports.UI.XRShape shape40;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox3;
        private DevExpress.XtraReports.UI.XRLabel label33;
        private DevExpress.XtraReports.UI.XRLabel label32;
        private DevExpress.XtraReports.UI.XRLabel label31;
        private DevExpress.XtraReports.UI.XRLabel label30;
        private DevExpress.XtraReports.UI.XRLabel label29;
        private DevExpress.XtraReports.UI.XRShape shape39;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox2;
        private DevExpress.XtraReports.UI.XRLabel label28;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox1;
        private DevExpress.XtraReports.UI.XRLabel label27;
        private DevExpress.XtraReports.UI.XRLabel label26;
        private DevExpress.XtraReports.UI.XRLabel label25;
        private DevExpress.XtraReports.UI.XRLabel label18;
        private DevExpress.XtraReports.UI.XRLabel label24;
        private DevExpress.XtraReports.UI.XRLabel label23;
        private DevExpress.XtraReports.UI.XRLabel label22;
        private DevExpress.XtraReports.UI.XRLabel label21;
        private DevExpress.XtraReports.UI.XRLabel label20;
        private DevExpress.XtraReports.UI.XRLabel label19;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox16;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox15;
        private DevExpress.XtraReports.UI.XRShape shape38;
        private DevExpress.XtraReports.UI.XRShape shape37;
        private DevExpress.XtraReports.UI.XRShape shape36;
        private DevExpress.XtraReports.UI.XRLabel label17;
        private DevExpress.XtraReports.UI.XRLabel label16;
        private DevExpress.XtraReports.UI.XRShape shape35;
        private DevExpress.XtraReports.UI.XRShape shape34;
        private DevExpress.XtraReports.UI.XRShape shape33;
        private DevExpress.XtraReports.UI.XRShape shape32;
        private DevExpress.XtraReports.UI.XRShape shape31;
        private DevExpress.XtraReports.UI.XRShape shape30;
        private DevExpress.XtraReports.UI.XRShape shape29;
        private DevExpress.XtraReports.UI.XRShape shape28;
        private DevExpress.XtraReports.UI.XRShape shape27;
        private DevExpress.XtraReports.UI.XRShape shape26;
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
        private DevExpress.XtraReports.UI.XRShape shape25;
        private DevExpress.XtraReports.UI.XRShape shape24;
        private DevExpress.XtraReports.UI.XRShape shape23;
        private DevExpress.XtraReports.UI.XRShape shape22;
        private DevExpress.XtraReports.UI.XRShape shape21;
        private DevExpress.XtraReports.UI.XRShape shape20;
        private DevExpress.XtraReports.UI.XRShape shape19;
        private DevExpress.XtraReports.UI.XRShape shape18;
        private DevExpress.XtraReports.UI.XRShape shape17;
        private DevExpress.XtraReports.UI.XRShape shape16;
        private DevExpress.XtraReports.UI.XRShape shape15;
        private DevExpress.XtraReports.UI.XRShape shape14;
        private DevExpress.XtraReports.UI.XRShape shape13;
        private DevExpress.XtraReports.UI.XRShape shape12;
        private DevExpress.XtraReports.UI.XRShape shape11;
        private DevExpress.XtraReports.UI.XRShape shape10;
        private DevExpress.XtraReports.UI.XRShape shape9;
        private DevExpress.XtraReports.UI.XRShape shape8;
        private DevExpress.XtraReports.UI.XRShape shape7;
        private DevExpress.XtraReports.UI.XRShape shape6;
        private DevExpress.XtraReports.UI.XRShape shape5;
        private DevExpress.XtraReports.UI.XRShape shape4;
        private DevExpress.XtraReports.UI.XRShape shape3;
        private DevExpress.XtraReports.UI.XRShape shape1;
        private DevExpress.XtraReports.UI.XRShape shape2;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailCaption1;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData1;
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
