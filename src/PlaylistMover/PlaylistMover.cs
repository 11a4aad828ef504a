/*
 * Loads a property-list XML music library export and tries to find where each listed track now
 * lives on this machine, using the Windows Search index. Loading fills parallel dictionaries keyed
 * by a per-track sequence number, queries the index once per track, and lists each track in the
 * top grid with a colour-coded status. Entering a top-grid row runs that track's search again and
 * lists the candidate paths in the bottom grid. Entering a bottom-grid row records that path as
 * the track's destination. Export writes the chosen destinations either as an M3U playlist or as a
 * copy of the source XML with its Location values rewritten.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;
namespace Playlist_mover_form_end_c_sharp
{
    public partial class PlaylistMover : Form
    {

        //key = index, value = path as described in the file, "" if there is none. original (stripped of file:///)
        private Dictionary<int, String> FilenameDictionary = new Dictionary<int, String>();
        //key = index, value artist name
        private Dictionary<int, String> ArtistDictionary = new Dictionary<int, String>();
        //key = index, value = album artist name
        private Dictionary<int, String> AlbumArtistDictionary = new Dictionary<int, String>();
        //key = index, value = album name
        private Dictionary<int, String> AlbumDictionary = new Dictionary<int, String>();
        //key = index, value = song name
        private Dictionary<int, String> SongDictionary = new Dictionary<int, String>();
        //key = index, value = song duration
        private Dictionary<int, String> SongDurationDictionary = new Dictionary<int, String>();
        //key = index begin, value = inted to the index of the destination pat
        private Dictionary<int, int> SelectedPathDictionary = new Dictionary<int, int>();
        //key = index for final list, path found for exporting.
        private Dictionary<int, String> DestinationPathDictionary = new Dictionary<int, String>();


        /// <summary>
        /// Row index of the top-grid row entered last. The bottom-grid handler uses it as the track
        /// key into SelectedPathDictionary and DestinationPathDictionary. That works because load
        /// adds rows in key order starting at 0.
        /// </summary>
        private int firstDataGridSelectedRow;
        /// <summary>
        /// Destination stored for the track whose top-grid row was entered last. The bottom-grid
        /// handler shows it, instead of overwriting it, when the grid has just been refilled and a
        /// non-first result had already been picked.
        /// </summary>
        private string foundPathFromGrid1;
        /// <summary>
        /// Holds the path of the loaded XML file, or the sentinel "empty". Export does nothing
        /// while it equals "empty".
        /// </summary>
        private string XmlFile
        {
            get; set;
        }
        /// <summary>
        /// Tracks whether the bottom grid was just refilled. It is 0 before any refill, 1 while
        /// dataGridView1_Cellenter is refilling it, and 2 once a bottom-grid entry counts as the
        /// user's own pick.
        /// </summary>
        private int dataGridBottomFresh = 0;
        private Button button_load_xml;
        private OpenFileDialog openFileDialog1;
        private Button go_button;
        private TextBox xml_file_display;
        private DataGridView dataGridView1;
        /// <summary>
        /// Cleared on every load. dataGridView1_Cellenter refreshes the report and the bottom grid
        /// only while this is false.
        /// </summary>
        private bool ConversionRan = false;
        private TextBox reportFind;
        private FolderBrowserDialog myMusicPathDialog;
        private Button musicPathButton;
        /// <summary>
        /// Search scope for every index query; each query puts it into SCOPE='file:...' with single
        /// quotes doubled. musicPathButton_Click replaces it.
        /// </summary>
        private String myMusicPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        private Label MusicPathDesc;
        private DataGridView dataGridView2;
        private TextBox reportPaths;
        private SaveFileDialog saveFileDialog1;
        private LinkLabel helpLink;
        private RadioButton playlistFormatM3U;
        private Label plFormatLabel;
        private RadioButton playlistFormatXML;
        private Panel panel1;

        public PlaylistMover()
        {
            InitializeComponent();
            // These CellEnter handlers drive selection. Entering a top row fills the bottom grid,
            // and entering a bottom row records the destination for that track.
            dataGridView1.CellEnter += new DataGridViewCellEventHandler(dataGridView1_Cellenter);
            dataGridView2.CellEnter += new DataGridViewCellEventHandler(dataGridView2_Cellenter);
            //Mono raises CellDoubleClick but never CellContentDoubleClick.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Attaches the same handler to CellDoubleClick, so double-click still opens a
                // result on that runtime.
                dataGridView2.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView2_CellContentDoubleClick);
            }

            // Column order is fixed. Column 0 holds the track key, which both CellEnter handlers
            // read back. The Rows.Add call in button1_Click passes its values in exactly this
            // order, and status is column 1.
            dataGridView1.Columns.Add("Index", "Index");
            dataGridView1.Columns.Add("Value", "File Status");
            dataGridView1.Columns.Add("Value", "Song Name");
            dataGridView1.Columns.Add("Value", "Artist Name");
            dataGridView1.Columns.Add("Value", "Album Name");
            dataGridView1.Columns.Add("Value", "File Path");
            dataGridView1.Columns[0].Width = 45;
            dataGridView1.Columns[1].Width = 115;
            dataGridView1.Columns[2].Width = 250;
            dataGridView1.Columns[3].Width = 250;
            dataGridView1.Columns[4].Width = 180;
            dataGridView1.Columns[5].Width = 1500;


            // Column 0 holds the key of a search result (0-based, in query order). Column 1 holds
            // its full path, which the double-click and CellEnter handlers read.
            dataGridView2.Columns.Add("Index", "Index");
            dataGridView2.Columns.Add("Value", "Destination Path");
            dataGridView2.Columns[0].Width = 45;
            dataGridView2.Columns[1].Width = 1500;

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Starts with the sentinel so Export is inert until a file is loaded.
            XmlFile = "empty";
        }

        /// <summary>
        /// Reads every track entry, then searches the index once per track to set its status and
        /// default destination. Opening the file is the only step the user must do before
        /// exporting.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Debug.WriteLine("XML Load Button Clicked");
            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Must run before parsing. Dictionary.Add throws on a key left over from a
                // previous load, and SelectedPathDictionary has to start empty for the "Multiple
                // Found" default below.
                ClearDictionarys();
                ConversionRan = false;
                XmlFile = openFileDialog1.FileName;
                xml_file_display.Text = XmlFile;

                //start
                XDocument xdoc = XDocument.Load(XmlFile);
                Debug.WriteLine("XML Loaded");
                //plist (root node)
                //<dict>
                //  <key>Major Version</key>
                //  <integer>1</integer>
                //  <key>Minor Version</key>
                //  <integer>1</integer>
                XElement processing_root = xdoc.XPathSelectElement("/plist");
                            //moving on to tracks
                            //<dict>
                string tracksPath = "dict/dict/dict";
                //dict (for each)
                
                        //<key>Track ID</key>
                        //<integer>28839</integer>
                        //<key>Name</key>
                        //<string>#714</string>
                        //<key>Artist</key>
                        //<string>Scooter</string>
                        //<key>Album Artist</key>
                        //<string>Scooter</string>
                        //<key>Album</key>
                        //<string>Two Rebels</string>
                        //<key>Location</key>
                string filenameDictionaryPath = "key[text()='Location']/following-sibling::*[position()=1][name()='string']";
                // Each pattern takes the element right after the named key, but only if it is a
                // <string>. If the key is missing, or its value has another element type, there is
                // no match and the field becomes "".
                string artistDictionaryPath = "key[text()='Artist']/following-sibling::*[position()=1][name()='string']";
                string albumArtistDictionaryPath = "key[text()='Album Artist']/following-sibling::*[position()=1][name()='string']";
                string albumDictionaryPath = "key[text()='Album']/following-sibling::*[position()=1][name()='string']";
                string songDictionaryPath = "key[text()='Name']/following-sibling::*[position()=1][name()='string']";
                // Total Time must be an <integer>. Its value is in milliseconds, and the M3U
                // export divides it by 1000.
                string songDurationDictionaryPath = "key[text()='Total Time']/following-sibling::*[position()=1][name()='integer']";
                // One shared key per track across all six dictionaries, so every field of a track
                // can be looked up by the same number. It also becomes the track's top-grid row
                // index.
                int seq = 0;
                String stringFound = "";
                
                // The path "dict/dict/dict", read from /plist, selects each dictionary nested
                // three levels deep, that is each per-track dictionary. Each one yields one track.
                var collection = processing_root.XPathSelectElements(tracksPath).ToList();
                if (collection != null)
                {
                    foreach (var item in collection)
                    {
                        // Every field is added for every track, as "" when absent. That keeps the
                        // key sets identical, which the indexed lookups later on depend on.
                        stringFound = parseXpathMiddle(item, filenameDictionaryPath);
                        Debug.WriteLine("|"+stringFound+"|");
                        FilenameDictionary.Add(seq, stringFound);

                        stringFound = parseXpathMiddle(item, artistDictionaryPath);
                        Debug.WriteLine("|" + stringFound + "|");
                        ArtistDictionary.Add(seq, stringFound);

                        stringFound = parseXpathMiddle(item, albumArtistDictionaryPath);
                        Debug.WriteLine("|" + stringFound + "|");
                        AlbumArtistDictionary.Add(seq, stringFound);

                        stringFound = parseXpathMiddle(item, albumDictionaryPath);
                        Debug.WriteLine("|" + stringFound + "|");
                        AlbumDictionary.Add(seq, stringFound);

                        stringFound = parseXpathMiddle(item, songDictionaryPath);
                        Debug.WriteLine("|" + stringFound + "|");
                        SongDictionary.Add(seq, stringFound);

                        stringFound = parseXpathMiddle(item, songDurationDictionaryPath);
                        Debug.WriteLine("|" + stringFound + "|");
                        SongDurationDictionary.Add(seq, stringFound);

                        seq++;
                    }
                }
                else
                {
                    
                }

                //
                Debug.WriteLine("file " + FilenameDictionary.Count());
                Debug.WriteLine("artist " + ArtistDictionary.Count());
                Debug.WriteLine("album artist " + AlbumArtistDictionary.Count());
                Debug.WriteLine("album " + AlbumDictionary.Count());
                Debug.WriteLine("song " + SongDictionary.Count());

                // Rows are added below in key order starting at 0. That is why Rows[file_pair.Key]
                // can address the row just added when colouring it.
                dataGridView1.Rows.Clear();
                String stat = "Found";
                //start looping.
                foreach (KeyValuePair<int, String> file_pair in FilenameDictionary)
                {
                    string SearchArtistName, SearchAlbumArtistName, SearchAlbumName;
                    string SearchSongName, CompleteFilePath;
                    int FoundStatus;
                    string[] lastParts;
                    Dictionary<int, String>[] searchResults;

                    SearchArtistName = ArtistDictionary[file_pair.Key];
                    SearchAlbumArtistName = AlbumArtistDictionary[file_pair.Key];
                    SearchAlbumName = AlbumDictionary[file_pair.Key];
                    SearchSongName = SongDictionary[file_pair.Key];
                    // Turns the stored file URL into a local path, and GetLastParts then splits
                    // off the file name and up to three parent folders. An empty location stays
                    // "", which gives four empty parts, and SearchForFile then returns no results.
                    CompleteFilePath = ConvertToWindowsPath(file_pair.Value);
                    lastParts = GetLastParts(CompleteFilePath);
                    // Only element [0] is used. Its keys run 0..n-1 in the order the index
                    // returned the hits.
                    searchResults = SearchForFile(SearchArtistName,SearchAlbumArtistName,SearchAlbumName,SearchSongName,lastParts[0],lastParts[1],lastParts[2],lastParts[3]);
                    Dictionary<int, String> results = searchResults[0];
                    // Status comes from how many hits there were. Key 1 present means two or more
                    // hits (2), key 0 alone means exactly one (1), and no keys means none (0). For
                    // example, three hits with keys 0, 1 and 2 give status 2.
                    if (results.ContainsKey(1))
                    {
                        FoundStatus = 2;
                    }
                    else if (results.ContainsKey(0))
                    {
                        FoundStatus = 1;
                    }
                    else
                    {
                        FoundStatus = 0;
                    }
                    //checks to see if we should add to a dictionary of found paths or not.
                    if (FoundStatus == 0)
                    {
                        stat = "Not Found";
                        // SelectedPathDictionary stores 0 for no choice, or the result key plus 1
                        // for a chosen result. An empty destination makes the M3U export skip the
                        // track and leaves its XML Location unchanged.
                        SelectedPathDictionary[file_pair.Key] = 0;
                        DestinationPathDictionary[file_pair.Key] = "";
                    }
                    else if (FoundStatus == 1)
                    {
                        stat = "Found";
                        SelectedPathDictionary[file_pair.Key] = 1;
                        DestinationPathDictionary[file_pair.Key] = results[0];
                    }
                    else if(FoundStatus == 2)
                    {
                        stat = "Multiple Found";
                        // The first (oldest-modified) result becomes the default only when no
                        // choice is recorded yet for this key.
                        if (!SelectedPathDictionary.ContainsKey(file_pair.Key))
                        {
                            SelectedPathDictionary[file_pair.Key] = 1;
                            DestinationPathDictionary[file_pair.Key] = results[0];
                        }
                        else
                        {

                        }
                    }
                    // Values follow the constructor's column order. Column 0 gets the track key,
                    // which the CellEnter handler reads instead of the row index.
                    dataGridView1.Rows.Add(file_pair.Key, stat, SearchSongName, SearchArtistName, SearchAlbumName,CompleteFilePath);
                    //set up the color coding for the finished results.
                    if (FoundStatus == 0)
                    {
                        // Not-found rows are marked by their status cell only.
                        dataGridView1.Rows[file_pair.Key].Cells[1].Style.BackColor = Color.PeachPuff;
                    }
                    if (FoundStatus == 2)
                    {
                        // Multiple-hit rows get a highlighted status cell and a bold row so the
                        // user knows to review the choice.
                        dataGridView1.Rows[file_pair.Key].Cells[1].Style.BackColor = Color.Yellow;
                        DataGridViewCellStyle s = new DataGridViewCellStyle();
                        s.Font = new Font("Calabri", 8.25f, FontStyle.Bold);
                        dataGridView1.Rows[file_pair.Key].DefaultCellStyle = s;
                    }
                }

                Debug.WriteLine("end");
            }
            else
            {
                // Cancelling resets the sentinel. Export then does nothing until another file is
                // loaded, even though the dictionaries still hold the earlier data.
                XmlFile = "empty";
            }
            // Writes the dialog result to the console.
            Console.WriteLine(result); // <-- For debugging use.
        }

        /// <summary>
        /// Writes the chosen destinations in the selected format. It needs a loaded file, and it
        /// relies on every track key being present in DestinationPathDictionary and
        /// SongDurationDictionary, which a load guarantees.
        /// </summary>
        private void go_button_Click(object sender, EventArgs e)
        {
            if (XmlFile != "empty")
            {
                // m3u is the default and starts checked. The two radio buttons share panel1, so
                // only one can be checked at a time.
                string PlFormat = "m3u";
                if (playlistFormatM3U.Checked == true) {
                    PlFormat = "m3u";
                }
                else if(playlistFormatXML.Checked == true)
                {
                    PlFormat = "xml";
                }
                //export PlayList
                saveFileDialog1.Title = "Save an XML Playlist File";
                // The save dialog's filter is switched to match the chosen format.
                if(PlFormat == "m3u"){
                    saveFileDialog1.Filter = "M3U Playlist|*.m3u";
                }else if(PlFormat == "xml"){
                    saveFileDialog1.Filter = "XML Document|*.xml";
                }
                DialogResult result = saveFileDialog1.ShowDialog();

                // Cancelling the dialog gives "". The playlist is still built, but the write steps
                // check for "" and write nothing.
                String myExportFile = result == DialogResult.OK ? saveFileDialog1.FileName : "";
                // Reads the source file again from disk and rewrites its Location text in memory.
                // Only the new file is saved; the source is left as it was.
                if (PlFormat == "xml") {
                    XDocument xdoc = XDocument.Load(XmlFile);
                    XElement processing_root = xdoc.XPathSelectElement("/plist");
                    // The same Location selection as in load, but starting from /plist and going
                    // down through the per-track dictionaries in one pattern.
                    string myLocationNode = "dict/dict/dict/key[text()='Location']/following-sibling::*[position()=1][name()='string']";
                    // For each track, every Location element is scanned and its text compared with
                    // the raw URL stored at load. Every element whose text matches is rewritten,
                    // so duplicate locations all get this track's destination. The work is tracks
                    // multiplied by locations.
                    foreach (KeyValuePair<int, String> file_pair in FilenameDictionary)
                    {
                        var collection = processing_root.XPathSelectElements(myLocationNode).ToList();
                        if (collection != null)
                        {
                            foreach (var item in collection)
                            {
                                //get node value to check if it's the one we're looking for.
                                String f = ((XText)item.FirstNode).Value;
                                // The string element's first child is its text node. ReplaceWith
                                // swaps that node for a new text node holding the converted URL.
                                XNode myReplace = item.FirstNode;
                                if (f == file_pair.Value)
                                {
                                    if (DestinationPathDictionary.ContainsKey(file_pair.Key))
                                    {
                                        // Tracks with no destination ("") or with a bare "\" keep
                                        // their original Location.
                                        if (DestinationPathDictionary[file_pair.Key] != "" && DestinationPathDictionary[file_pair.Key] != "\\")
                                        {
                                            String newValue = ConvertToItunesPath(DestinationPathDictionary[file_pair.Key]);
                                            myReplace.ReplaceWith(newValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (myExportFile != "")
                    {
                        xdoc.Save(myExportFile);
                    }
                }
                else
                {
                    // Builds an extended M3U. It starts with a header line, then each resolved
                    // track adds "#EXTINF:<seconds>,<artist> - <title>" followed by its path on
                    // the next line.
                    String m3uString = "";
                    m3uString+="#EXTM3U";
                    m3uString+=Environment.NewLine;
                    foreach (KeyValuePair<int, String> file_pair in FilenameDictionary)
                    {
                        // Skips tracks whose destination is empty, which is how not-found tracks
                        // are left out of the playlist.
                        if(DestinationPathDictionary[file_pair.Key] == ""){
                            continue;
                        }
                        m3uString+="#EXTINF:";
                        Debug.WriteLine("duration: "+SongDurationDictionary[file_pair.Key]);

                        int duration;
                        // Milliseconds are turned into whole seconds by integer division, so
                        // "215893" gives 215. A missing duration becomes 10.
                        if(SongDurationDictionary[file_pair.Key] != ""){
                            duration = Convert.ToInt32(SongDurationDictionary[file_pair.Key]);
                            duration /= 1000;
                        }else{
                            duration = 10;
                        }                        
                        m3uString += duration.ToString()+",";
                        m3uString+= ArtistDictionary[file_pair.Key]+" - "+SongDictionary[file_pair.Key];
                        m3uString+=Environment.NewLine;
                        m3uString+=DestinationPathDictionary[file_pair.Key];
                        m3uString+=Environment.NewLine;
                    }
                    Debug.WriteLine(m3uString);

                    // The extension check is case-sensitive. ".m3u8" is written with
                    // WriteAllText's default UTF-8. Any other extension, including ".m3u", is
                    // written with code page 28591.
                    String ext = Path.GetExtension(myExportFile);
                    Debug.WriteLine("EXT: "+ext);
                    if (myExportFile != "")
                    {
                        if(ext == ".m3u8") {
                            File.WriteAllText(myExportFile, m3uString);
                        }else {
                            File.WriteAllText(myExportFile, m3uString, Encoding.GetEncoding(28591));
                        }
                    }
                }
                Debug.WriteLine("go");
            }
        }
        private void dataGridView1_Cellclick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Fires on every cell entry, including the ones caused by programmatic row adds during
        /// load. The guards below skip rows that do not yet hold a value.
        /// </summary>
        private void dataGridView1_Cellenter(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            int indexNumber = dgv.CurrentCell.RowIndex;
            //update the global definition of what the first data grid's row number is.
            firstDataGridSelectedRow = indexNumber;
            //find the index number in the associative array.
            if (dataGridView1.Rows[indexNumber].Cells[0].Value == null)
            {
                ////panic, the row has no values yet
                return;
            }
            // The track key is read from column 0, while firstDataGridSelectedRow above keeps the
            // raw row index.
            String datagridInfo = dataGridView1.Rows[indexNumber].Cells[0].Value.ToString();
            indexNumber = Convert.ToInt32(datagridInfo);
            if(!ArtistDictionary.ContainsKey(indexNumber))
            {
                ////panic
                return;
            }
            else if (ConversionRan == false)
            {
                //update the text box.
                reportFind.Text = SongDictionary[indexNumber] + " - " + ArtistDictionary[indexNumber] + " - " + AlbumDictionary[indexNumber] + Environment.NewLine;
                //construct query
                string CompleteFilePath = ConvertToWindowsPath(FilenameDictionary[indexNumber]);

                string SearchArtistName = ArtistDictionary[indexNumber];
                string SearchAlbumName = AlbumDictionary[indexNumber];
                //*******supporting album artist saves a lot of worthless results with music artsits with a lot of collaborations and remixes
                string SearchAlbumArtistName = AlbumArtistDictionary[indexNumber];
                string SearchSongName = SongDictionary[indexNumber];

                reportFind.Text += "Path on Playlist:" + CompleteFilePath + Environment.NewLine;

                String[] lastParts = GetLastParts(CompleteFilePath);

                Debug.WriteLine(lastParts[0] + " - " + lastParts[1] + " - " + lastParts[2]);

                // Runs the same search as load again, so the bottom grid reflects the index and
                // the music path as they are now. The result can differ from the status shown at
                // load.
                Dictionary<int, String>[] results = SearchForFile(SearchArtistName,SearchAlbumArtistName,SearchAlbumName,SearchSongName,lastParts[0],lastParts[1],lastParts[2],lastParts[3]);
                Dictionary<int, String> tableResults = results[0];

                //see if the result needs to be automatically selected in dataGridView2
                if (SelectedPathDictionary.ContainsKey(indexNumber))
                {
                    if (DestinationPathDictionary.ContainsKey(indexNumber))
                    {
                        foundPathFromGrid1 = DestinationPathDictionary[indexNumber];
                    }
                }

                // Set to 1 before refilling because adding rows moves the current cell and fires
                // dataGridView2_Cellenter. In that state the handler takes the "fresh" branch and
                // does not count the automatic entry as a user pick.
                dataGridBottomFresh = 1;
                dataGridView2.Rows.Clear();
                foreach (KeyValuePair<int, String> res in tableResults)
                {
                    dataGridView2.Rows.Add(res.Key, res.Value);
                }

                // From here on, bottom-grid entries count as deliberate choices.
                dataGridBottomFresh = 2;
            }
            else
            {
            }
        }

        /// <summary>
        /// Double-clicking a result opens it with its associated program. With Shift held, Explorer
        /// opens with the file selected instead.
        /// </summary>
        private void dataGridView2_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // The row comes from the grid's current cell, not from the event arguments. Column 1
            // of that row must hold a path.
            int indexNumber = dgv.CurrentCell.RowIndex;
            Debug.WriteLine("Double Click: "+indexNumber);
            //launch music
            String pathLook = dataGridView2.Rows[indexNumber].Cells[1].Value.ToString();

            if (Control.ModifierKeys == Keys.Shift)
            {
                Process.Start("explorer.exe", "/select," + pathLook);
            }
            else
            {
                // Start the child process.
                Process p = Process.Start(pathLook);
            }
        }

        private void dataGridView2_Cellenter(object sender, EventArgs e)
        {

            DataGridView dgv = sender as DataGridView;
            int indexNumber = dgv.CurrentCell.RowIndex;
            if (dataGridView2.Rows[indexNumber].Cells[0].Value == null)
            {
                ////panic, the row has no values yet
                return;
            }
            String datagridInfo = dataGridView2.Rows[indexNumber].Cells[0].Value.ToString();
            // From here on, indexNumber is the result key from column 0, not the row index.
            indexNumber = Convert.ToInt32(datagridInfo);
            if (SelectedPathDictionary.ContainsKey(1) == false)
            {
                //update the selected path output dictionary
                SelectedPathDictionary[firstDataGridSelectedRow] = indexNumber + 1;
            }
            else
            {
            }
            //display the info.
            string bottomOfDataGrid = "";
            // A deliberate pick: the entered row's path becomes the destination of the
            // last-entered top-grid track.
            if (dataGridBottomFresh == 2)
            {
                Debug.WriteLine("not fresh");
                bottomOfDataGrid = dataGridView2.Rows[indexNumber].Cells[1].Value.ToString();
                //update the selected path output dictionary
                SelectedPathDictionary[firstDataGridSelectedRow] = indexNumber + 1;

                DestinationPathDictionary[firstDataGridSelectedRow] = bottomOfDataGrid;
            }
            else
            {
                Debug.WriteLine("fresh - no volition on the keys " + dataGridBottomFresh);
                //chek if this click should use the path from first datagrid.
                int DestId = SelectedPathDictionary[firstDataGridSelectedRow];
                if (DestId > 1)
                {

                    Debug.WriteLine("dg path id " + DestId + " current row = " + indexNumber + "p ");
                    bottomOfDataGrid = foundPathFromGrid1;
                }
                else
                {
                    Debug.WriteLine("forced default change");
                    // Otherwise the refill's automatic entry makes the entered row, normally the
                    // first result, the destination.
                    bottomOfDataGrid = dataGridView2.Rows[indexNumber].Cells[1].Value.ToString();
                    DestinationPathDictionary[firstDataGridSelectedRow] = bottomOfDataGrid;
                }
            }
            reportPaths.Text = bottomOfDataGrid;
            dataGridBottomFresh = 2;
        }

        /// <summary>
        /// Runs a series of index queries and stops at the first that returns hits. The first query
        /// uses file name, title, artist or album artist, and album. Fallbacks then match the path
        /// tail three, two and one folders deep, then the file name alone, and finally the title
        /// and artists without the file name. Each step runs only if the earlier ones returned
        /// nothing, and a folder step is skipped when that folder part is "".
        /// </summary>
        private Dictionary<int, String>[] SearchForFile(string artistName, string albumArtistName, string albumName, string songName, string fileName, string immediateParentFolderPart, string parentFolderPart, string parentParentFolderPart)
        {
            int SearchStatus = 0;
            String SearchQuery;
            String SongFileName, ImmediateParentFolder, ParentFolder, ParentParentFolder;
            // Path parts only have single quotes doubled, because they sit inside '...' literals
            // in the SQL.
            SongFileName = EscapeQuotes(fileName);
            ImmediateParentFolder = EscapeQuotes(immediateParentFolderPart);
            ParentFolder = EscapeQuotes(parentFolderPart);
            ParentParentFolder = EscapeQuotes(parentParentFolderPart);
            string musicScope = EscapeQuotes(myMusicPath);
            Dictionary<int, string> query_results = new Dictionary<int, string>();

            // No file name means nothing is queried and the result is empty, which load shows as
            // "Not Found".
            if(SongFileName == "" || SongFileName == "/")
            {
                Dictionary<int,string> emptyResult = new Dictionary<int,string>();
                Dictionary<int, String>[] b = new Dictionary<int, String>[2];
                b[0] = query_results;
                b[1] = emptyResult;
                return b;

            }
            //remove quotes and brackets for query.
            songName = AQSEscape(songName);
            artistName = AQSEscape(artistName);
            albumArtistName = AQSEscape(albumArtistName);
            albumName = AQSEscape(albumName);
            string artistAddBit;
            string albumArtistAddBit;
            if(artistName != ""){
                // Both the artist and the album artist are matched against the same
                // System.Music.Artist property, joined below with OR.
                artistAddBit = @"CONTAINS(""System.Music.Artist"",'"""+artistName+@"""',1033)";
            }else{
                artistAddBit = "";
            }
            if(albumArtistName != ""){
                albumArtistAddBit = @"CONTAINS(""System.Music.Artist"",'"""+albumArtistName+@"""',1033)";
            }else{
                albumArtistAddBit = "";
            }
            string orSepereator;
            if(albumArtistAddBit != "" && artistAddBit != "")
            {
                orSepereator = " OR ";
            }
            else{
                orSepereator = "";
            }
            string openParen;
            string closeParen;
            // With no artist terms the inner group is left out entirely, so no empty "AND ()" is
            // produced.
            if(albumArtistAddBit == "" && artistAddBit == ""){
                openParen = "";
                closeParen = "";
            }
            else{
                openParen = " AND (";
                closeParen = ")";
            }
            string albumAddBit;
            if(albumName != "")
            {
                albumAddBit = @" AND CONTAINS(""System.Music.AlbumTitle"",'"""+albumName+@"""',1033)";
            }
            else{
                albumAddBit = "";
            }

                // Artist "A", album artist "" and album "B" give: AND (CONTAINS(Title,'"song"')
                // AND (CONTAINS(Artist,'"A"')) AND CONTAINS(AlbumTitle,'"B"')). This first query
                // also requires music kind and a matching file name.
                SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:"+musicScope+"'" +
                              @" AND CONTAINS(""System.Kind"",'music',1033)"+
                              @" AND CONTAINS(""System.Filename"",'""" + SongFileName + @"""',1033)"+
                              " AND (CONTAINS(\"System.Title\",'\"" + songName + "\"',1033)" + openParen + artistAddBit + orSepereator + albumArtistAddBit + closeParen + albumAddBit + ")";
                Debug.WriteLine(SearchQuery);
                query_results = FileSearchDatabaseQuery(SearchQuery);
            //the song filename search went nowhere, triple album combo
            if (query_results.Count==0)
            {
                if (ParentParentFolder != "")
                {
                    // Matches the path tail as a phrase in System.ItemPathDisplay. For example,
                    // C:\Music\Artist\Album\Disc 1\01 x.mp3 becomes Artist\Album\Disc 1\01 x.mp3,
                    // which finds the file under a different root folder.
                    string threeDeepPath = ParentParentFolder + @"\" + ParentFolder + @"\" + ImmediateParentFolder + @"\" + SongFileName;
                    SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:" + musicScope + "'" + @" AND CONTAINS(""System.ItemPathDisplay"",'""" + threeDeepPath + @"""',1033)";
                    query_results = FileSearchDatabaseQuery(SearchQuery);
                }
                //same thing but with the double combo
                if (query_results.Count == 0)
                {
                    if (ParentFolder != "")
                    {
                        string twoDeepPath = ParentFolder + @"\" + ImmediateParentFolder + @"\" + SongFileName;
                        Debug.WriteLine(@"|going 2 deep|");
                        SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:" + musicScope + "'" + @" AND CONTAINS(""System.ItemPathDisplay"",'""" + twoDeepPath + @"""',1033)";
                        query_results = FileSearchDatabaseQuery(SearchQuery);
                    }
                    //same thing albumartist/filename
                    if (query_results.Count == 0)
                    {
                        if (ImmediateParentFolder != "")
                        {
                            Debug.WriteLine(@"|going 1 deep|");
                            string oneDeepPath = ImmediateParentFolder + @"\" + SongFileName;
                            SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:" + musicScope + "'" + @" AND CONTAINS(""System.ItemPathDisplay"",'""" + oneDeepPath + @"""',1033)";
                            query_results = FileSearchDatabaseQuery(SearchQuery);
                        }
                        //seach with filename only
                        if (query_results.Count == 0)
                        {
                            //filename
                            if (SongFileName != "" && SongFileName != "/")
                            {
                                Debug.WriteLine(@"|going 0 deep| file=" + SongFileName);
                                // Matches the file name anywhere under the scope, with no kind or
                                // metadata filter.
                                SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:" + musicScope + "'" + @" AND CONTAINS(""System.Filename"",'""" + SongFileName + @"""',1033)";
                                query_results = FileSearchDatabaseQuery(SearchQuery);
                            }
                            if (query_results.Count == 0)
                            {
                                //seach again, with songname and no artist
                                SearchQuery = @"SELECT System.ItemPathDisplay, System.FileName FROM SystemIndex WHERE SCOPE='file:" + musicScope + "'" +
                                              @" AND CONTAINS(""System.Kind"",'music',1033)" +
                                              " AND (CONTAINS(\"System.Title\",'\"" + songName + "\"',1033)" + openParen + artistAddBit + orSepereator + albumArtistAddBit + closeParen + albumAddBit + ")";
                                Debug.WriteLine(SearchQuery);
                                query_results = FileSearchDatabaseQuery(SearchQuery);
                            }
                            else { SearchStatus = 0; }
                        }
                        else { SearchStatus = 1; }
                    } else { SearchStatus = 2; }
                } else{SearchStatus = 3;}
            }else{SearchStatus = 99;}
            // The second dictionary is always empty. Callers read only element [0].
            Dictionary<int, String> EmptyDictionary= new Dictionary<int,string>();
            Dictionary<int, String>[] a = new Dictionary<int, String>[2];
            a[0] = query_results;
            a[1]=EmptyDictionary;
            return a;
        }

        private string EscapeQuotes(string value)
        {
            // Doubles single quotes so a value stays inside a SQL '...' literal. For example,
            // Don't becomes Don''t.
            return value.Replace("'", "''");
        }

        private string prefixIfStartsWith(string value,string start)
        {
            // An index of 0 means the value starts with start, and "q " is then put in front. An
            // empty value gives -1 and is returned unchanged.
            if(value.IndexOf(start) == 0)
            {
                value = "q "+value;
            }
            return value;
        }

        private string AQSEscape(string partOfQuer)
        {
            // The checks run in order on the already-prefixed value. "(Intro) It's" becomes "q
            // (Intro) It''s", and a value starting with "(" then no longer starts with "[" or "-".
            partOfQuer = prefixIfStartsWith(partOfQuer, "(");
            partOfQuer = prefixIfStartsWith(partOfQuer, "[");
            partOfQuer = prefixIfStartsWith(partOfQuer, "-");
            partOfQuer = partOfQuer.Replace("'", "''");
            // Double quotes are doubled because the term is wrapped in "..." inside the literal.
            // For example, say "hi" becomes say ""hi"".
            partOfQuer = partOfQuer.Replace("\"", "\"\"");
            return partOfQuer;
        }

        /// <summary>
        /// Opens a new OLE DB connection to the Windows Search provider for each call. It appends
        /// an ascending ORDER BY System.DateModified and collects column 0 (System.ItemPathDisplay)
        /// under keys 0..n-1. Key 0, the oldest-modified hit, becomes load's default destination.
        /// </summary>
        private Dictionary<int,string> FileSearchDatabaseQuery(string query)
        {
            Dictionary<int, string> dat = new Dictionary<int, string>();
            string connectionString = @"Provider=Search.CollatorDSO;Extended Properties=""Application=Windows""";
            OleDbConnection conn = new OleDbConnection(connectionString);
            int seq = 0;
            query = query + @" ORDER BY System.DateModified";
            OleDbCommand command = new OleDbCommand(query, conn);
            conn.Open();
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                dat.Add(seq, reader.GetString(0) );
                seq++;
            }
            conn.Close();

            return dat;
        }

        /// <summary>
        /// Clears all eight track dictionaries. The caller ignores the returned true.
        /// </summary>
        private bool ClearDictionarys()
        {
            FilenameDictionary.Clear();
            ArtistDictionary.Clear();
            AlbumArtistDictionary.Clear();
            AlbumDictionary.Clear();
            SongDictionary.Clear();
            SongDurationDictionary.Clear();
            SelectedPathDictionary.Clear();
            DestinationPathDictionary.Clear();
            return true;
        }

        private String ConvertToWindowsPath(String PathString)
        {
            // An empty location is returned as it is, because the Uri constructor does not accept
            // an empty string.
            if (PathString == "")
            {
                return PathString;
            }
            Uri uri = new Uri(PathString);
            // LocalPath turns the URL into a local path and decodes escapes such as %20.
            PathString = uri.LocalPath;
            string needle = "\\\\localhost\\";
            if(PathString.IndexOf(needle) >= 0)
            {
                // Removes the first "\\localhost\" prefix, so \\localhost\C:\Music\x.mp3 becomes
                // C:\Music\x.mp3. The "\?\" removal below also affects only its first occurrence.
                PathString = PathString.Remove(PathString.IndexOf(needle), needle.Length);
            }
            needle = "\\?\\";
            if (PathString.IndexOf(needle) >= 0)
            {
                PathString = PathString.Remove(PathString.IndexOf(needle), needle.Length);
            }
            return PathString;
        }

        private String ConvertToItunesPath(String PathString)
        {
            Debug.WriteLine("PT: " + PathString);
            Uri uri = new Uri(PathString);
            PathString = uri.AbsoluteUri;
            PathString = PathString.Replace("file:///", "file://localhost/");
            return PathString;
        }

        private String[] GetLastParts(String PathString)
        {
            String[] result ;
            String[] split = { @"\", "/" };
            // Splits on both separators and drops empty pieces, so doubled or trailing slashes add
            // no parts.
            result = PathString.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
            String filename;
            String immediateParentFolderPart;
            String parentFolderPart;
            String parentParentFolderPart;

            int pc = result.Length;
            if(pc >= 1)
            {
                filename = result[pc - 1];
            }
            else
            {
                filename = "";
            }
            if(pc >= 2)
            {
                immediateParentFolderPart = result[pc - 2];
            }else
            {
                immediateParentFolderPart = "";
            }
            if (pc >= 3)
            {
                parentFolderPart = result[pc - 3];
            }
            else
            {
                parentFolderPart = "";
            }
            if (pc >= 4)
            {
                parentParentFolderPart = result[pc - 4];
            }
            else
            {
                parentParentFolderPart = "";
            }
            // Always four entries, which callers index 0 to 3. For example,
            // C:\Music\Artist\Album\song.mp3 gives song.mp3, Album, Artist, Music, and a one-part
            // path gives the file name followed by three "".
            String[] b = { filename, immediateParentFolderPart, parentFolderPart, parentParentFolderPart };
            return b;
        }

        /// <summary>
        /// Adds the text of each match to SourcePath under keys 0, 1, 2 and so on. Add throws if
        /// SourcePath already holds those keys.
        /// </summary>
        private Dictionary<int, String> parseXpath(XElement begin, Dictionary<int, String> SourcePath, String LocationPath)
        {
            int seq = 0;
            String stringFound = "";
            var collection = begin.XPathSelectElements(LocationPath).ToList();
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    stringFound = ((XText)item.FirstNode).Value;
                    Debug.WriteLine(stringFound);
                    SourcePath.Add(seq, stringFound);
                    seq++;
                }
            }
            else
            {
                SourcePath.Add(seq, "none");
            }

            return SourcePath;
        }

        /// <summary>
        /// Returns the text of the last matching element, or "" when nothing matches. Load's
        /// patterns match at most one element per track dictionary.
        /// </summary>
        private string parseXpathMiddle(XElement begin, string LocationPath)
        {
            String stringFound = "";
            var collection = begin.XPathSelectElements(LocationPath).ToList();
            if (collection != null)
            {
                foreach (var item in collection)
                {
                    stringFound = ((XText)item.FirstNode).Value;
                    Debug.WriteLine(stringFound);
                }
            }
            else
            {
                stringFound = "none";
            }

            return stringFound;
        }

        private void reportFind_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Changes the scope of later searches only. Statuses from the last load are not
        /// recomputed, but entering a top-grid row searches again with the new scope.
        /// </summary>
        private void musicPathButton_Click(object sender, EventArgs e)
        {
            Debug.WriteLine("My Music Load Button Clicked");
            DialogResult result = myMusicPathDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                myMusicPath = myMusicPathDialog.SelectedPath;
                MusicPathDesc.Text = myMusicPath;
            }
        }

        private void helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Resolved against the process's current working directory, which need not be the
            // executable's folder. The file is opened with its associated program.
            string dir = Environment.CurrentDirectory+"\\help.htm";

            Debug.WriteLine(dir);
            // Start the child process.
            Process p = Process.Start(dir);
        }
    }
}
