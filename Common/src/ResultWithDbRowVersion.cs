/*
 * Pairs a result value with the database row version it came with. The version is private and read
 * only through GetDbRowVersion, and the one-argument constructor leaves Data at its default.
 */
using Common.Interfaces;

namespace Common
{
    public class ResultWithDbRowVersion<T> : IResultWithDbRowVersion
    {
        private byte[] DbRowVersion { get; set; }

        public T Data { get; private set; }

        public ResultWithDbRowVersion(byte[] dbRowVersion, T data)
        {
            this.Data = data;
            this.DbRowVersion = dbRowVersion;
        }

        public ResultWithDbRowVersion(byte[] dbRowVersion)
        {
            this.DbRowVersion = dbRowVersion;
        }

        public byte[] GetDbRowVersion()
        {
            return DbRowVersion;
        }
    }

}
