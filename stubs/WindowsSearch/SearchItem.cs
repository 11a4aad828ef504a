// Stand-in for Windows Search: one file on disk and the Windows Search properties read from it.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Data.OleDb
{
    internal class SearchItem
    {
        private TagLib.File media;
        private bool mediaRead;

        public SearchItem(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public DateTime Modified
        {
            get { return File.GetLastWriteTimeUtc(Path); }
        }

        public IEnumerable<string> Values(string property)
        {
            switch (property.ToLowerInvariant())
            {
                case "system.itempathdisplay":
                    return new[] { Path };
                case "system.filename":
                    return new[] { System.IO.Path.GetFileName(Path) };
                case "system.kind":
                    return Media != null && (Media.Properties.MediaTypes & TagLib.MediaTypes.Audio) != 0 ? new[] { "music" } : new string[0];
                case "system.title":
                    return Tags(tag => new[] { tag.Title });
                case "system.music.artist":
                    return Tags(tag => tag.Performers.Concat(tag.AlbumArtists));
                case "system.music.albumtitle":
                    return Tags(tag => new[] { tag.Album });
                default:
                    // Only the six properties above are answered, and any other name throws,
                    // whereas Windows Search exposes many more System properties.
                    throw new NotSupportedException("Property " + property);
            }
        }

        private IEnumerable<string> Tags(Func<TagLib.Tag, IEnumerable<string>> read)
        {
            return Media == null ? new string[0] : read(Media.Tag).Where(value => value != null);
        }

        private TagLib.File Media
        {
            get
            {
                if (!mediaRead)
                {
                    mediaRead = true;
                    try
                    {
                        media = TagLib.File.Create(Path);
                    }
                    catch (TagLib.UnsupportedFormatException)
                    {
                    }
                    catch (TagLib.CorruptFileException)
                    {
                    }
                }
                return media;
            }
        }
    }
}
