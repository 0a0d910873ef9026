/*
 * Checks that VideoItem turns tag and destination lists into comma text, shows an empty list as
 * "None", and splits typed tag text back into a list.
 */
using System.Collections.Generic;
using Xunit;

namespace MireNia.Tests
{
    public class VideoItemTagsTests
    {
        [Fact]
        public void TagsAndDestinationsBecomeCommaTextAndAnEmptyListBecomesNone()
        {
            var item = new VideoItem();
            item.Tags = new List<string> { "dog", "park" };
            item.UploadedTo = new List<string>();
            // Every item is followed by a comma, the last one included, so two tags give
            // "dog,park,".
            Assert.Equal("dog,park,", item.CommaSeparatedTags);
            Assert.Equal("None", item.CommaSeparatedDestinations);

            item = new VideoItem();
            item.Tags = new List<string>();
            item.UploadedTo = new List<string> { "YouTube", "Facebook" };
            Assert.Equal("None", item.CommaSeparatedTags);
            Assert.Equal("YouTube,Facebook,", item.CommaSeparatedDestinations);
        }

        [Fact]
        public void TypedTagTextIsSplitOnCommasWithSpacesRemoved()
        {
            // As the import dialog does: a new item starts with no tags, the user's text arrives
            // in CommaSeparatedTags and saving parses it.
            var item = new VideoItem();
            item.Tags = new List<string>();
            item.CommaSeparatedTags = "red car, dog";

            item.ParseAndGetTagList();

            // Spaces inside a tag are removed as well as those around commas: "red car" becomes
            // "redcar".
            Assert.Equal(new[] { "redcar", "dog" }, item.Tags);
        }
    }
}
