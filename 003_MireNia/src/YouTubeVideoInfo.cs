/*
 * Holds display data for one YouTube video: the library's Video object alongside its thumbnail,
 * embed link, title and tags. The Tags setter refreshes a comma-joined copy of the list.
 */
using MireNia;
using Google.YouTube;
using System;
using System.Collections.Generic;

namespace MireNia
{
    public class YouTubeVideoInfo
    {
        public String ThumbnailUrl { get; set; }
        public String EmbedUrl { get; set; }
        public String Title { get; set; }
        public Video YTVideoObject { get; set; }
        private List<string> tags;
        public List<string> Tags
        {
            get
            {
                return tags;
            }
            set
            {
                tags = value;
                // Each assignment rebuilds the string; null throws here, and the string ends
                // with ", ".
                CommaSeparatedTags = "";
                foreach (var tag in tags)
                {
                    CommaSeparatedTags += tag + ", ";
                }
            }
        }
        /// <summary>
        /// This property can be set on its own, so it can drift away from Tags. Adding to the list
        /// returned by Tags does not refresh it either.
        /// </summary>
        public String CommaSeparatedTags { get; set; }
    }
}
