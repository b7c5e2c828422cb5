/*
 * Wraps a journal photo either as a remote ImageUrl or as a locally picked FileResult. ImageSource
 * gives a source only for the local case.
 */
using System;
using System.Net.NetworkInformation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.Models.TravelJournal
{
    public class PhotoModel
    {
        public string ImageUrl;
        public FileResult LocalImage;
        /// <summary>
        /// Rebuilt on every read from LocalImage.FullPath. It returns null when LocalImage is null
        /// or when any step throws, because the exception is caught and dropped. ImageUrl is never
        /// used here.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                ImageSource imgsource = null;
                try
                {
                    if (LocalImage != null)
                    {
                        var stream = LocalImage.OpenReadAsync().Result;
                        imgsource = ImageSource.FromFile(LocalImage.FullPath);
                    }
                }
                catch (Exception)
                {
                }

                return imgsource;
            }
        }
    }
}
