// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;
using System.Globalization;

namespace System.DirectoryServices
{
    public class PropertyValueCollection
    {
        private readonly Dictionary<string, string> attributes;
        private readonly string name;

        internal PropertyValueCollection(Dictionary<string, string> attributes, string name)
        {
            this.attributes = attributes;
            this.name = name;
        }

        /// <summary>
        /// Null when the attribute is not set; setting null clears it. Values are kept as text.
        /// </summary>
        public object Value
        {
            get { return attributes.GetValueOrDefault(name); }
            set
            {
                if (value == null)
                {
                    attributes.Remove(name);
                }
                else
                {
                    attributes[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
