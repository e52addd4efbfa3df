// Stands in for the WMI classes of System.Management that the program calls (ManagementClass,
// ManagementObjectSearcher, ManagementObject and their collections). WMI does not exist here, so
// the instances of the three classes the program asks for (Win32_Processor,
// Win32_PhysicalMedia, Win32_NetworkAdapterConfiguration) are read from this machine.
// The assembly is unsigned, so a reference to it never binds to the framework's signed copy.
using System;
using System.Collections;
using System.Collections.Generic;

[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> properties = new List<PropertyData>();

        internal void Add(string name, object value)
        {
            properties.Add(new PropertyData(name, value));
        }

        // WMI property names are case-insensitive ("MacAddress" and "MACAddress" are one property).
        public PropertyData this[string propertyName]
        {
            get
            {
                foreach (PropertyData p in properties)
                {
                    if (string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                        return p;
                }
                throw new ManagementException("Not found: " + propertyName);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        private readonly PropertyDataCollection properties = new PropertyDataCollection();

        public PropertyDataCollection Properties
        {
            get { return properties; }
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName].Value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(MachineInfo.GetInstances(className));
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string className;

        // Takes a WQL query of the form "SELECT * FROM <class>".
        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            if (from < 0 || from + 1 >= words.Length)
                throw new ManagementException("Invalid query: " + queryString);
            className = words[from + 1];
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(MachineInfo.GetInstances(className));
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : ICollection, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
