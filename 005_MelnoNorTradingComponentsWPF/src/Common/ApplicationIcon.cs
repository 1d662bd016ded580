/*
 * Turns the application icon into a WPF ImageSource by saving it to a memory stream, rewinding the
 * stream and decoding it as a bitmap frame.
 */
using MelnoNor.Trading.Settings;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;

namespace MelnoNor.Trading.Components.WPF.Common
{
    public static class ApplicationIcon
    {
        public static ImageSource GetImageSource()
        {
            using (System.IO.MemoryStream iconStream = new System.IO.MemoryStream())
            {
                ApplicationConstantsBase.Current.ApplicationIcon.Save(iconStream);
                // Save leaves the position at the end, so decoding without rewinding would find no
                // data.
                iconStream.Seek(0, System.IO.SeekOrigin.Begin);
                // OnLoad reads the whole stream now, before the using block disposes it.
                return BitmapFrame.Create(iconStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
