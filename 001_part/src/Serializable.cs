/*
 * Serialize copies each settable, non-indexed public property into a dictionary keyed by property
 * name. Deserialize walks the same property list and writes back the values it finds, each
 * converted by ToType. Both go through Properties, which throws ArgumentException for a type
 * without JSONSerializable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Robomodo.Util
{
    /// <summary>
    /// Writes the public properties of a JSONSerializable class, static ones too, to a dictionary
    /// and reads them back, converting JSON's numbers and lists to each property's type.
    /// </summary>
    public static class Serializable
    {
        public static Dictionary<string, object> Serialize<T>(T obj)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            foreach (PropertyInfo property in Properties(typeof(T)))
            {
                // A static property reads the same value whatever obj is, so every instance
                // serializes it alike.
                data[property.Name] = property.GetValue(obj, null);
            }
            return data;
        }

        /// <summary>
        /// Sets each property that the data holds. False when there is no data or a value does not
        /// fit its property.
        /// </summary>
        public static bool Deserialize<T>(Dictionary<string, object> data, ref T obj)
        {
            if (data == null)
            {
                return false;
            }

            try
            {
                foreach (PropertyInfo property in Properties(typeof(T)))
                {
                    object value;
                    // A property with no key in the data is left unchanged, so partial data
                    // overwrites only what it names.
                    if (data.TryGetValue(property.Name, out value))
                    {
                        property.SetValue(obj, ToType(value, property.PropertyType), null);
                    }
                }
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return false;
            }
            return true;
        }

        private static List<PropertyInfo> Properties(Type type)
        {
            if (!type.IsDefined(typeof(JSONSerializableAttribute), false))
            {
                throw new ArgumentException(type.Name + " is not marked JSONSerializable");
            }

            List<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                // GetSetMethod(true) also admits non-public setters, so a public property with a
                // private set is still read and written. Indexers are skipped because they need
                // arguments.
                if (property.GetSetMethod(true) != null && property.GetIndexParameters().Length == 0)
                {
                    properties.Add(property);
                }
            }
            return properties;
        }

        private static object ToType(object value, Type type)
        {
            // Null passes through unchanged; SetValue then gives a value-type property its
            // default.
            if (value == null)
            {
                return null;
            }

            if (type.IsArray)
            {
                // A JSON list arrives as an IList and is converted element by element. For
                // example, a list of 1L and 2L for an int[] property becomes int[] {1, 2}.
                IList list = (IList) value;
                Array array = Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    array.SetValue(ToType(list[i], type.GetElementType()), i);
                }
                return array;
            }
            // ChangeType bridges JSON's long and double to the property's type, e.g. 3L to int 3.
            // A double such as 2.7 becomes int 3 by rounding. A value outside the target's range
            // throws OverflowException, and a target such as an enum throws InvalidCastException;
            // both make Deserialize return false.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
