/*
 * Holds client-wide state for the screens, namely the business process list and the signed-in
 * user's ids, and shows message boxes under one caption.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>The client's shared state and its message boxes.</summary>
    public static class commonStatic
    {
        private const string Caption = "Ration Card";

        /// <summary>The business processes with their titles, loaded at sign-in.</summary>
        public static ObservableCollection<dbmlBusinessProcessList> dbmlBusinessProcessList { get; set; } = new ObservableCollection<dbmlBusinessProcessList>();

        /// <summary>
        /// Reads through to SecurityInfoClient, so the value is whatever sign-in set there;
        /// Program.SignIn sets both ids.
        /// </summary>
        public static int UserId
        {
            get { return SecurityInfoClient.UserId; }
        }

        public static int OfficeId
        {
            get { return SecurityInfoClient.OfficeId; }
        }

        /// <summary>True when the value holds no date, or the empty date.</summary>
        public static bool IsDateNull(object value)
        {
            // Null and DBNull both count as no date.
            if (value == null || value == DBNull.Value)
            {
                return true;
            }
            DateTime date;
            // A boxed DateTime is used as it is; anything else goes through its string form and
            // the current culture, so an unparseable value such as "n/a" counts as no date and
            // returns true.
            if (value is DateTime)
            {
                date = (DateTime)value;
            }
            else if (!DateTime.TryParse(Convert.ToString(value), out date))
            {
                return true;
            }
            // DateTime.MinValue is the empty date, so a default(DateTime) value returns true here.
            return date == DateTime.MinValue;
        }

        public static MessageBoxResult MessageBoxConfirmation(string message)
        {
            // Returns the Yes or No choice; callers compare it with MessageBoxResult.Yes.
            return MessageBox.Show(message, Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static void MessageBoxError(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void MessageBoxInformation(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void MessageBoxWarning(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static void MessageBoxPopup(string message)
        {
            // No icon, and only the default OK button.
            MessageBox.Show(message, Caption);
        }
    }
}
