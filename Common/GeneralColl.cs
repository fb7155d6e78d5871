using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Common
{
    /// <summary>Copies rows and collections of rows property by property.</summary>
    public static class GeneralColl<T>
    {
        /// <summary>Copies every public readable and writable property of source onto target.</summary>
        public static void CopyObject(T source, T target)
        {
            if (source == null || target == null)
            {
                return;
            }
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(source, null), null);
                }
            }
        }

        /// <summary>Makes target hold a copy of each item of source, in order.</summary>
        public static void CopyCollection(ObservableCollection<T> source, ObservableCollection<T> target)
        {
            if (target == null)
            {
                return;
            }
            target.Clear();
            if (source == null)
            {
                return;
            }
            foreach (T item in source)
            {
                T copy = Activator.CreateInstance<T>();
                CopyObject(item, copy);
                target.Add(copy);
            }
        }
    }
}
