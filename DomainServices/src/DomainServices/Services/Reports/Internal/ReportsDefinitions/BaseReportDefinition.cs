/*
 * Base for report definitions that holds the report's input object and a mutable set of named
 * string parameters. Callers add and remove parameters before the definition is rendered.
 */
using System.Collections.Generic;
using DomainServices.Interfaces.Reports.Internal;

namespace DomainServices.Services.Reports.Internal.ReportsDefinitions
{
    public abstract class BaseReportDefinition<TReportInput> : IReportDefinition<TReportInput> where TReportInput : class
    {
        protected TReportInput _data;
        /// <summary>
        /// GetParameters returns this same instance, so changes made by the caller affect the
        /// definition.
        /// </summary>
        protected Dictionary<string, string> _parameters = new Dictionary<string, string>();

        public BaseReportDefinition(TReportInput data)
        {
            _data = data;
        }
        
        public TReportInput GetInputData()
            => _data;
        
        public Dictionary<string, string> GetParameters()
        {
            return _parameters;
        }

        public void AddParameter(string parameterName, string parameterValue)
        {
            // Dictionary.Add throws ArgumentException when the name is already present, so each
            // parameter can be added only once.
            _parameters.Add(parameterName, parameterValue);
        }

        public void RemoveParameter(string parameterName)
        {
            // Removing a name that is not present is a no-op that returns false.
            _parameters.Remove(parameterName);
        }
    }
}
