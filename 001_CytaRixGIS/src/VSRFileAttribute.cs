/*
 * Marks a property with one column name, which is exposed through Value and fixed once
 * constructed.
 */
using System;

namespace CytaRix.GIS
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class VSRFileAttribute : Attribute
    {
        public string Value { get; private set; }
        public VSRFileAttribute(string columnName)
        {
            this.Value = columnName;
        }
    }
}
