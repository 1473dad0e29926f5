/*
 * Describes track points to the data lake as a dataset under one fixed name, telling the base
 * class which site each record belongs to and when it was taken, both read straight from the
 * point.
 */
using DataLake.Abstractions;

namespace DomainServices.Services.Resources.ResourceTracking
{
    public sealed class ResourceTrackDataset
        : DataLake.Abstractions.Datasets.DataLakeDataset<ResourceTrackPoint>
    {
        public const string DatasetName = "resource-tracks";

        public override string Name
        {
            get { return DatasetName; }
        }

        public override Guid GetSiteId(ResourceTrackPoint record)
        {
            return record.SiteId;
        }

        public override DateTime GetTimestampUtc(ResourceTrackPoint record)
        {
            return record.TimestampUtc;
        }
    }
}
