/*
 * Holds one video's details as plain strings: ID, sender, tags, name, embed HTML, icon, source,
 * created and updated times, comments and picture. Each property reads and writes its own backing
 * field with no checks or conversion, so any string or null is stored as given.
 */
namespace MireNia
{
    public class FacebookVideo
    {
        private string id;
        private string from;
        private string tags;
        private string name;
        private string embedHtml;
        private string icon;
        private string source;
        /// <summary>
        /// The created and updated times are kept as raw text, with no date parsing, so comparing
        /// or sorting them means converting them first.
        /// </summary>
        private string createTime;
        private string updateTime;
        /// <summary>
        /// Comments and From are single strings too, not collections or objects, so any structure
        /// they carry has to be parsed by the caller.
        /// </summary>
        private string comments;
        private string picture;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        public string From
        {
            get { return from; }
            set { from = value; }
        }
        public string Tags
        {
            get { return tags; }
            set { tags = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string EmbedHtml
        {
            get { return embedHtml; }
            set { embedHtml = value; }
        }
        public string Icon
        {
            get { return icon; }
            set { icon = value; }
        }
        public string Source
        {
            get { return source; }
            set { source = value; }
        }
        public string CreatedTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        public string UpdatedTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }
        public string Picture
        {
            get { return picture; }
            set { picture = value; }
        }
    }
}
