using Common.Attributes;

namespace BraneMex.Enums
{
	/// <summary>
	/// Enum definitions for all BraneMex Live data receiver types.
	/// </summary>
	public enum LiveAgentTypeEnum
	{
		/// <summary>
		/// Video proxy.
		/// </summary>
		VideoProxy = 0,

		/// <summary>
		/// SSR.
		/// </summary>
		SSR = 1,

		/// <summary>
		/// NETCO.
		/// </summary>
		NETCO = 2,

		/// <summary>
		/// HHLASky.
		/// </summary>
		HHLASky = 3,

		/// <summary>
		/// DjiCloud.
		/// </summary>
		DjiCloud = 4,

		/// <summary>
		/// DRZ.
		/// </summary>
		DRZ = 5,
      
        /// <summary>
        /// MACS - Mountain Alerts ASTRID Convert System.
        /// </summary>
        MACS = 6
	}
}
