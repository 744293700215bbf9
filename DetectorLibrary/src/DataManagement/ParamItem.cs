namespace Detector.DataManagement
{
    /// <summary>
    /// One detected parameter: its section, its name and its value.
    /// </summary>
    public class ParamItem
    {
        /// <summary>An empty parameter, filled in through its properties.</summary>
        public ParamItem()
        {
        }

        /// <summary>A parameter with its section, name and value.</summary>
        public ParamItem(string section, string parameter, string value)
        {
            Section = section;
            Parameter = parameter;
            Value = value;
        }

        /// <summary>The section the parameter belongs to, e.g. "Network".</summary>
        public string Section { get; set; }

        /// <summary>The parameter's name within its section.</summary>
        public string Parameter { get; set; }

        /// <summary>The detected value.</summary>
        public string Value { get; set; }
    }
}
