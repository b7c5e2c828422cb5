/*
 * Describes one file attached to a journal entry. The seqNo and filePath go to and from JSON. The
 * ignored members decide whether the view shows the server copy or a locally picked file.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Mobility.Models.TravelJournal
{
    public class TravelJounalFile : BindableObject
    {
        [JsonProperty("seqNo")]
        public long SeqNo { get; set; }

        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Together with IsLocalImageVisible this forms an exact pair: exactly one is true. A null
        /// or empty FilePath means the file has not been sent yet, so the local image shows.
        /// </summary>
        [JsonIgnore]
        public bool IsRemoteImageVisible => !String.IsNullOrEmpty(FilePath);
        [JsonIgnore]
        public bool IsLocalImageVisible => String.IsNullOrEmpty(FilePath);
        [JsonIgnore]
        public FileResult LocalImage { get; set; }
        /// <summary>
        /// The stream is opened only when the image loads, by waiting on OpenReadAsync. LocalImage
        /// must be set by then, and a new source is built on every read.
        /// </summary>
        [JsonIgnore]
        public ImageSource LocalImageSource => ImageSource.FromStream(() => LocalImage.OpenReadAsync().Result);
    }
}
