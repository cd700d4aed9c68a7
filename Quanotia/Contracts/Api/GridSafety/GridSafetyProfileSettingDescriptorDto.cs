/*
 * Describes one setting inside a grid safety profile: id, names, hardware configuration, path,
 * value as text and category. The constructor's parameter order differs from the property order,
 * so arguments must follow the constructor.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyProfileSettingDescriptorDto
    {
        public GridSafetyProfileSettingDescriptorDto(Guid id, string name, string alias, string goodweName, 
            string hardwareConfiguration, string path, string value, string category)
        {
            Id = id;
            Name = name;
            HardwareConfiguration = hardwareConfiguration;
            Path = path;
            Value = value;
            Category = category;
            Alias = alias;
            GoodweName = goodweName;
        }
        public Guid Id { get; }
        public string Name { get; }
        public string Alias { get; }
        public string GoodweName { get; }
        public string HardwareConfiguration { get; }
        public string Path { get; }
        public string Value { get; }
        public string Category { get; }

        /// <summary>
        /// Builds a pipe-separated line without Name, such as
        /// id|alias|gwName|hwConfig|path|value|category. A null field becomes an empty segment, so
        /// the line always keeps seven fields.
        /// </summary>
        public string ForLogs()
        {
            return $"{Id}|{Alias}|{GoodweName}|{HardwareConfiguration}|{Path}|{Value}|{Category}";
        }
    }
}
