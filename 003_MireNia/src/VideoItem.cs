/*
 * Wraps a Videos object with its tag list and its list of upload destinations, keeping a
 * comma-joined text copy of each list. The Tags and UploadedTo setters rebuild that text every
 * time they are assigned, and the text properties can also be set directly. ParseAndGetTagList
 * goes the other way, splitting the tag text and appending each piece to the current Tags list.
 */
using System;
using System.Collections.Generic;

namespace MireNia
{
    public class VideoItem
    {
        private Videos video;
        private List<string> tags;
        private string commaSeparatedTags;
        private List<string> uploadedTo;
        private string commaSeparatedDestinations;

        public Videos Video
        {
            get { return video; }
            set { video = value; }
        }
        public List<string> Tags
        {
            get { return tags; }
            // An empty list stores "None". Otherwise the text is rebuilt with each tag followed by
            // a comma, so {"a","b"} gives "a,b," with a trailing comma.
            set 
            {
                tags = value;
                if (tags.Count > 0)
                {
                    commaSeparatedTags = "";
                    foreach (string s in tags)
                    {
                        commaSeparatedTags += s;
                        commaSeparatedTags += ",";
                    }
                }
                else
                    commaSeparatedTags = "None";
            }
        }
        public string CommaSeparatedTags
        {
            get { return commaSeparatedTags; }
            set { commaSeparatedTags = value; }
        }
        public List<string> UploadedTo
        {
            get { return uploadedTo; }
            // Works like the Tags setter: {"x"} gives "x," with a trailing comma, and an empty
            // list gives "None". A null list throws on the Count check.
            set
            {
                uploadedTo = value;
                if (uploadedTo.Count > 0)
                {
                    commaSeparatedDestinations = "";
                    foreach (string s in uploadedTo)
                    {
                        commaSeparatedDestinations += s;
                        commaSeparatedDestinations += ",";
                    }
                }
                else
                    commaSeparatedDestinations = "None";
            }
        }
        public string CommaSeparatedDestinations
        {
            get { return commaSeparatedDestinations; }
            set { commaSeparatedDestinations = value; }
        }

        public VideoItem()
        {

        }

        /// <summary>
        /// Splitting on commas keeps empty pieces, so the trailing comma in "a,b," gives "a", "b"
        /// and an empty string, and all three are appended. The items are added to the existing
        /// list, so this needs Tags to be set first.
        /// </summary>
        public void ParseAndGetTagList()
        {
            char[] delimiters = { ',' };
            string[] tokens = commaSeparatedTags.Split(delimiters);
            foreach (string next in tokens)
            {
                // Every space is removed, including those inside a tag, so "my tag" becomes
                // "mytag".
                string noSpacesInput = next.Replace(" ", "");
                // Add changes the list in place and does not go through the Tags setter, so
                // CommaSeparatedTags is not rebuilt by this call.
                this.Tags.Add(noSpacesInput);
            }
        }
    }
}
