// Stands in for the WMI provider behind System.Management: builds the instances of the classes
// the program queries from this machine's /proc/cpuinfo, /sys/block, /etc/machine-id and
// /sys/class/net.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    internal static class MachineInfo
    {
        // Names /proc/cpuinfo gives the feature bits 0..31 of CPUID leaf 1, register EDX.
        private static readonly string[] edxFlags =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe"
        };

        public static List<ManagementObject> GetInstances(string className)
        {
            switch (className.ToLowerInvariant())
            {
                case "win32_processor":
                    return Processors();
                case "win32_physicalmedia":
                    return PhysicalMedia();
                case "win32_networkadapterconfiguration":
                    return NetworkAdapters();
                default:
                    throw new ManagementException("Invalid class: " + className);
            }
        }

        // One instance per physical processor. ProcessorId is, as WMI gives it, the hex of the
        // CPUID feature bits (EDX) followed by the processor signature (EAX).
        private static List<ManagementObject> Processors()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            List<string> seen = new List<string>();
            foreach (Dictionary<string, string> cpu in CpuInfoBlocks())
            {
                string physicalId = Value(cpu, "physical id");
                if (seen.Contains(physicalId))
                    continue;
                seen.Add(physicalId);
                int family = ToInt(Value(cpu, "cpu family"));
                int model = ToInt(Value(cpu, "model"));
                int stepping = ToInt(Value(cpu, "stepping"));
                int baseFamily = family >= 15 ? 15 : family;
                int extFamily = family >= 15 ? family - 15 : 0;
                int baseModel = (baseFamily == 6 || baseFamily == 15) ? model & 0xF : model;
                int extModel = (baseFamily == 6 || baseFamily == 15) ? model >> 4 : 0;
                uint eax = (uint)(stepping | baseModel << 4 | baseFamily << 8 | extModel << 16 | extFamily << 20);
                uint edx = 0;
                string[] flags = Value(cpu, "flags").Split(' ');
                for (int bit = 0; bit < 32; bit++)
                {
                    if (edxFlags[bit] != "" && flags.Contains(edxFlags[bit]))
                        edx |= 1u << bit;
                }
                ManagementObject mo = new ManagementObject();
                mo.Properties.Add("ProcessorId", edx.ToString("X8") + eax.ToString("X8"));
                list.Add(mo);
            }
            return list;
        }

        // One instance per disk that reports a serial number; where no disk does (virtual
        // machines), one instance carrying the machine id instead.
        private static List<ManagementObject> PhysicalMedia()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (Directory.Exists("/sys/block"))
            {
                foreach (string dir in Directory.GetDirectories("/sys/block").OrderBy(d => d))
                {
                    string name = Path.GetFileName(dir);
                    if (name.StartsWith("loop") || name.StartsWith("ram") || name.StartsWith("zram") || name.StartsWith("dm-"))
                        continue;
                    string serial = ReadFirst(Path.Combine(dir, "device/serial"), Path.Combine(dir, "serial"), Path.Combine(dir, "device/wwid"));
                    if (serial == "")
                        continue;
                    ManagementObject mo = new ManagementObject();
                    mo.Properties.Add("SerialNumber", serial);
                    list.Add(mo);
                }
            }
            if (list.Count == 0)
            {
                string machineId = ReadFirst("/etc/machine-id", "/var/lib/dbus/machine-id");
                if (machineId != "")
                {
                    ManagementObject mo = new ManagementObject();
                    mo.Properties.Add("SerialNumber", machineId);
                    list.Add(mo);
                }
            }
            return list;
        }

        // One instance per network interface other than loopback, in interface order. MACAddress
        // is upper-case with colons (null when the interface has none); IPEnabled is true while
        // the interface is up.
        private static List<ManagementObject> NetworkAdapters()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (!Directory.Exists("/sys/class/net"))
                return list;
            foreach (string dir in Directory.GetDirectories("/sys/class/net").OrderBy(d => ToInt(ReadFirst(Path.Combine(d, "ifindex")))))
            {
                if (ReadFirst(Path.Combine(dir, "type")) == "772")
                    continue;
                string mac = ReadFirst(Path.Combine(dir, "address")).ToUpperInvariant();
                ManagementObject mo = new ManagementObject();
                mo.Properties.Add("MACAddress", mac == "" || mac == "00:00:00:00:00:00" ? null : mac);
                mo.Properties.Add("IPEnabled", ReadFirst(Path.Combine(dir, "operstate")) == "up");
                list.Add(mo);
            }
            return list;
        }

        private static List<Dictionary<string, string>> CpuInfoBlocks()
        {
            List<Dictionary<string, string>> blocks = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            if (!File.Exists("/proc/cpuinfo"))
                return blocks;
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    current = null;
                    continue;
                }
                if (current == null)
                {
                    current = new Dictionary<string, string>();
                    blocks.Add(current);
                }
                current[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            return blocks;
        }

        private static string Value(Dictionary<string, string> block, string key)
        {
            string value;
            return block.TryGetValue(key, out value) ? value : "";
        }

        private static int ToInt(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }

        // The trimmed content of the first of the files that exists and is readable and not empty.
        private static string ReadFirst(params string[] files)
        {
            foreach (string file in files)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        string text = File.ReadAllText(file).Trim();
                        if (text != "")
                            return text;
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return "";
        }
    }
}
