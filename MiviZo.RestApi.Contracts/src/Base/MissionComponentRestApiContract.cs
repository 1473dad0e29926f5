using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Base
{

    /// <summary>
    /// Both timestamps are nullable, so a component may carry neither, either or both; they are
    /// separate values and neither is derived from the other.
    /// </summary>
    public abstract class MissionComponentRestApiContract : BaseRestApiContract
    {
        /// <summary>
        /// CX store a timestamp from different platform and source this is the externaletimestamp
        /// </summary>
        public DateTime? ExternalTimestamp { get; set; }

        /// <summary>
        /// Since we got the external timestamp we need a new storage (database) time stamp to see that
        /// </summary>
        public DateTime? DateModified { get; set; }

    }

}
