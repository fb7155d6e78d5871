// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Globalization;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A date typed as text (no drop-down calendar). Typed text that reads as a date gives a
    /// DateTime EditValue, empty or unreadable text gives null; a DateTime EditValue, or a
    /// string that reads as one, is shown as a short date.
    /// </summary>
    public class DateEdit : TextEdit
    {
        protected override object ParseText(string text)
        {
            DateTime date;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }

        protected override string FormatEditValue(object value)
        {
            DateTime date;
            if (value is DateTime)
                return ((DateTime)value).ToShortDateString();
            if (value is string && DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date.ToShortDateString();
            return base.FormatEditValue(value);
        }
    }
}
