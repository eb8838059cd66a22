/*
 * Turns an assembly, or the assembly that defines a given type, into the value of one of its
 * attributes for a one-way binding. The converter parameter picks the attribute either as a Type
 * or as the attribute's class name. The result is the value of the first property that reflection
 * reports on the matching attribute, or null when nothing matches.
 */
using System;
using System.Runtime.Versioning;
using System.Windows.Data;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
  class AssemblyAttributeConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      System.Reflection.Assembly assembly = value as System.Reflection.Assembly;
      if (assembly == null)
      {
        // A Type value stands for its defining assembly; any other value that is not an assembly
        // is rejected.
        if (value is Type)
        {
          assembly = ((Type)value).Assembly;
        }
        else
        {
          throw new ArgumentException("value");
        }
      }

      Attribute assemblyAttribute = null;
      if (parameter is Type)
      {
        var attributes = assembly.GetCustomAttributes((Type)parameter, true);
        if (attributes.Length > 0)
        {
          assemblyAttribute = (Attribute)attributes[0];
        }
      }
      else
      {
        // Name matching compares the short class name without its namespace, and when several
        // attributes match, the last one found is kept.
        var attributes = assembly.GetCustomAttributes(true);
        foreach (var attribute in attributes)
        {
          if (attribute.GetType().Name == parameter.ToString())
          {
            assemblyAttribute = (Attribute)attribute;
          }
        }
      }

      if (assemblyAttribute != null)
      {
        var properties = assemblyAttribute.GetType().GetProperties();

        if (properties.Length > 0)
        {
          return properties[0].GetValue(assemblyAttribute, null);
        }
      }

      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
