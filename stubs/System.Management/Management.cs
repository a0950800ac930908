// Stand-in for WMI on machines that have none (Mono off Windows): only the members that
// Common.GetUUID calls. "select * from Win32_ComputerSystemProduct" is answered with one object
// whose "UUID" is this machine's own id, the 32 hex digits of /etc/machine-id as an upper-case UUID.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                return properties[propertyName];
            }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public List<ManagementBaseObject> Get()
        {
            List<ManagementBaseObject> result = new List<ManagementBaseObject>();
            // Other queries give an empty list here; real WMI runs whatever query it is given.
            if (queryString.IndexOf("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                string machineId = File.ReadAllText("/etc/machine-id").Trim();
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["UUID"] = Guid.ParseExact(machineId, "N").ToString("D").ToUpperInvariant();
                result.Add(new ManagementBaseObject(properties));
            }
            return result;
        }

        public void Dispose()
        {
        }
    }
}
