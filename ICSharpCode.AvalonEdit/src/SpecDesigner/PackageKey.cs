using System;

namespace SpecDesignerCommon
{
    /// <summary>
    /// Kind of package a program belongs to.
    /// </summary>
    public enum PackageType
    {
        Standard,
        Product,
        Customized
    }

    /// <summary>
    /// Identifies one program package; two keys with the same name and type are the same package.
    /// </summary>
    public class PackageKey
    {
        public PackageKey(string name, PackageType packType)
        {
            this.Name = name;
            this.PackType = packType;
        }

        public string Name { get; private set; }

        public PackageType PackType { get; private set; }

        public override bool Equals(object obj)
        {
            PackageKey other = obj as PackageKey;
            return other != null && other.Name == this.Name && other.PackType == this.PackType;
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ PackType.GetHashCode();
        }
    }
}
