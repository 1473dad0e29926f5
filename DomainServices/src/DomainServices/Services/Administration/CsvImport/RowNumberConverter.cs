using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

namespace DomainServices.Services.Administration.CsvImport
{
    public class RowNumberConverter : DefaultTypeConverter
    {
        private bool csvHasHeaderRecord;

        public RowNumberConverter(bool csvHasHeaderRecord)
        {
            this.csvHasHeaderRecord = csvHasHeaderRecord;
        }

        /// <summary>
        /// The cell text is ignored. The value comes from the reader's current physical row.
        /// </summary>
        public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            // if csv has header record, then change rowNumber to index starting at 1 instead of 2
            return csvHasHeaderRecord ? row.Context.Row - 1 : row.Context.Row;
        }
    }
}
