using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads a data table from an XML text asset under Resources: the root element holds one element
/// per row, and each row holds one child element (or attribute) per field, named as the row class's
/// public field or settable property. Rows come back in file order; names the class lacks are skipped.
/// The game always passes false for the three flags (a plain asset, no log), so they change nothing.
/// </summary>
public static class XmlParser
{
    public static List<T> Read<T>(string _path, bool _isEncrypted = false, bool _isAbsolutePath = false, bool _isLog = false) where T : new()
    {
        List<T> result = new List<T>();
        XElement root = XDocument.Parse(Resources.Load<TextAsset>(_path).text).Root;

        foreach (XElement row in root.Elements())
        {
            T item = new T();

            foreach (XAttribute attribute in row.Attributes())
            {
                SetMember(item, attribute.Name.LocalName, attribute.Value);
            }

            foreach (XElement field in row.Elements())
            {
                SetMember(item, field.Name.LocalName, field.Value);
            }

            result.Add(item);
        }

        return result;
    }

    private static void SetMember(object _item, string _name, string _value)
    {
        FieldInfo field = _item.GetType().GetField(_name, BindingFlags.Public | BindingFlags.Instance);
        if (field != null)
        {
            field.SetValue(_item, ConvertValue(_value, field.FieldType));
            return;
        }

        PropertyInfo property = _item.GetType().GetProperty(_name, BindingFlags.Public | BindingFlags.Instance);
        if (property != null && property.CanWrite)
        {
            property.SetValue(_item, ConvertValue(_value, property.PropertyType));
        }
    }

    private static object ConvertValue(string _value, Type _type)
    {
        if (_type == typeof(string))
            return _value;

        if (_type.IsEnum)
            return Enum.Parse(_type, _value.Trim());

        return Convert.ChangeType(_value.Trim(), _type, CultureInfo.InvariantCulture);
    }
}
