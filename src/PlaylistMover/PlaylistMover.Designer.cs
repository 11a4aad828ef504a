namespace Playlist_mover_form_end_c_sharp
{
    partial class PlaylistMover
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_load_xml = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.go_button = new System.Windows.Forms.Button();
            this.xml_file_display = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.reportFind = new System.Windows.Forms.TextBox();
            this.myMusicPathDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.musicPathButton = new System.Windows.Forms.Button();
            this.MusicPathDesc = new System.Windows.Forms.Label();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.reportPaths = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            this.playlistFormatM3U = new System.Windows.Forms.RadioButton();
            this.plFormatLabel = new System.Windows.Forms.Label();
            this.playlistFormatXML = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_load_xml
            // 
            this.button_load_xml.Location = new System.Drawing.Point(12, 37);
            this.button_load_xml.Name = "button_load_xml";
            this.button_load_xml.Size = new System.Drawing.Size(160, 23);
            this.button_load_xml.TabIndex = 0;
            this.button_load_xml.Text = "Load iTunes Playlist XML File";
            this.button_load_xml.UseVisualStyleBackColor = true;
            this.button_load_xml.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML Files|*.xml";
            // 
            // go_button
            // 
            this.go_button.Location = new System.Drawing.Point(12, 543);
            this.go_button.Name = "go_button";
            this.go_button.Size = new System.Drawing.Size(145, 23);
            this.go_button.TabIndex = 1;
            this.go_button.Text = "Export Playlist";
            this.go_button.UseVisualStyleBackColor = true;
            this.go_button.Click += new System.EventHandler(this.go_button_Click);
            // 
            // xml_file_display
            // 
            this.xml_file_display.Enabled = false;
            this.xml_file_display.Location = new System.Drawing.Point(178, 40);
            this.xml_file_display.Name = "xml_file_display";
            this.xml_file_display.Size = new System.Drawing.Size(402, 20);
            this.xml_file_display.TabIndex = 2;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 66);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(864, 239);
            this.dataGridView1.TabIndex = 3;
            // 
            // reportFind
            // 
            this.reportFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reportFind.Location = new System.Drawing.Point(12, 311);
            this.reportFind.Multiline = true;
            this.reportFind.Name = "reportFind";
            this.reportFind.ReadOnly = true;
            this.reportFind.Size = new System.Drawing.Size(864, 61);
            this.reportFind.TabIndex = 4;
            this.reportFind.TextChanged += new System.EventHandler(this.reportFind_TextChanged);
            // 
            // myMusicPathDialog
            // 
            this.myMusicPathDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // musicPathButton
            // 
            this.musicPathButton.Location = new System.Drawing.Point(12, 6);
            this.musicPathButton.Name = "musicPathButton";
            this.musicPathButton.Size = new System.Drawing.Size(90, 23);
            this.musicPathButton.TabIndex = 5;
            this.musicPathButton.Text = "Music Path";
            this.musicPathButton.UseVisualStyleBackColor = true;
            this.musicPathButton.Click += new System.EventHandler(this.musicPathButton_Click);
            // 
            // MusicPathDesc
            // 
            this.MusicPathDesc.AutoSize = true;
            this.MusicPathDesc.Location = new System.Drawing.Point(108, 15);
            this.MusicPathDesc.Name = "MusicPathDesc";
            this.MusicPathDesc.Size = new System.Drawing.Size(507, 13);
            this.MusicPathDesc.TabIndex = 6;
            this.MusicPathDesc.Text = "Defaults to Music Library, you will need to change it if your music is somewhere e" +
    "lse or on an external drive";
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(12, 378);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(864, 111);
            this.dataGridView2.TabIndex = 7;
            this.dataGridView2.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellContentDoubleClick);
            // 
            // reportPaths
            // 
            this.reportPaths.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reportPaths.BackColor = System.Drawing.SystemColors.Control;
            this.reportPaths.Location = new System.Drawing.Point(12, 495);
            this.reportPaths.Multiline = true;
            this.reportPaths.Name = "reportPaths";
            this.reportPaths.ReadOnly = true;
            this.reportPaths.Size = new System.Drawing.Size(864, 39);
            this.reportPaths.TabIndex = 8;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "XML Files|*.xml";
            // 
            // helpLink
            // 
            this.helpLink.AutoSize = true;
            this.helpLink.Location = new System.Drawing.Point(838, 16);
            this.helpLink.Name = "helpLink";
            this.helpLink.Size = new System.Drawing.Size(38, 13);
            this.helpLink.TabIndex = 9;
            this.helpLink.TabStop = true;
            this.helpLink.Text = "HELP!";
            this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLink_LinkClicked);
            // 
            // playlistFormatM3U
            // 
            this.playlistFormatM3U.AutoSize = true;
            this.playlistFormatM3U.Checked = true;
            this.playlistFormatM3U.Location = new System.Drawing.Point(107, 6);
            this.playlistFormatM3U.Name = "playlistFormatM3U";
            this.playlistFormatM3U.Size = new System.Drawing.Size(45, 17);
            this.playlistFormatM3U.TabIndex = 10;
            this.playlistFormatM3U.TabStop = true;
            this.playlistFormatM3U.Text = "m3u";
            this.playlistFormatM3U.UseVisualStyleBackColor = true;
            // 
            // plFormatLabel
            // 
            this.plFormatLabel.AutoSize = true;
            this.plFormatLabel.Location = new System.Drawing.Point(24, 8);
            this.plFormatLabel.Name = "plFormatLabel";
            this.plFormatLabel.Size = new System.Drawing.Size(77, 13);
            this.plFormatLabel.TabIndex = 11;
            this.plFormatLabel.Text = "Playlist Format:";
            // 
            // playlistFormatXML
            // 
            this.playlistFormatXML.AutoSize = true;
            this.playlistFormatXML.Location = new System.Drawing.Point(158, 6);
            this.playlistFormatXML.Name = "playlistFormatXML";
            this.playlistFormatXML.Size = new System.Drawing.Size(47, 17);
            this.playlistFormatXML.TabIndex = 12;
            this.playlistFormatXML.Text = "XML";
            this.playlistFormatXML.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.playlistFormatXML);
            this.panel1.Controls.Add(this.plFormatLabel);
            this.panel1.Controls.Add(this.playlistFormatM3U);
            this.panel1.Location = new System.Drawing.Point(163, 540);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 32);
            this.panel1.TabIndex = 13;
            // 
            // PlaylistMover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 596);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.helpLink);
            this.Controls.Add(this.reportPaths);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.MusicPathDesc);
            this.Controls.Add(this.musicPathButton);
            this.Controls.Add(this.reportFind);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.xml_file_display);
            this.Controls.Add(this.go_button);
            this.Controls.Add(this.button_load_xml);
            this.Name = "PlaylistMover";
            this.Text = "Playlist Mover";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
