/*
 * Defines a fixed-position DevExpress report for one message record on an A5 page, measured in
 * tenths of a millimetre at 254 dpi. A single Detail band holds labels bound to message fields and
 * small icons whose visibility is worked out per record from TransportWay, Direction and Accuracy.
 * The rows come from objectDataSource1, which builds MessageReportDataSourceSubservice from an
 * IServiceProvider constructor argument. Every frame shape and every rotated caption label is set
 * invisible, so only the bound text and the selected icons print. All twelve report parameters are
 * disabled and hidden from the parameter panel.
 */
namespace Services.Reports.Predefined
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.XtraPrinting.Drawing;
    using DevExpress.XtraPrinting.Shape;
    using DevExpress.XtraReports.UI;

    public class Message_4Fach_Vordruck_A5 : XtraReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The whole layout is built here, so bands, bindings, parameters and the data source exist
        /// as soon as the report is constructed.
        /// </summary>
        public Message_4Fach_Vordruck_A5()
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent runs, and the disposing flag limits
            // its release to an explicit Dispose call rather than finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Runs whether or not disposing is true, so the base report still releases its own
            // bands and controls.
            base.Dispose(disposing);
        }

#region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// <remarks>
        /// Methode wird vom Designer benötigt.
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Message_4Fach_Vordruck_A5));
            ShapeRectangle shapeRectangle1 = new ShapeRectangle();
            ShapeRectangle shapeRectangle2 = new ShapeRectangle();
            ShapeRectangle shapeRectangle3 = new ShapeRectangle();
            ShapeRectangle shapeRectangle4 = new ShapeRectangle();
            ShapeRectangle shapeRectangle5 = new ShapeRectangle();
            ShapeRectangle shapeRectangle6 = new ShapeRectangle();
            ShapeRectangle shapeRectangle7 = new ShapeRectangle();
            ShapeRectangle shapeRectangle8 = new ShapeRectangle();
            ShapeRectangle shapeRectangle9 = new ShapeRectangle();
            ShapeRectangle shapeRectangle10 = new ShapeRectangle();
            ShapeRectangle shapeRectangle11 = new ShapeRectangle();
            ShapeRectangle shapeRectangle12 = new ShapeRectangle();
            ShapeRectangle shapeRectangle13 = new ShapeRectangle();
            ShapeRectangle shapeRectangle14 = new ShapeRectangle();
            ShapeRectangle shapeRectangle15 = new ShapeRectangle();
            ShapeRectangle shapeRectangle16 = new ShapeRectangle();
            ShapeRectangle shapeRectangle17 = new ShapeRectangle();
            ShapeRectangle shapeRectangle18 = new ShapeRectangle();
            ShapeRectangle shapeRectangle19 = new ShapeRectangle();
            ShapeRectangle shapeRectangle20 = new ShapeRectangle();
            ShapeRectangle shapeRectangle21 = new ShapeRectangle();
            ShapeRectangle shapeRectangle22 = new ShapeRectangle();
            ShapeRectangle shapeRectangle23 = new ShapeRectangle();
            DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo objectConstructorInfo1 = new DevExpress.DataAccess.ObjectBinding.ObjectConstructorInfo();
            DevExpress.DataAccess.ObjectBinding.Parameter parameter13 = new DevExpress.DataAccess.ObjectBinding.Parameter();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.pictureBox20 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox19 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox18 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox17 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox16 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox15 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox14 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox13 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label18 = new DevExpress.XtraReports.UI.XRLabel();
            this.label17 = new DevExpress.XtraReports.UI.XRLabel();
            this.label16 = new DevExpress.XtraReports.UI.XRLabel();
            this.label15 = new DevExpress.XtraReports.UI.XRLabel();
            this.label14 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox12 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label13 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox11 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox10 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox9 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox8 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox7 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label12 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox6 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox5 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label11 = new DevExpress.XtraReports.UI.XRLabel();
            this.label10 = new DevExpress.XtraReports.UI.XRLabel();
            this.label9 = new DevExpress.XtraReports.UI.XRLabel();
            this.label8 = new DevExpress.XtraReports.UI.XRLabel();
            this.label7 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox4 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox2 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label5 = new DevExpress.XtraReports.UI.XRLabel();
            this.pictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.pictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.label4 = new DevExpress.XtraReports.UI.XRLabel();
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
            this.shape2 = new DevExpress.XtraReports.UI.XRShape();
            this.label3 = new DevExpress.XtraReports.UI.XRLabel();
            this.label2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label1 = new DevExpress.XtraReports.UI.XRLabel();
            this.shape1 = new DevExpress.XtraReports.UI.XRShape();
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
            this.TopMargin.HeightF = 65.444F;
            this.TopMargin.Name = "TopMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pictureBox20,
            this.pictureBox19,
            this.pictureBox18,
            this.pictureBox17,
            this.pictureBox16,
            this.pictureBox15,
            this.pictureBox14,
            this.pictureBox13,
            this.label18,
            this.label17,
            this.label16,
            this.label15,
            this.label14,
            this.pictureBox12,
            this.label13,
            this.pictureBox11,
            this.pictureBox10,
            this.pictureBox9,
            this.pictureBox8,
            this.pictureBox7,
            this.label12,
            this.pictureBox6,
            this.pictureBox5,
            this.label11,
            this.label10,
            this.label9,
            this.label8,
            this.label7,
            this.pictureBox4,
            this.pictureBox2,
            this.label6,
            this.label5,
            this.pictureBox3,
            this.pictureBox1,
            this.label4,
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
            this.shape2,
            this.label3,
            this.label2,
            this.label1,
            this.shape1});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 1790.96F;
            this.Detail.HierarchyPrintOptions.Indent = 50.8F;
            this.Detail.Name = "Detail";
            // 
            // pictureBox20
            // 
            this.pictureBox20.Dpi = 254F;
            this.pictureBox20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 3 And [Direction] = 1, True, False)")});
            this.pictureBox20.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox20.ImageSource"));
            this.pictureBox20.LocationFloat = new DevExpress.Utils.PointFloat(1144.995F, 49.54201F);
            this.pictureBox20.Name = "pictureBox20";
            this.pictureBox20.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox20.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox19
            // 
            this.pictureBox19.Dpi = 254F;
            this.pictureBox19.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(([TransportWay] = 5 Or [TransportWay] = 6 Or [TransportWay] = 7 Or [Trans" +
                    "portWay] = 8) And [Direction] = 1, True, False)")});
            this.pictureBox19.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox19.ImageSource"));
            this.pictureBox19.LocationFloat = new DevExpress.Utils.PointFloat(1092.495F, 49.54201F);
            this.pictureBox19.Name = "pictureBox19";
            this.pictureBox19.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox19.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox18
            // 
            this.pictureBox18.Dpi = 254F;
            this.pictureBox18.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 1 And [Direction] = 1, True, False)")});
            this.pictureBox18.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox18.ImageSource"));
            this.pictureBox18.LocationFloat = new DevExpress.Utils.PointFloat(1046.987F, 49.54201F);
            this.pictureBox18.Name = "pictureBox18";
            this.pictureBox18.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox18.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox17
            // 
            this.pictureBox17.Dpi = 254F;
            this.pictureBox17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 2 And [Direction] = 1, True, False)")});
            this.pictureBox17.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox17.ImageSource"));
            this.pictureBox17.LocationFloat = new DevExpress.Utils.PointFloat(994.987F, 49.54201F);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox17.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox16
            // 
            this.pictureBox16.Dpi = 254F;
            this.pictureBox16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 3 And [Direction] = 2, True, False)")});
            this.pictureBox16.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox16.ImageSource"));
            this.pictureBox16.LocationFloat = new DevExpress.Utils.PointFloat(568.2091F, 52F);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox16.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox15
            // 
            this.pictureBox15.Dpi = 254F;
            this.pictureBox15.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(([TransportWay] = 5 Or [TransportWay] = 6 Or [TransportWay] = 7 Or [Trans" +
                    "portWay] = 8) And [Direction] = 2, True, False)")});
            this.pictureBox15.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox15.ImageSource"));
            this.pictureBox15.LocationFloat = new DevExpress.Utils.PointFloat(531.2091F, 52F);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox15.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox14
            // 
            this.pictureBox14.Dpi = 254F;
            this.pictureBox14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 1 And [Direction] = 2, True, False)")});
            this.pictureBox14.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox14.ImageSource"));
            this.pictureBox14.LocationFloat = new DevExpress.Utils.PointFloat(468.146F, 52F);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox14.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox13
            // 
            this.pictureBox13.Dpi = 254F;
            this.pictureBox13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 2 And [Direction] = 2, True, False)")});
            this.pictureBox13.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox13.ImageSource"));
            this.pictureBox13.LocationFloat = new DevExpress.Utils.PointFloat(415.3603F, 55F);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox13.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label18
            // 
            this.label18.Dpi = 254F;
            this.label18.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[From]")});
            this.label18.LocationFloat = new DevExpress.Utils.PointFloat(439.3604F, 1429.997F);
            this.label18.Multiline = true;
            this.label18.Name = "label18";
            this.label18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label18.SizeF = new System.Drawing.SizeF(370.3435F, 75F);
            this.label18.Text = "label18";
            // 
            // label17
            // 
            this.label17.Dpi = 254F;
            this.label17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Text]")});
            this.label17.LocationFloat = new DevExpress.Utils.PointFloat(337.6321F, 551.7459F);
            this.label17.Multiline = true;
            this.label17.Name = "label17";
            this.label17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label17.SizeF = new System.Drawing.SizeF(1055.473F, 48.80371F);
            this.label17.Text = "label17";
            // 
            // label16
            // 
            this.label16.Dpi = 254F;
            this.label16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TimeAsString]")});
            this.label16.LocationFloat = new DevExpress.Utils.PointFloat(488.146F, 481.002F);
            this.label16.Multiline = true;
            this.label16.Name = "label16";
            this.label16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label16.SizeF = new System.Drawing.SizeF(378.2517F, 50F);
            this.label16.Text = "label16";
            // 
            // label15
            // 
            this.label15.Dpi = 254F;
            this.label15.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ReceiversString]")});
            this.label15.LocationFloat = new DevExpress.Utils.PointFloat(824.9841F, 427.002F);
            this.label15.Multiline = true;
            this.label15.Name = "label15";
            this.label15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label15.SizeF = new System.Drawing.SizeF(343.53F, 55F);
            this.label15.Text = "label15";
            // 
            // label14
            // 
            this.label14.Dpi = 254F;
            this.label14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PriorityString]")});
            this.label14.LocationFloat = new DevExpress.Utils.PointFloat(458.1461F, 429.002F);
            this.label14.Multiline = true;
            this.label14.Name = "label14";
            this.label14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label14.SizeF = new System.Drawing.SizeF(246.8309F, 55F);
            this.label14.Text = "label14";
            // 
            // pictureBox12
            // 
            this.pictureBox12.Dpi = 254F;
            this.pictureBox12.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "IsNullOrEmpty([Direction]) ")});
            this.pictureBox12.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox12.ImageSource"));
            this.pictureBox12.LocationFloat = new DevExpress.Utils.PointFloat(1248F, 332F);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox12.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label13
            // 
            this.label13.Dpi = 254F;
            this.label13.LocationFloat = new DevExpress.Utils.PointFloat(1144.995F, 285F);
            this.label13.Multiline = true;
            this.label13.Name = "label13";
            this.label13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label13.SizeF = new System.Drawing.SizeF(245.5361F, 42F);
            // 
            // pictureBox11
            // 
            this.pictureBox11.Dpi = 254F;
            this.pictureBox11.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]")});
            this.pictureBox11.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox11.ImageSource"));
            this.pictureBox11.LocationFloat = new DevExpress.Utils.PointFloat(1072.995F, 329.9971F);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox11.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.pictureBox11.Visible = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.Dpi = 254F;
            this.pictureBox10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]")});
            this.pictureBox10.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox10.ImageSource"));
            this.pictureBox10.LocationFloat = new DevExpress.Utils.PointFloat(1025.995F, 329.9971F);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox10.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.pictureBox10.Visible = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.Dpi = 254F;
            this.pictureBox9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]")});
            this.pictureBox9.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox9.ImageSource"));
            this.pictureBox9.LocationFloat = new DevExpress.Utils.PointFloat(976.995F, 329.9971F);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox9.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.pictureBox9.Visible = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Dpi = 254F;
            this.pictureBox8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]")});
            this.pictureBox8.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox8.ImageSource"));
            this.pictureBox8.LocationFloat = new DevExpress.Utils.PointFloat(930.995F, 329.9971F);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox8.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.pictureBox8.Visible = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Dpi = 254F;
            this.pictureBox7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]")});
            this.pictureBox7.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox7.ImageSource"));
            this.pictureBox7.LocationFloat = new DevExpress.Utils.PointFloat(864.9971F, 329.9971F);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox7.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.pictureBox7.Visible = false;
            // 
            // label12
            // 
            this.label12.Dpi = 254F;
            this.label12.LocationFloat = new DevExpress.Utils.PointFloat(824.9971F, 285F);
            this.label12.Multiline = true;
            this.label12.Name = "label12";
            this.label12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label12.SizeF = new System.Drawing.SizeF(319.9964F, 45F);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Dpi = 254F;
            this.pictureBox6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Accuracy] <> 2")});
            this.pictureBox6.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox6.ImageSource"));
            this.pictureBox6.LocationFloat = new DevExpress.Utils.PointFloat(605.987F, 324F);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox6.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Dpi = 254F;
            this.pictureBox5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Accuracy] <> 1")});
            this.pictureBox5.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox5.ImageSource"));
            this.pictureBox5.LocationFloat = new DevExpress.Utils.PointFloat(398.146F, 326F);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox5.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label11
            // 
            this.label11.Dpi = 254F;
            this.label11.LocationFloat = new DevExpress.Utils.PointFloat(338.1461F, 285F);
            this.label11.Multiline = true;
            this.label11.Name = "label11";
            this.label11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label11.SizeF = new System.Drawing.SizeF(467.179F, 32.00003F);
            // 
            // label10
            // 
            this.label10.Dpi = 254F;
            this.label10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CompleteStatusWithInitials]")});
            this.label10.LocationFloat = new DevExpress.Utils.PointFloat(919.4952F, 116.579F);
            this.label10.Multiline = true;
            this.label10.Name = "label10";
            this.label10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label10.SizeF = new System.Drawing.SizeF(285.466F, 58.41803F);
            this.label10.Text = "label10";
            // 
            // label9
            // 
            this.label9.Dpi = 254F;
            this.label9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[QualityManagerDateWithInitials]")});
            this.label9.LocationFloat = new DevExpress.Utils.PointFloat(624.9871F, 116.579F);
            this.label9.Multiline = true;
            this.label9.Name = "label9";
            this.label9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label9.SizeF = new System.Drawing.SizeF(290.013F, 58.41803F);
            this.label9.Text = "label9";
            // 
            // label8
            // 
            this.label8.Dpi = 254F;
            this.label8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[IncomingDateWithInitials]")});
            this.label8.LocationFloat = new DevExpress.Utils.PointFloat(334.9871F, 116.582F);
            this.label8.Multiline = true;
            this.label8.Name = "label8";
            this.label8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label8.SizeF = new System.Drawing.SizeF(289.986F, 58.41803F);
            this.label8.Text = "label8";
            // 
            // label7
            // 
            this.label7.Dpi = 254F;
            this.label7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[MsgNumber]")});
            this.label7.LocationFloat = new DevExpress.Utils.PointFloat(1290.517F, 124.9971F);
            this.label7.Multiline = true;
            this.label7.Name = "label7";
            this.label7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label7.SizeF = new System.Drawing.SizeF(96.99072F, 50F);
            this.label7.Text = "label7";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dpi = 254F;
            this.pictureBox4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Direction] <> 1")});
            this.pictureBox4.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox4.ImageSource"));
            this.pictureBox4.LocationFloat = new DevExpress.Utils.PointFloat(1351.836F, 93.228F);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox4.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dpi = 254F;
            this.pictureBox2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Not [Direction] <> 2")});
            this.pictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox2.ImageSource"));
            this.pictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(1351.836F, 56.00003F);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.SizeF = new System.Drawing.SizeF(24F, 21.03223F);
            this.pictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label6
            // 
            this.label6.Dpi = 254F;
            this.label6.LocationFloat = new DevExpress.Utils.PointFloat(1204.987F, 0F);
            this.label6.Multiline = true;
            this.label6.Name = "label6";
            this.label6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label6.SizeF = new System.Drawing.SizeF(183.6143F, 50.00001F);
            // 
            // label5
            // 
            this.label5.Dpi = 254F;
            this.label5.LocationFloat = new DevExpress.Utils.PointFloat(914.9871F, 0F);
            this.label5.Multiline = true;
            this.label5.Name = "label5";
            this.label5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label5.SizeF = new System.Drawing.SizeF(289.9799F, 50.00002F);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dpi = 254F;
            this.pictureBox3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 4 And [Direction] = 1, True, False)")});
            this.pictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox3.ImageSource"));
            this.pictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(942.987F, 49.54201F);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dpi = 254F;
            this.pictureBox1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ImageSource", "[Images.clear]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([TransportWay] = 4 And [Direction] = 2, True, False)")});
            this.pictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("pictureBox1.ImageSource"));
            this.pictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(374.146F, 52F);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeF = new System.Drawing.SizeF(24F, 24F);
            this.pictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // label4
            // 
            this.label4.Dpi = 254F;
            this.label4.LocationFloat = new DevExpress.Utils.PointFloat(335F, 0F);
            this.label4.Multiline = true;
            this.label4.Name = "label4";
            this.label4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label4.SizeF = new System.Drawing.SizeF(289.98F, 50.00001F);
            // 
            // shape23
            // 
            this.shape23.Dpi = 254F;
            this.shape23.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1734.349F);
            this.shape23.Name = "shape23";
            this.shape23.Shape = shapeRectangle1;
            this.shape23.SizeF = new System.Drawing.SizeF(472.057F, 52F);
            this.shape23.Visible = false;
            // 
            // shape22
            // 
            this.shape22.Dpi = 254F;
            this.shape22.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1679.058F);
            this.shape22.Name = "shape22";
            this.shape22.Shape = shapeRectangle2;
            this.shape22.SizeF = new System.Drawing.SizeF(472.057F, 52F);
            this.shape22.Visible = false;
            // 
            // shape21
            // 
            this.shape21.Dpi = 254F;
            this.shape21.LocationFloat = new DevExpress.Utils.PointFloat(334.987F, 1623.767F);
            this.shape21.Name = "shape21";
            this.shape21.Shape = shapeRectangle3;
            this.shape21.SizeF = new System.Drawing.SizeF(472.057F, 52F);
            this.shape21.Visible = false;
            // 
            // shape20
            // 
            this.shape20.Dpi = 254F;
            this.shape20.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1573.767F);
            this.shape20.Name = "shape20";
            this.shape20.Shape = shapeRectangle4;
            this.shape20.SizeF = new System.Drawing.SizeF(472.057F, 52F);
            this.shape20.Visible = false;
            // 
            // shape19
            // 
            this.shape19.Dpi = 254F;
            this.shape19.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1523.767F);
            this.shape19.Name = "shape19";
            this.shape19.Shape = shapeRectangle5;
            this.shape19.SizeF = new System.Drawing.SizeF(472.057F, 52F);
            this.shape19.Visible = false;
            // 
            // shape18
            // 
            this.shape18.Dpi = 254F;
            this.shape18.LocationFloat = new DevExpress.Utils.PointFloat(805.317F, 1523.81F);
            this.shape18.Name = "shape18";
            this.shape18.Shape = shapeRectangle6;
            this.shape18.SizeF = new System.Drawing.SizeF(583.278F, 263.865F);
            this.shape18.Visible = false;
            // 
            // shape17
            // 
            this.shape17.Dpi = 254F;
            this.shape17.LocationFloat = new DevExpress.Utils.PointFloat(806.878F, 1481.481F);
            this.shape17.Name = "shape17";
            this.shape17.Shape = shapeRectangle7;
            this.shape17.SizeF = new System.Drawing.SizeF(580.633F, 40.5F);
            this.shape17.Visible = false;
            // 
            // shape16
            // 
            this.shape16.Dpi = 254F;
            this.shape16.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1481.481F);
            this.shape16.Name = "shape16";
            this.shape16.Shape = shapeRectangle8;
            this.shape16.SizeF = new System.Drawing.SizeF(474.702F, 40.5F);
            this.shape16.Visible = false;
            // 
            // shape15
            // 
            this.shape15.Dpi = 254F;
            this.shape15.LocationFloat = new DevExpress.Utils.PointFloat(806.878F, 1407.407F);
            this.shape15.Name = "shape15";
            this.shape15.Shape = shapeRectangle9;
            this.shape15.SizeF = new System.Drawing.SizeF(580.633F, 75F);
            this.shape15.Visible = false;
            // 
            // shape14
            // 
            this.shape14.Dpi = 254F;
            this.shape14.LocationFloat = new DevExpress.Utils.PointFloat(335F, 1407.407F);
            this.shape14.Name = "shape14";
            this.shape14.Shape = shapeRectangle10;
            this.shape14.SizeF = new System.Drawing.SizeF(474.702F, 75F);
            this.shape14.Visible = false;
            // 
            // shape13
            // 
            this.shape13.BorderWidth = 0F;
            this.shape13.Dpi = 254F;
            this.shape13.LocationFloat = new DevExpress.Utils.PointFloat(335F, 520.0022F);
            this.shape13.Name = "shape13";
            this.shape13.Shape = shapeRectangle11;
            this.shape13.SizeF = new System.Drawing.SizeF(1055.473F, 890F);
            this.shape13.StylePriority.UseBorderWidth = false;
            this.shape13.Visible = false;
            // 
            // shape12
            // 
            this.shape12.Dpi = 254F;
            this.shape12.LocationFloat = new DevExpress.Utils.PointFloat(335F, 470.0019F);
            this.shape12.Name = "shape12";
            this.shape12.Shape = shapeRectangle12;
            this.shape12.SizeF = new System.Drawing.SizeF(1055.5F, 50F);
            this.shape12.Visible = false;
            // 
            // shape11
            // 
            this.shape11.Dpi = 254F;
            this.shape11.LocationFloat = new DevExpress.Utils.PointFloat(704.984F, 415.002F);
            this.shape11.Name = "shape11";
            this.shape11.Shape = shapeRectangle13;
            this.shape11.SizeF = new System.Drawing.SizeF(685.543F, 54.99997F);
            this.shape11.Visible = false;
            // 
            // shape10
            // 
            this.shape10.Dpi = 254F;
            this.shape10.LocationFloat = new DevExpress.Utils.PointFloat(334.987F, 415.002F);
            this.shape10.Name = "shape10";
            this.shape10.Shape = shapeRectangle14;
            this.shape10.SizeF = new System.Drawing.SizeF(370F, 55F);
            this.shape10.Visible = false;
            // 
            // shape9
            // 
            this.shape9.Dpi = 254F;
            this.shape9.LocationFloat = new DevExpress.Utils.PointFloat(1144.997F, 285F);
            this.shape9.Name = "shape9";
            this.shape9.Shape = shapeRectangle15;
            this.shape9.SizeF = new System.Drawing.SizeF(245.536F, 130.0021F);
            this.shape9.Visible = false;
            // 
            // shape8
            // 
            this.shape8.Dpi = 254F;
            this.shape8.LocationFloat = new DevExpress.Utils.PointFloat(824.997F, 285F);
            this.shape8.Name = "shape8";
            this.shape8.Shape = shapeRectangle16;
            this.shape8.SizeF = new System.Drawing.SizeF(320F, 130.0021F);
            this.shape8.Visible = false;
            // 
            // shape7
            // 
            this.shape7.Dpi = 254F;
            this.shape7.LocationFloat = new DevExpress.Utils.PointFloat(335F, 285F);
            this.shape7.Name = "shape7";
            this.shape7.Shape = shapeRectangle17;
            this.shape7.SizeF = new System.Drawing.SizeF(490F, 130F);
            this.shape7.Visible = false;
            // 
            // shape6
            // 
            this.shape6.Dpi = 254F;
            this.shape6.LocationFloat = new DevExpress.Utils.PointFloat(335F, 225F);
            this.shape6.Name = "shape6";
            this.shape6.Shape = shapeRectangle18;
            this.shape6.SizeF = new System.Drawing.SizeF(1055.5F, 60F);
            this.shape6.Visible = false;
            // 
            // shape5
            // 
            this.shape5.Dpi = 254F;
            this.shape5.LocationFloat = new DevExpress.Utils.PointFloat(1204.987F, 0F);
            this.shape5.Name = "shape5";
            this.shape5.Shape = shapeRectangle19;
            this.shape5.SizeF = new System.Drawing.SizeF(185.516F, 225F);
            this.shape5.Visible = false;
            // 
            // shape4
            // 
            this.shape4.Dpi = 254F;
            this.shape4.LocationFloat = new DevExpress.Utils.PointFloat(624.987F, 0F);
            this.shape4.Name = "shape4";
            this.shape4.Shape = shapeRectangle20;
            this.shape4.SizeF = new System.Drawing.SizeF(290F, 225F);
            this.shape4.Visible = false;
            // 
            // shape3
            // 
            this.shape3.Dpi = 254F;
            this.shape3.LocationFloat = new DevExpress.Utils.PointFloat(334.987F, 0F);
            this.shape3.Name = "shape3";
            this.shape3.Shape = shapeRectangle21;
            this.shape3.SizeF = new System.Drawing.SizeF(290F, 225F);
            this.shape3.Visible = false;
            // 
            // shape2
            // 
            this.shape2.Dpi = 254F;
            this.shape2.LocationFloat = new DevExpress.Utils.PointFloat(914.987F, 0F);
            this.shape2.Name = "shape2";
            this.shape2.Shape = shapeRectangle22;
            this.shape2.SizeF = new System.Drawing.SizeF(290F, 225F);
            this.shape2.Visible = false;
            // 
            // label3
            // 
            this.label3.Angle = 90F;
            this.label3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label3.BorderWidth = 0F;
            this.label3.Dpi = 254F;
            this.label3.LocationFloat = new DevExpress.Utils.PointFloat(250F, 1523.81F);
            this.label3.Multiline = true;
            this.label3.Name = "label3";
            this.label3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label3.SizeF = new System.Drawing.SizeF(84.987F, 266.8241F);
            this.label3.StylePriority.UseBorders = false;
            this.label3.StylePriority.UseBorderWidth = false;
            this.label3.StylePriority.UseTextAlignment = false;
            this.label3.Text = "label3";
            this.label3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.Angle = 90F;
            this.label2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label2.BorderWidth = 0F;
            this.label2.Dpi = 254F;
            this.label2.LocationFloat = new DevExpress.Utils.PointFloat(250F, 284.997F);
            this.label2.Multiline = true;
            this.label2.Name = "label2";
            this.label2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label2.SizeF = new System.Drawing.SizeF(84.987F, 1240F);
            this.label2.StylePriority.UseBorders = false;
            this.label2.StylePriority.UseBorderWidth = false;
            this.label2.StylePriority.UseTextAlignment = false;
            this.label2.Text = "label2";
            this.label2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.Angle = 90F;
            this.label1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.label1.Dpi = 254F;
            this.label1.Font = new DevExpress.Drawing.DXFont("Arial", 8.75F);
            this.label1.LocationFloat = new DevExpress.Utils.PointFloat(250F, 0F);
            this.label1.Multiline = true;
            this.label1.Name = "label1";
            this.label1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5F, 5F, 0F, 0F, 254F);
            this.label1.SizeF = new System.Drawing.SizeF(85F, 285F);
            this.label1.StylePriority.UseBorders = false;
            this.label1.StylePriority.UseFont = false;
            this.label1.StylePriority.UseTextAlignment = false;
            this.label1.Text = "s";
            this.label1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // shape1
            // 
            this.shape1.Dpi = 254F;
            this.shape1.LocationFloat = new DevExpress.Utils.PointFloat(250F, 0F);
            this.shape1.Name = "shape1";
            this.shape1.Shape = shapeRectangle23;
            this.shape1.SizeF = new System.Drawing.SizeF(1140.529F, 1790.642F);
            this.shape1.Visible = false;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 79.134F;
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
            this.Title.Padding = new DevExpress.XtraPrinting.PaddingInfo(15F, 15F, 0F, 0F, 254F);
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
            this.DetailCaption1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15F, 15F, 0F, 0F, 254F);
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
            this.DetailData1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15F, 15F, 0F, 0F, 254F);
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
            this.DetailData3_Odd.Padding = new DevExpress.XtraPrinting.PaddingInfo(15F, 15F, 0F, 0F, 254F);
            this.DetailData3_Odd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageInfo
            // 
            this.PageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.PageInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.PageInfo.Name = "PageInfo";
            this.PageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15F, 15F, 0F, 0F, 254F);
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
            parameter13.Name = "serviceProvider";
            parameter13.Type = typeof(System.IServiceProvider);
            objectConstructorInfo1.Parameters.AddRange(new DevExpress.DataAccess.ObjectBinding.Parameter[] {
            parameter13});
            this.objectDataSource1.Constructor = objectConstructorInfo1;
            this.objectDataSource1.DataMember = "Value";
            this.objectDataSource1.DataSource = typeof(global::Services.Reports.Internal.Subservices.MessageReportDataSourceSubservice);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // Message_4Fach_Vordruck_A5
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.Detail,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataMember = "Message";
            this.DataSource = this.objectDataSource1;
            this.DisplayName = "Test blank";
            this.Dpi = 254F;
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(3.011F, 0F, 65.444F, 79.134F);
            this.PageHeight = 2100;
            this.PageWidth = 1480;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A5;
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

#endregion

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        /// <summary>
        /// Page is 1480 × 2100 (148 × 210 mm); Detail height 1790.96 plus margins 65.444 and 79.134
        /// gives 1935.538, so one record fits on one page.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// pictureBox13–20 together with pictureBox1 and pictureBox3 form two rows of transport
        /// icons, one row for Direction 1 on the right and one for Direction 2 on the left. For
        /// example, TransportWay 6 with Direction 2 shows only pictureBox15. pictureBox19 checks
        /// the same TransportWay values 5–8 but needs Direction 1, so it stays hidden.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox20;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox19;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox18;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox17;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox16;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox15;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox14;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox13;
        private DevExpress.XtraReports.UI.XRLabel label18;
        private DevExpress.XtraReports.UI.XRLabel label17;
        private DevExpress.XtraReports.UI.XRLabel label16;
        private DevExpress.XtraReports.UI.XRLabel label15;
        private DevExpress.XtraReports.UI.XRLabel label14;
        /// <summary>
        /// Shown only when Direction is null or empty, which is the case where neither direction
        /// icon, pictureBox4 or pictureBox2, applies.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox12;
        private DevExpress.XtraReports.UI.XRLabel label13;
        /// <summary>
        /// pictureBox7 through pictureBox11 are set invisible and have only an ImageSource binding,
        /// no Visible binding.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox11;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox10;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox9;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox8;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox7;
        private DevExpress.XtraReports.UI.XRLabel label12;
        /// <summary>
        /// The expression "Not [Accuracy] &lt;&gt; 2" selects this icon for Accuracy 2. pictureBox5
        /// uses the same form with 1.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox6;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox5;
        private DevExpress.XtraReports.UI.XRLabel label11;
        private DevExpress.XtraReports.UI.XRLabel label10;
        private DevExpress.XtraReports.UI.XRLabel label9;
        private DevExpress.XtraReports.UI.XRLabel label8;
        /// <summary>
        /// label7 prints MsgNumber. label8–10 print the dated-with-initials fields, and label14–18
        /// print priority, receivers, time, text and sender. Their design-time Text values are
        /// replaced by these bindings before printing.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel label7;
        /// <summary>
        /// Shown for Direction 1, while pictureBox2 just above it is shown for Direction 2.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox4;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox2;
        private DevExpress.XtraReports.UI.XRLabel label6;
        private DevExpress.XtraReports.UI.XRLabel label5;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox3;
        private DevExpress.XtraReports.UI.XRPictureBox pictureBox1;
        private DevExpress.XtraReports.UI.XRLabel label4;
        /// <summary>
        /// Every shape, and label1–3, is hidden, so the drawn frame is not part of the output.
        /// </summary>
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
        private DevExpress.XtraReports.UI.XRShape shape2;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.XtraReports.UI.XRShape shape1;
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
        /// <summary>
        /// Bracketed names in the expression bindings resolve against the report's DataMember
        /// "Message" of this source, which is created through its serviceProvider constructor
        /// parameter.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
    }
}
