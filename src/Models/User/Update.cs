/*
 * Maps one message in a user's updates feed: an id, title, body, timestamp and read flag.
 */
using System;
using Newtonsoft.Json;

namespace Mobility.Models.User
{
    public class Update
    {
        [JsonProperty("messageId")]
        public int MessageId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("isRead")]
        public bool IsRead { get; set; }
    }
}
