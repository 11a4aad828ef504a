/*
 * Each test builds a private music folder holding five small MP3 files, four of them tagged, plus
 * an iTunes plist listing five tracks, then shows a fresh PlaylistMover form. The tests reach the
 * form's private controls and dialogs by reflection through Field. ClickAnswering presses a form
 * button and lets a timer click the button of the modal dialog that opens. Most tests follow the
 * user's order: choose the music folder, load the XML, enter a track row, pick one of its found
 * files, then export. Dispose closes the form and deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Playlist_mover_form_end_c_sharp;
using Xunit;

// Drives the PlaylistMover window as a user does, on a music folder and an iTunes playlist made here.
public class PlaylistMoverTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own random temp folder and
    /// form, and Dispose removes them.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly string music;
    private readonly string xml;
    private readonly string live;
    private readonly string plain;
    private readonly string elsewhere;
    private readonly string olderTwice;
    private readonly string newerTwice;
    private readonly PlaylistMover form = new PlaylistMover();

    public PlaylistMoverTests()
    {
        music = Path.Combine(folder, "Music");
        xml = Path.Combine(folder, "Playlist.xml");
        // The playlist places this track at a path whose folder and name differ from this file, so
        // its expected "Found" can only come from the tags. The apostrophes have to travel inside
        // search literals as doubled quotes.
        live = Mp3(Path.Combine(music, "O'Brien", "Live", "01 Don't Stop (Live).mp3"), "Don't Stop (Live)", "O'Brien", "Live", 3);
        // There are two copies of "Twice": B is two days old and A one day old. By date B comes
        // first, though by path A would sort first. Test 426 expects the date order.
        olderTwice = Mp3(Path.Combine(music, "Mix", "B", "02 Twice.mp3"), "Twice", "Duo", "Pair", 2);
        newerTwice = Mp3(Path.Combine(music, "Mix", "A", "02 Twice.mp3"), "Twice", "Duo", "Pair", 1);
        // This file lies outside the music folder, so row 2 is "Not Found", yet its playlist
        // location is its real path.
        elsewhere = Mp3(Path.Combine(folder, "Elsewhere", "03 Away.mp3"), "Away", "Solo", "Far", 1);
        // With a null title the file is left untagged, and playlist track 4 has no artist or album
        // but the same file name, "04 Plain.mp3".
        plain = Mp3(Path.Combine(music, "Band", "Record", "04 Plain.mp3"), null, null, null, 1);
        File.WriteAllText(xml, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>Tracks</key><dict>"
            + Track(0, "Don't Stop (Live)", "O'Brien", "Live", "file://localhost/C:/Old/Renamed/Track.mp3")
            + Track(1, "Twice", "Duo", "Pair", "file://localhost/C:/Old/Duo/Pair/02%20Twice.mp3")
            + Track(2, "Away", "Solo", "Far", Location(elsewhere))
            + Track(3, "Ghost", "Nobody", "Nowhere", null)
            + Track(4, "Plain", null, null, "file://localhost/C:/Old/Band/Record/04%20Plain.mp3")
            + "</dict></dict></plist>");
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(folder, true);
    }

    private static string Mp3(string path, string title, string artist, string album, int daysOld)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        byte[] silentFrame = new byte[417];
        silentFrame[0] = 0xFF;
        silentFrame[1] = 0xFB;
        silentFrame[2] = 0x90;
        using (FileStream stream = File.Create(path))
        {
            for (int i = 0; i < 8; i++)
            {
                stream.Write(silentFrame, 0, silentFrame.Length);
            }
        }
        if (title != null)
        {
            using (TagLib.File file = TagLib.File.Create(path))
            {
                file.Tag.Title = title;
                file.Tag.Performers = new[] { artist };
                file.Tag.Album = album;
                file.Save();
            }
        }
        // This is set after tagging because Save rewrites the file. The date feeds ORDER BY
        // System.DateModified.
        File.SetLastWriteTime(path, DateTime.Now.AddDays(-daysOld));
        return path;
    }

    private static string Track(int id, string name, string artist, string album, string location)
    {
        return "<key>" + id + "</key><dict><key>Track ID</key><integer>" + id + "</integer>"
            + "<key>Name</key><string>" + name + "</string><key>Total Time</key><integer>" + (181000 + id * 1000) + "</integer>"
            + (artist == null ? "" : "<key>Artist</key><string>" + artist + "</string><key>Album</key><string>" + album + "</string>")
            + (location == null ? "" : "<key>Location</key><string>" + location + "</string>") + "</dict>";
    }

    private static string Location(string path)
    {
        return new Uri(path).AbsoluteUri.Replace("file:///", "file://localhost/");
    }

    private T Field<T>(string name)
    {
        // GetField returns null for a name that doesn't exist, so a mistyped field name fails here
        // with a NullReferenceException.
        return (T)typeof(PlaylistMover).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Clicks one of the window's buttons; the dialog it opens gets the answer, then its own button is clicked.
    private void ClickAnswering(string buttonField, string dialogField, string answer, string dialogButton)
    {
        object dialog = Field<object>(dialogField);
        if (dialog is FileDialog)
        {
            ((FileDialog)dialog).FileName = answer;
        }
        else
        {
            ((FolderBrowserDialog)dialog).SelectedPath = answer;
        }
        // This is the Windows Forms timer. It ticks on the UI thread inside the modal dialog's
        // message loop while PerformClick below is still blocked. It needs the dialog to be listed
        // in Application.OpenForms with a Button carrying the caption.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            Button button = Application.OpenForms.Cast<Form>().SelectMany(open => open.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == dialogButton);
            if (button != null)
            {
                // The timer is stopped before the click so that a later tick cannot press a second
                // dialog.
                timer.Stop();
                button.PerformClick();
            }
        };
        timer.Start();
        Field<Button>(buttonField).PerformClick();
        timer.Dispose();
    }

    private DataGridView LoadPlaylist()
    {
        // The music folder is chosen before the playlist is loaded, so the load has a folder to
        // search.
        ClickAnswering("musicPathButton", "myMusicPathDialog", music, "OK");
        ClickAnswering("button_load_xml", "openFileDialog1", xml, "Open");
        return Field<DataGridView>("dataGridView1");
    }

    private DataGridView EnterTrack(int row)
    {
        DataGridView tracks = LoadPlaylist();
        // Setting the current cell enters the row. That fills reportFind and dataGridView2 with
        // the files found for the track.
        tracks.CurrentCell = tracks.Rows[row].Cells[2];
        return Field<DataGridView>("dataGridView2");
    }

    private void ChooseNewerTwiceAndExport(string format, string exportFile)
    {
        DataGridView files = EnterTrack(1);
        // The found-files grid lists oldest first, so row 1 is newerTwice.
        files.CurrentCell = files.Rows[1].Cells[1];
        Field<RadioButton>(format).Checked = true;
        ClickAnswering("go_button", "saveFileDialog1", exportFile, "Save");
    }

    [Fact]
    public void ChoosingTheMusicFolderShowsItInTheLabel()
    {
        Directory.CreateDirectory(music);
        ClickAnswering("musicPathButton", "myMusicPathDialog", music, "OK");
        Assert.Equal(music, Field<Label>("MusicPathDesc").Text);
    }

    [Fact]
    public void LoadingMarksEachTrackFoundMultipleFoundOrNotFound()
    {
        DataGridView tracks = LoadPlaylist();
        Assert.Equal(xml, Field<TextBox>("xml_file_display").Text);
        // The rows follow the playlist's order: track 0 is found by its tags, track 1 matches both
        // copies, track 2 lies outside the music folder, track 3 has no file, and track 4 is
        // found.
        Assert.Equal(new[] { "Found", "Multiple Found", "Not Found", "Not Found", "Found" },
            tracks.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value));
        Assert.Equal(Color.Yellow, tracks.Rows[1].Cells[1].Style.BackColor);
        Assert.True(tracks.Rows[1].DefaultCellStyle.Font.Bold);
        Assert.Equal(Color.PeachPuff, tracks.Rows[2].Cells[1].Style.BackColor);
        Assert.Equal(Color.PeachPuff, tracks.Rows[3].Cells[1].Style.BackColor);
    }

    [Fact]
    public void EnteringATrackShowsItAndListsTheFilesFound()
    {
        DataGridView files = EnterTrack(1);
        TextBox report = Field<TextBox>("reportFind");
        Assert.StartsWith("Twice - Duo - Pair" + Environment.NewLine + "Path on Playlist:", report.Text);
        Assert.Contains("02 Twice.mp3", report.Text);
        Assert.Equal(new[] { olderTwice, newerTwice }, files.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value));

        Field<DataGridView>("dataGridView1").CurrentCell = Field<DataGridView>("dataGridView1").Rows[3].Cells[2];
        // Without a location the report ends right after the "Path on Playlist:" line, and the
        // found-files grid is emptied.
        Assert.Equal("Ghost - Nobody - Nowhere" + Environment.NewLine + "Path on Playlist:" + Environment.NewLine, report.Text);
        Assert.Empty(files.Rows);
    }

    [Fact]
    public void EnteringAFileFoundMakesItTheDestination()
    {
        DataGridView files = EnterTrack(1);
        files.CurrentCell = files.Rows[1].Cells[1];
        Assert.Equal(newerTwice, Field<TextBox>("reportPaths").Text);
    }

    [Fact]
    public void DoubleClickingAFileFoundStartsIt()
    {
        DataGridView files = EnterTrack(1);
        files.CurrentCell = files.Rows[1].Cells[1];
        Rectangle cell = files.GetCellDisplayRectangle(1, 1, false);
        // The cursor is put over the newerTwice cell so the double-click handler resolves to that
        // cell.
        Cursor.Position = files.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
        MethodInfo doubleClick = typeof(DataGridView).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
        // Invoke wraps whatever the handler throws in a TargetInvocationException.
        Exception thrown = Assert.Throws<TargetInvocationException>(() => doubleClick.Invoke(files, new object[] { EventArgs.Empty }));
        // Mono refuses to open a document with its desktop program.
        Assert.Equal("Access denied", thrown.InnerException.Message);
    }

    [Fact]
    public void ExportingAsM3uListsTheTracksWithADestination()
    {
        string m3u = Path.Combine(folder, "Out.m3u");
        ChooseNewerTwiceAndExport("playlistFormatM3U", m3u);
        string nl = Environment.NewLine;
        // Only tracks with a destination are written, so Away and Ghost are missing. Plain has no
        // artist, which leaves its line with an empty name before " - ".
        Assert.Equal("#EXTM3U" + nl
            + "#EXTINF:181,O'Brien - Don't Stop (Live)" + nl + live + nl
            + "#EXTINF:182,Duo - Twice" + nl + newerTwice + nl
            + "#EXTINF:185, - Plain" + nl + plain + nl,
            File.ReadAllText(m3u, Encoding.GetEncoding(28591)));

        // Cancelling the next export keeps the file written.
        string written = File.ReadAllText(m3u);
        Field<RadioButton>("playlistFormatXML").Checked = true;
        // The format is switched to XML and the save is cancelled, so any write would have
        // replaced the M3U content.
        ClickAnswering("go_button", "saveFileDialog1", m3u, "Cancel");
        Assert.Equal(written, File.ReadAllText(m3u));
    }

    [Fact]
    public void ExportingAsXmlPointsTheFoundTracksAtTheirDestination()
    {
        string exported = Path.Combine(folder, "Out.xml");
        ChooseNewerTwiceAndExport("playlistFormatXML", exported);
        // In the plist each <key>Location</key> is followed directly by its <string> element,
        // which holds the value.
        string[] locations = XDocument.Load(exported).Descendants("key").Where(key => key.Value == "Location")
            .Select(key => ((XElement)key.NextNode).Value).ToArray();
        // Found tracks now point at the files on disk, and Away keeps its original location. Ghost
        // had no location, so only four appear.
        Assert.Equal(new[]
        {
            Location(live),
            Location(newerTwice),
            Location(elsewhere),
            Location(plain),
        }, locations);
    }

    [Fact]
    public void CancellingTheLoadLoadsNothingAndNothingIsExported()
    {
        ClickAnswering("button_load_xml", "openFileDialog1", xml, "Cancel");
        Assert.Empty(Field<DataGridView>("dataGridView1").Rows);
        // Nothing is loaded, so pressing Save on the export dialog writes no file.
        ClickAnswering("go_button", "saveFileDialog1", Path.Combine(folder, "Out.m3u"), "Save");
        Assert.False(File.Exists(Path.Combine(folder, "Out.m3u")));
    }
}
