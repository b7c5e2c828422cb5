/*
 * Models uploaded and shared documents, the document type list, supplier contact details and the
 * fields for an upload request. DocumentDetail derives its display from the docType extension: an
 * icon character, whether the row counts as an image or a known document, and the URL to preview.
 * These derived members are marked JsonIgnore so they stay out of serialized JSON. The contact
 * rows separately decide whether a number can be called.
 */
using Newtonsoft.Json;
using Refit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Mobility.Models.Document
{
    public class Document : BaseResponseModel
    {
        public ObservableCollection<DocumentDetail> listObject { get; set; }
    }

    public class DocumentDetail
    {

        public int SeqNo { get; set; }
        /// <summary>
        /// AliasAs gives Refit the name "docDesc" when it sends this object as form or query data;
        /// JSON naming is not affected by this attribute.
        /// </summary>
        [AliasAs("docDesc")]
        public string DocDesc { get; set; }
        public string docPath { get; set; }
        public string localPath { get; set; }
        public string docUrl { get; set; }
        public string CrUid { get; set; }
        public DateTime CrDate { get; set; }
        public DateTime CrTime { get; set; }
        public string UpdPlace { get; set; }
        public string docType { get; set; }
        public string itineraryno { get; set; }
        public int quoteNo { get; set; }
        public int bkgNo { get; set; }
        public string fileName { get; set; }
        public string accountCode { get; set; }
        public string documentType { get; set; }
        public string documentSubType { get; set; }
        public string Extension { get; set; }
        public bool PublishToObneRexInd { get; set; }
        public bool FromObneRexINd { get; set; }
        public bool welradexAppInd { get; set; }


        /// <summary>
        /// Matches docType exactly and case-sensitively, including the leading dot. ".pdf" and
        /// ".docx" each get their own character, and the three image extensions share one. Anything
        /// else, such as ".PDF", ".xlsx" or null, returns null.
        /// </summary>
        [JsonIgnore]
        public string doctypeimg
        {
            get
            {
                if (string.Equals(docType, ".pdf"))
                {
                    return "\uF1C1";
                }
                else if (string.Equals(docType, ".docx"))
                {
                    return "\uF1C2";
                }
                else if (string.Equals(docType, ".jpg") || string.Equals(docType, ".jpeg") || string.Equals(docType, ".png"))
                {
                    return "\uF1C5";
                }
                return null;
            }

        }
        /// <summary>
        /// ImageDocVisibility, ImageDocUrl and UploadDocImg all test the same three image
        /// extensions, so any change to that set must be made in all three.
        /// </summary>
        [JsonIgnore]
        public bool ImageDocVisibility
        {
            get
            {
                if (string.Equals(docType, ".jpg") || string.Equals(docType, ".jpeg") || string.Equals(docType, ".png"))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Returns docUrl only for the image extensions and an empty string for every other type,
        /// so non-image rows get no preview address.
        /// </summary>
        [JsonIgnore]
        public string ImageDocUrl
        {
            get
            {
                if (string.Equals(docType, ".jpg") || string.Equals(docType, ".jpeg") || string.Equals(docType, ".png"))
                    return docUrl;
                else
                    return "";
            }
        }
        /// <summary>
        /// True for the same five extensions that doctypeimg recognises, so it is true exactly when
        /// doctypeimg is non-null.
        /// </summary>
        [JsonIgnore]
        public bool DocVisibility
        {
            get
            {
                if (string.Equals(docType, ".docx") || string.Equals(docType, ".pdf") || string.Equals(docType, ".jpg") || string.Equals(docType, ".jpeg") || string.Equals(docType, ".png"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns one character for the image extensions and a different one for every other
        /// value, including an unknown or null docType.
        /// </summary>
        [JsonIgnore]
        public char UploadDocImg
        {
            get
            {
                if (string.Equals(docType, ".jpg") || string.Equals(docType, ".jpeg") || string.Equals(docType, ".png"))
                {
                    return '\uF065';
                }
                else
                {
                    return '\uF358';
                }
            }
        }
    }

    public class DocumentTypeMaster
    {
        public int ID { get; set; }
        public string code { get; set; }
        public string description { get; set; }
    }

    public class ContactNoResourceCollection
    {
        public int seqNo { get; set; }
        public int suppilerSeqNo { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        public string accountCode { get; set; }
        public string addressType { get; set; }
        public string numberType { get; set; }
        public string numberValue { get; set; }
        /// <summary>
        /// The ToLower call makes the comparison ignore letter case, so "EML" and "eml" give false
        /// while a value such as "MOB" gives true.
        /// </summary>
        public bool CallVisibility
        {
            get
            {
                if (numberType.ToLower() != "eml")
                    return true;
                else
                    return false;
            }
        }
        public bool isEmergencyContact { get; set; }
        public string notes { get; set; }
        public bool ShowDialer { get; set; }
    }

    public class SupplierInfo
    {
        public int ID { get; set; }
        public int seqNo { get; set; }
        public string accountCode { get; set; }
        public string accountName { get; set; }
        public string contactName { get; set; }
        public string add1 { get; set; }
        public string add2 { get; set; }
        public string add3 { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string availableForDates { get; set; }
        public List<ContactNoResourceCollection> contactNoResourceCollection { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
    }

    /// <summary>
    /// All three upload fields are text, including the header sequence number, which the models
    /// above store as an int.
    /// </summary>
    public class UploadDocument
    {
        public string AccountCode { get; set; }
        public string ItineraryHeaderSeqNo { get; set; }
        public string DocumentTypeCode { get; set; }
    }
}
