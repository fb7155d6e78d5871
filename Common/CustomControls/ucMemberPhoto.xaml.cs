/*
 * Shows one member's photo fetched through FICWCFagent and, while editing is on, lets a picked
 * image file replace it on the server. LoadData gets the photo, or puts a new row with
 * UniqueMemberId 0 in its place when the member has no photo bytes. The objdbmlPhoto setter is
 * where photo bytes are turned into the shown image through ToImage. btnBrowse_Click checks the
 * edit flag and the member id, reads and test-decodes the file, saves it with PhotoSave, and
 * changes the shown photo only when the save reports SUCCESS.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using Microsoft.Win32;

namespace Common.CustomControls
{
    /// <summary>
    /// The photo of a member (intUniqueMemberId). objdbmlPhoto is the member's photo, or a photo with
    /// UniqueMemberId 0 when the member has none; while IsEditMember is true the photo can be
    /// replaced, which saves it at once.
    /// </summary>
    public partial class ucMemberPhoto : UserControl
    {
        private FICWCFagent AgentFIC = new FICWCFagent();
        private dbmlPhoto _objdbmlPhoto;
        private bool _IsEditMember;

        public ucMemberPhoto()
        {
            InitializeComponent();
        }

        public int intUniqueMemberId { get; set; }

        /// <summary>The photo can be replaced only while this is true.</summary>
        public bool IsEditMember
        {
            get { return _IsEditMember; }
            set
            {
                _IsEditMember = value;
                // The click handler checks IsEditMember again, so turning the button on by other
                // means still saves nothing while the flag is false.
                btnBrowse.IsEnabled = value;
            }
        }

        /// <summary>The photo shown; null before any member was loaded.</summary>
        public dbmlPhoto objdbmlPhoto
        {
            get { return _objdbmlPhoto; }
            set
            {
                _objdbmlPhoto = value;
                // The bytes are decoded again on every set, and a row whose Photo is null or empty
                // clears the image, because ToImage returns null for it.
                imgPhoto.Source = value == null ? null : ToImage(value.Photo);
            }
        }

        /// <summary>Shows the photo of the member intUniqueMemberId.</summary>
        public void LoadData(int intUniqueMemberId)
        {
            this.intUniqueMemberId = intUniqueMemberId;
            try
            {
                dbmlPhoto row = AgentFIC.PhotoGetByUniqueMemberId(intUniqueMemberId);
                // A missing row and a row with no bytes are treated alike, so after a successful
                // load objdbmlPhoto is never null.
                if (row == null || row.Photo == null || row.Photo.Length == 0)
                {
                    row = new dbmlPhoto();
                    row.UniqueMemberId = 0;
                }
                objdbmlPhoto = row;
            }
            catch (Exception ex)
            {
                // Null here marks a failed load, as opposed to the UniqueMemberId 0 row that marks
                // a member with no photo.
                objdbmlPhoto = null;
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsEditMember)
                {
                    return;
                }
                // An id of 0 or less is taken to mean the member has not been saved, so there is
                // no id to attach the photo to.
                if (intUniqueMemberId <= 0)
                {
                    commonStatic.MessageBoxInformation("Save the member before attaching a photo.");
                    return;
                }
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Title = "Member Photo";
                dlgOpen.Filter = "Images (*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
                if (dlgOpen.ShowDialog() != true)
                {
                    return;
                }
                byte[] bytePhoto = File.ReadAllBytes(dlgOpen.FileName);
                // The test decode keeps files that are not images from reaching PhotoSave; its
                // result is thrown away and the setter decodes the bytes again.
                if (ToImage(bytePhoto) == null)
                {
                    commonStatic.MessageBoxInformation("The file is not an image.");
                    return;
                }
                dbmlPhoto row = new dbmlPhoto();
                row.UniqueMemberId = intUniqueMemberId;
                row.Photo = bytePhoto;
                dbmlStatus objdbmlStatus = AgentFIC.PhotoSave(row);
                // A null status and any StatusId other than SUCCESS (1) both count as a failed
                // save, and the photo shown before stays.
                if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objdbmlStatus == null ? "The photo was not saved." : objdbmlStatus.Status);
                    return;
                }
                // The saved row becomes the shown photo only after the server has accepted it.
                objdbmlPhoto = row;
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>The image in bytePhoto, or null when there is none or it is not an image.</summary>
        private static BitmapImage ToImage(byte[] bytePhoto)
        {
            if (bytePhoto == null || bytePhoto.Length == 0)
            {
                return null;
            }
            try
            {
                BitmapImage image = new BitmapImage();
                using (MemoryStream stream = new MemoryStream(bytePhoto))
                {
                    image.BeginInit();
                    // OnLoad makes EndInit read the whole stream, so the image still works after
                    // the using block disposes the MemoryStream.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }
                // Freezing makes the bitmap read-only, so any thread can use it.
                image.Freeze();
                return image;
            }
            catch (Exception ex) when (ex is NotSupportedException || ex is FileFormatException || ex is ArgumentException)
            {
                // Only decode-type failures become null; other exceptions reach the caller's
                // catch.
                return null;
            }
        }

        private void ShowException(string strMethodName, Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, strMethodName, ex.Message);
        }
    }
}
