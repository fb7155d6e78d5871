// Stand-in for the ration-card server (its WCF services and data service; not available here): a row of its in-memory tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace RationCardServer.Store
{
    /// <summary>
    /// One stored row: column name to value. A row read from the seed file holds strings; a row
    /// taken from a contract holds the contract's values. Columns become contract properties by
    /// name (To), converted to the property's type, so a column that a contract does not declare
    /// stays on the server, and a property that a contract gains later is filled as soon as the
    /// row has a column of that name.
    /// </summary>
    public class Row : Dictionary<string, object>
    {
        public Row()
            : base(StringComparer.Ordinal)
        {
        }

        public Row(IDictionary<string, object> source)
            : base(source, StringComparer.Ordinal)
        {
        }

        public object Get(string column)
        {
            object value;
            return TryGetValue(column, out value) ? value : null;
        }

        public int Int(string column)
        {
            object value = Convert(Get(column), typeof(int));
            return value == null ? 0 : (int)value;
        }

        public string Str(string column)
        {
            object value = Get(column);
            return value == null ? null : System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public DateTime? Date(string column)
        {
            return (DateTime?)Convert(Get(column), typeof(DateTime?));
        }

        public bool Bool(string column)
        {
            object value = Convert(Get(column), typeof(bool));
            return value != null && (bool)value;
        }

        /// <summary>True when the column holds the text, ignoring case and surrounding spaces.</summary>
        public bool Is(string column, string text)
        {
            string value = Str(column);
            return !string.IsNullOrWhiteSpace(text) && value != null
                && string.Equals(value.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public Row Copy()
        {
            return new Row(this);
        }

        /// <summary>The plain values (not the collections) of a contract object, as a row; null for null.</summary>
        public static Row From(object contract)
        {
            if (contract == null)
            {
                return null;
            }
            Row row = new Row();
            row.Merge(contract);
            return row;
        }

        public static List<Row> FromAll<T>(IEnumerable<T> contracts)
        {
            return contracts == null ? new List<Row>() : contracts.Where(c => c != null).Select(c => From(c)).ToList();
        }

        /// <summary>Overwrites the columns that the contract object declares, keeping the others.</summary>
        public void Merge(object contract)
        {
            foreach (PropertyInfo property in contract.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0 && IsPlain(property.PropertyType))
                {
                    this[property.Name] = property.GetValue(contract, null);
                }
            }
        }

        /// <summary>A new T whose properties take the columns of the same name.</summary>
        public T To<T>() where T : new()
        {
            T item = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (property.CanWrite && property.GetIndexParameters().Length == 0 && IsPlain(property.PropertyType)
                    && TryGetValue(property.Name, out value))
                {
                    property.SetValue(item, Convert(value, property.PropertyType), null);
                }
            }
            return item;
        }

        public static ObservableCollection<T> ToList<T>(IEnumerable<Row> rows) where T : new()
        {
            return new ObservableCollection<T>(rows.Select(r => r.To<T>()));
        }

        /// <summary>
        /// Sets a member of a result object by name when it is a collection, filled with the rows
        /// as items of its element type. Used for members whose type is still settling (a member
        /// declared as object is left alone).
        /// </summary>
        public static void SetList(object result, string member, IEnumerable<Row> rows)
        {
            PropertyInfo property = result.GetType().GetProperty(member);
            if (property == null || !property.CanWrite || !property.PropertyType.IsGenericType
                || !typeof(IList).IsAssignableFrom(property.PropertyType))
            {
                return;
            }
            Type itemType = property.PropertyType.GetGenericArguments()[0];
            MethodInfo to = typeof(Row).GetMethod("To").MakeGenericMethod(itemType);
            IList list = (IList)Activator.CreateInstance(property.PropertyType);
            foreach (Row row in rows)
            {
                list.Add(to.Invoke(row, null));
            }
            property.SetValue(result, list, null);
        }

        private static bool IsPlain(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsPrimitive || target.IsEnum || target == typeof(string) || target == typeof(decimal)
                || target == typeof(DateTime) || target == typeof(object);
        }

        /// <summary>The value as the type; the type's default when it is empty or does not convert.</summary>
        public static object Convert(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            object empty = type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            string text = value as string;
            if (value == null || (text != null && text.Length == 0 && target != typeof(string)))
            {
                return empty;
            }
            if (target == typeof(object) || target.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (text != null && target == typeof(DateTime))
                {
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                }
                if (text != null && target == typeof(bool))
                {
                    return text == "1" || bool.Parse(text);
                }
                if (target.IsEnum)
                {
                    return Enum.ToObject(target, System.Convert.ToInt32(value, CultureInfo.InvariantCulture));
                }
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return empty;
            }
            catch (InvalidCastException)
            {
                return empty;
            }
            catch (OverflowException)
            {
                return empty;
            }
        }
    }
}
