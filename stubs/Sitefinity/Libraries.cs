// Stand-in for the host CMS (Sitefinity), which no registry serves: library items (images and
// documents) backed by files named in the content file, and their download.
using System;
using System.IO;
using Telerik.Sitefinity.Model;

namespace Telerik.Sitefinity.Libraries.Model
{
    public abstract class MediaContent : IDataItem
    {
        public Guid Id { get; set; }

        public Lstring Title { get; set; }

        /// <summary>
        /// Where the item is shown from, e.g. an image's address.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The file that holds the item's content.
        /// </summary>
        public string FilePath { get; set; }
    }

    public class Image : MediaContent
    {
    }

    public class Document : MediaContent
    {
    }
}

namespace Telerik.Sitefinity.Modules.Libraries
{
    using Telerik.Sitefinity.Libraries.Model;

    public class LibrariesManager
    {
        public static LibrariesManager GetManager() => new LibrariesManager();

        /// <summary>
        /// The item's content, as a stream that the caller owns.
        /// </summary>
        public Stream Download(MediaContent content)
        {
            if (content?.FilePath == null)
                throw new FileNotFoundException("The library item has no file.");
            return File.OpenRead(content.FilePath);
        }
    }
}
