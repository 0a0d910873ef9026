/*
 * Checks how the YouTube helper turns a hand-built Video entry into its tag list and its tile
 * URLs.
 */
using Google.GData.Extensions.MediaRss;
using Google.GData.YouTube;
using Google.YouTube;
using Xunit;

namespace MireNia.Tests
{
    public class YouTubeListTests
    {
        readonly YouTube youTube = new YouTube();

        [Fact]
        public void TagsAreTheCategoriesThenTheKeywordsWithoutSpaces()
        {
            var video = new Video { Keywords = "red car,dog" };
            video.Tags.Add(new MediaCategory("Autos", "http://gdata.youtube.com/schemas/2007/categories.cat"));
            video.Tags.Add(new MediaCategory("dog", "http://gdata.youtube.com/schemas/2007/developertags.cat"));

            // Categories come first in insertion order, then each comma-separated keyword with its
            // spaces removed, so "red car" becomes "redcar". The repeated "dog" is kept, not
            // removed as a duplicate.
            Assert.Equal(new[] { "Autos", "dog", "redcar", "dog" }, youTube.GetVideoTags(video));
        }

        [Fact]
        public void TheTileTakesTheFirstContentUrlAndTheLastThumbnail()
        {
            var video = new Video();
            // With no contents or thumbnails, both getters return an empty string rather than
            // null.
            Assert.Equal("", youTube.GetVideoURL(video));
            Assert.Equal("", youTube.GetVideoThumbnailURL(video));

            video.Contents.Add(new MediaContent { Url = "http://videos/first" });
            video.Contents.Add(new MediaContent { Url = "http://videos/second" });
            video.Thumbnails.Add(new MediaThumbnail { Url = "http://thumbs/small" });
            video.Thumbnails.Add(new MediaThumbnail { Url = "http://thumbs/large" });

            Assert.Equal("http://videos/first", youTube.GetVideoURL(video));
            // Of two entries each, the URL comes from the first content and the thumbnail from the
            // last one added.
            Assert.Equal("http://thumbs/large", youTube.GetVideoThumbnailURL(video));
        }
    }
}
