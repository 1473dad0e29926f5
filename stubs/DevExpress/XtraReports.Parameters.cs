// Stand-in for DevExpress reporting (not served by NuGet here): report parameters and their panel layout.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.XtraReports.Parameters
{
    public enum Orientation { Horizontal, Vertical }

    public class Parameter : Component
    {
        private object value;

        public string Name { get; set; }
        public string Description { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool AllowNull { get; set; }
        public bool MultiValue { get; set; }
        public Type Type { get; set; } = typeof(string);

        /// <summary>The value, as text in the invariant culture; setting it sets <see cref="Value"/> converted to <see cref="Type"/>.</summary>
        public string ValueInfo
        {
            get => Convert.ToString(value, CultureInfo.InvariantCulture);
            set => this.value = ConvertValue(value);
        }

        public object Value
        {
            get => value;
            set => this.value = value;
        }

        private object ConvertValue(string text)
        {
            if (text == null || Type == null || Type == typeof(string))
            {
                return text;
            }

            if (text.Length == 0)
            {
                return Type.IsValueType ? Activator.CreateInstance(Type) : null;
            }

            if (Type == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            return System.ComponentModel.TypeDescriptor.GetConverter(Type).ConvertFromInvariantString(text);
        }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, or null.</summary>
        public Parameter this[string name] => this.FirstOrDefault(parameter => parameter.Name == name);

        public void AddRange(IEnumerable<Parameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                Add(parameter);
            }
        }
    }

    public abstract class ParameterPanelLayoutItem
    {
    }

    public class ParameterLayoutItem : ParameterPanelLayoutItem
    {
        public ParameterLayoutItem(Parameter parameter, Orientation labelOrientation)
        {
            Parameter = parameter;
            LabelOrientation = labelOrientation;
        }

        public Parameter Parameter { get; }
        public Orientation LabelOrientation { get; }
    }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    public class Parameter
    {
        public Parameter()
        {
        }

        public Parameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }

    public class ParameterList : Collection<Parameter>
    {
        public void AddRange(IEnumerable<Parameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                Add(parameter);
            }
        }
    }

    public class ObjectConstructorInfo
    {
        public ObjectConstructorInfo()
        {
        }

        public ObjectConstructorInfo(params Parameter[] parameters)
        {
            Parameters.AddRange(parameters);
        }

        public ParameterList Parameters { get; } = new();
    }

    /// <summary>
    /// A data source of the report: a type (replaced by an instance when the report is filled) and the member of it
    /// that holds the data.
    /// </summary>
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource()
        {
        }

        public ObjectDataSource(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public ObjectConstructorInfo Constructor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
