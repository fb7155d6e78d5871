/*
 * Lets a screen close the shared wait window and clear the wait cursor.
 */
namespace LodingWindow
{
    public class LoadingClass
    {
        /// <summary>Hides the loading indicator.</summary>
        public static void HideLoading()
        {
            Loding.WaitClass.closePleaseWait();
        }
    }
}
