/*
 * Holds connection and display options for an OGC map server: address and type, zoom limits,
 * credentials, and default workspace, basemap and gridset. One constructor copies them from a
 * GeoPortalInputContract; the other leaves them unset.
 */
using System;
using Common.Enums;
using DomainServices.Contracts.Administration.GeoPortal;

namespace DomainServices.Settings.Shared
{
    public class OGCServerSetting
    {
        public String ServerUrl
        {
            get;
            set;
        }

        public String ServerType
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

        public String UserName
        {
            get;
            set;
        }

        public String Password
        {
            get;
            set;
        }

        /// <summary>
        /// Stored beside Password; this class does no encryption or decryption itself.
        /// </summary>
        public String PasswordSalt
        {
            get;
            set;
        }

        public String DefaultWorkspace
        {
            get;
            set;
        }

        public String DefaultBasemap
        {
            get;
            set;
        }

        public String DefaultGridset
        {
            get;
            set;
        }

        #region constructor

        /// <summary>
        /// A plain field-by-field copy with no checks, so nulls in the contract pass straight
        /// through.
        /// </summary>
        public OGCServerSetting(GeoPortalInputContract geoPortalInputContract)
        {
            ServerUrl = geoPortalInputContract.ServerUrl;
            ServerType = geoPortalInputContract.ServerType;
            ZoomLevelUp = geoPortalInputContract.ZoomLevelUp;
            ZoomLevelDown = geoPortalInputContract.ZoomLevelDown;
            UserName = geoPortalInputContract.UserName;
            Password = geoPortalInputContract.Password;
            PasswordSalt = geoPortalInputContract.PasswordSalt;
            DefaultWorkspace = geoPortalInputContract.DefaultWorkspace;
            DefaultBasemap = geoPortalInputContract.DefaultBasemap;
            DefaultGridset = geoPortalInputContract.DefaultGridset;
        }

        /// <summary>
        /// Leaves the strings null and the zoom enums at their default values.
        /// </summary>
        public OGCServerSetting()
        {
        }

        #endregion
    }
}
