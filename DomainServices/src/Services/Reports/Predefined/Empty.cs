/*
 * Defines a DevExpress report with empty margin and detail bands that carries eleven parameters,
 * all disabled and hidden from the parameter panel, so their values can only be set in code.
 * AddressLine2 and Organization are typed as int with a default of 0.
 */
using DevExpress.XtraReports.Parameters;

namespace Services.Reports.Predefined;

public class Empty : DevExpress.XtraReports.UI.XtraReport
{
    public Empty()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Frees the designer container only on an explicit dispose, not from a finalizer, then lets
    /// the base report release its bands and parameters.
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
    /// The BeginInit/EndInit pair defers the report's setup until every parameter, layout item and
    /// band has been added.
    /// </summary>
    private void InitializeComponent()
    {
        TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        Detail = new DevExpress.XtraReports.UI.DetailBand();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        Logo = new DevExpress.XtraReports.Parameters.Parameter();
        Country = new DevExpress.XtraReports.Parameters.Parameter();
        Street = new DevExpress.XtraReports.Parameters.Parameter();
        PostalCode = new DevExpress.XtraReports.Parameters.Parameter();
        AddressLine2 = new DevExpress.XtraReports.Parameters.Parameter();
        City = new DevExpress.XtraReports.Parameters.Parameter();
        Footer = new DevExpress.XtraReports.Parameters.Parameter();
        Header = new DevExpress.XtraReports.Parameters.Parameter();
        Organization = new DevExpress.XtraReports.Parameters.Parameter();
        State = new DevExpress.XtraReports.Parameters.Parameter();
        User = new DevExpress.XtraReports.Parameters.Parameter();
        // 
        // TopMargin
        // 
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        BottomMargin.Name = "BottomMargin";
        // 
        // Logo
        // 
        Logo.Description = "Logo";
        Logo.Enabled = false;
        Logo.Name = "Logo";
        Logo.Visible = false;
        // 
        // Country
        // 
        Country.Description = "Country";
        Country.Enabled = false;
        Country.Name = "Country";
        Country.Visible = false;
        // 
        // Street
        // 
        Street.Description = "Street";
        Street.Enabled = false;
        Street.Name = "Street";
        Street.Visible = false;
        // 
        // PostalCode
        // 
        PostalCode.Description = "PostalCode";
        PostalCode.Enabled = false;
        PostalCode.Name = "PostalCode";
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
        City.Visible = false;
        // 
        // Footer
        // 
        Footer.Description = "Footer";
        Footer.Enabled = false;
        Footer.Name = "Footer";
        Footer.Visible = false;
        // 
        // Header
        // 
        Header.Description = "Header";
        Header.Enabled = false;
        Header.Name = "Header";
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
        State.Visible = false;
        // 
        // User
        // 
        User.Description = "User";
        User.Enabled = false;
        User.Name = "User";
        User.Visible = false;
        // 
        // Detail
        // 
        Detail.Name = "Detail";
        ParameterPanelLayoutItems.AddRange(new DevExpress.XtraReports.Parameters.ParameterPanelLayoutItem[] {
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
            new ParameterLayoutItem(User, Orientation.Horizontal)});
        Parameters.AddRange(new Parameter[] { Logo, Country, Street, PostalCode, AddressLine2, City, Footer, Header, Organization, State, User
        });
        Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { TopMargin, BottomMargin, Detail });
        Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        Version = "23.1";
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }

    #endregion
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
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
    /// Nothing assigns this container, so Dispose skips it while it stays null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
}
