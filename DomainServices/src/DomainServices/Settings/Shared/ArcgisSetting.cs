/*
 * Extends the ArcGIS account with map options: licence, zoom limits, locator and geometry-service
 * choices, layers, portal and authentication details. One constructor copies every field from an
 * ArcgisInputContract. The parameterless one leaves the initializer defaults in place.
 */
using System;
using Common.Enums;
using DomainServices.Contracts.Administration.ArcGis;


namespace DomainServices.Settings.Shared
{
    public class ArcgisSetting : ArcgisAccountSetting
    {
        public Boolean IsArcgisLicense
        {
            get;
            set;
        }

        public Boolean IsStatus
        {
            get;
            set;
        }

        public String ArcgisLicense
        {
            get;
            set;
        }

        public ZoomLevelsEnum ZoomLevelUp
        {
            get;
            set;
        }

        public ZoomLevelsEnum ZoomLevelDown
        {
            get;
            set;
        }

        public String AppIdValue
        {
            get;
            set;
        }

        public String AppIdSalt
        {
            get;
            set;
        }

        public String Demographics
        {
            get;
            set;
        }

        public Boolean IsMinimap
        {
            get;
            set;
        }

        public Boolean IsLocatorDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable here, but the contract constructor never leaves it null.
        /// </summary>
        public Boolean? IsGeometryServiceDefault
        {
            get;
            set;
        }

        public Boolean IsLocatorOnLine
        {
            get;
            set;
        }

        public Boolean IsLocatorFromFile
        {
            get;
            set;
        }

        public String LocatorFromFilePath
        {
            get;
            set;
        }

        public String LocatorDefaultCity
        {
            get;
            set;
        }

        /// <summary>
        /// Stays DefaultGeolocatorUrl only with the parameterless constructor; the contract
        /// constructor overwrites it, null included.
        /// </summary>
        public String Geo
        {
            get;
            set;
        } = DefaultGeolocatorUrl;

        /// <summary>
        /// Same as Geo: only the parameterless constructor keeps DefaultGeometryServiceURL.
        /// </summary>
        public String GeometryService
        {
            get;
            set;
        } = DefaultGeometryServiceURL;

        public String SelectedLayers
        {
            get;
            set;
        }

        public String SelectedLayouts
        {
            get;
            set;
        }

        public String PortalPath
        {
            get;
            set;
        }

        /// <summary>
        /// NotSelected until set or copied from a contract.
        /// </summary>
        public ArcGISAuthenticationTypeEnum ArcGISAuthenticationType { get; set; } = ArcGISAuthenticationTypeEnum.NotSelected;

        public String TokenServicePath
        {
            get;
            set;
        }

        /// <summary>
        /// None until set or copied from a contract.
        /// </summary>
        public ArcGISConnectionTargetEnum AuthenticationTarget { get; set; } = ArcGISConnectionTargetEnum.None; 

        public String StatusUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null unless given; no default timeout is filled in here.
        /// </summary>
        public Int32? RequestTimeoutInSeconds
        {
            get;
            set;
        }

        /// <summary>
        /// Static, so every instance shares it; it is the initializer for Geo.
        /// </summary>
        public static String DefaultGeolocatorUrl { get; } = "https://geocode.arcgis.com/arcgis/rest/services/World/GeocodeServer";

        /// <summary>
        /// Static initializer source for GeometryService.
        /// </summary>
        public static String DefaultGeometryServiceURL { get; } = "https://utility.arcgisonline.com/arcgis/rest/services/Geometry/GeometryServer";

        #region constructor

        /// <summary>
        /// Property initializers run before this body, so each copied value replaces its default.
        /// </summary>
        public ArcgisSetting(ArcgisInputContract arcGisInputContract)
        {
            IsArcgisLicense = arcGisInputContract.IsArcgisLicense;
            ArcgisLicense = arcGisInputContract.ArcgisLicense;

            IsStatus = arcGisInputContract.IsStatus;
            ZoomLevelUp = arcGisInputContract.ZoomLevelUp;
            ZoomLevelDown = arcGisInputContract.ZoomLevelDown;
            Demographics = arcGisInputContract.Demographics;
            IsMinimap = arcGisInputContract.IsMinimap;
            IsLocatorDefault = arcGisInputContract.IsLocatorDefault;
            // A missing contract value becomes true: null gives true, and false stays false.
            IsGeometryServiceDefault = arcGisInputContract.IsGeometryServiceDefault.HasValue ? arcGisInputContract.IsGeometryServiceDefault.Value : true;
            IsLocatorOnLine = arcGisInputContract.IsLocatorOnLine;
            IsLocatorFromFile = arcGisInputContract.IsLocatorFromFile;
            LocatorFromFilePath = arcGisInputContract.LocatorFromFilePath;
            Geo = arcGisInputContract.Geo;
            GeometryService = arcGisInputContract.GeometryService;
            LocatorDefaultCity = arcGisInputContract.LocatorDefaultCity;

            SelectedLayers = arcGisInputContract.SelectedLayers;
            SelectedLayouts = arcGisInputContract.SelectedLayouts;
            PortalPath = arcGisInputContract.PortalPath;
            StatusUrl = arcGisInputContract.StatusUrl;
            UserName = arcGisInputContract.UserName;
            // Password and salt are copied as given, without the encryption Fill performs.
            Password = arcGisInputContract.Password;
            PasswordSalt = arcGisInputContract.PasswordSalt;
            ArcGISAuthenticationType = arcGisInputContract.ArcGISAuthenticationType;
            TokenServicePath = arcGisInputContract.TokenServicePath;
            AuthenticationTarget = arcGisInputContract.AuthenticationTarget;
            RequestTimeoutInSeconds = arcGisInputContract.RequestTimeoutInSeconds;
        }

        /// <summary>
        /// Keeps the Geo and GeometryService URLs, the two enum defaults, and type defaults for the
        /// rest.
        /// </summary>
        public ArcgisSetting()
        {
        }

        #endregion
    }
}
