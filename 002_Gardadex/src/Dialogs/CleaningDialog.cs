/*
 * Modal progress dialog that cleans the feed database. When the dialog is shown, CleanUpAsync
 * first deletes unsubscribed feeds by count and age on the calling thread. It then hands CleanUp
 * to the database thread, which deletes items feed by feed and shrinks the database. Progress and
 * status text come back through properties that marshal onto the UI thread with Invoke. Feed table
 * events stay off while the background block works and are turned back on by its control block or
 * when the form closes.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;

using Lapdog.CodeBlocks;
using Gardadex.Properties;

namespace Gardadex.Dialogs {
	/// <summary>
	/// Summary description for CleaningDialog.
	/// </summary>
	public class CleaningDialog : System.Windows.Forms.Form {
        delegate void CleanUpDelegate ();
        #region function Progress
        /// <summary>
        /// The getter reads the bar directly, while the setter posts the change to the UI thread
        /// and also rewrites the window title as a percentage.
        /// </summary>
        int Progress {
            get {
                return progressBar1.Value;
            }
            set {
                // Each property has its own lock object, so a progress post never waits on a
                // message post.
                lock ( progressLock /* critical section "PostProgressThunk" */ ){
                    if ( IsDisposed ){
                        return;
                    }
                    Invoke ( /* anonymous delegate */ new MethodInvoker ( 
                        delegate {
                            progressBar1.Value = value;
                            progressBar1.Refresh ();
                            // Integer percentage; e.g. value 3 with Maximum 4 gives 300 / 4 = 75,
                            // and the title reads "75% Cleaning Database".
                            Text = ( progressBar1.Value * 100 / progressBar1.Maximum ) + "% Cleaning Database";
					    } ) );
				} /* end of critical section "PostProgressThunk" */
            }
        }
        #endregion

        #region function ProgressMax
        /// <summary>
        /// CleanUp sets this before the first Progress write, so the title percentage divides by
        /// the feed count plus one.
        /// </summary>
        int ProgressMax {
            set {
                Invoke ( /* anonymous delegate */ new MethodInvoker ( 
                    delegate {
                        progressBar1.Maximum = value;
					} ) );
            }
        }
        #endregion

        #region function MessageLabel
        string MessageLabel {
            set {
                lock ( messageLabelLock /* critical section "PostMessageThunk" */ ){
                    // As with Progress, a message for a disposed dialog is dropped.
                    if ( IsDisposed )
                        return;
                    // Invoke blocks the worker until the UI thread has applied the text.
                    Invoke ( /* anonymous delegate */ new MethodInvoker ( 
                        delegate {
                            message_label.Text = value;
                            message_label.Refresh ();
					    } 
                    ) );
                } /* end of critical section "PostMessageThunk" */
            }
            // The getter reads the label directly and does not go through Invoke.
            get {
                return message_label.Text;
            }
        }
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Assigned by CleanUpAsync and null before that; FormClosing checks it before aborting.
        /// </summary>
        CodeBlock cleanupBlock; // a thread, a process, a task (that does the cleanup)
        /// <summary>
        /// Read by CleanUp after the feed loop; when true, the database is not compacted.
        /// </summary>
        bool stop;

        #region convience: lock objects, to prevent dead-lock;
        object stopLock = new object ();
        object progressLock = new object ();
        object messageLabelLock = new object ();
        #endregion

        public CleaningDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #region function OnShown: update in background;
        /// <summary>
        /// Cleanup starts each time the form is first shown, not in the constructor, so the window
        /// is visible while it runs.
        /// </summary>
        protected override void OnShown ( EventArgs e ) {
            base.OnShown ( e );
            CleanUpAsync ();
        }
        #endregion

        #region function CleanUpAsync
        /// <summary>
        /// The order matters: feeds are removed on this thread first, then the item cleanup is
        /// queued on the database thread.
        /// </summary>
        public void CleanUpAsync () {
            // The cleanup thread reports through Invoke, which needs a handle even when the
            // dialog is not shown.
            if ( !IsHandleCreated )
                CreateHandle ();
            // The selected feed is cleared before any feed rows are deleted.
            GardadexApp.NotifyWindow.Hide ();
            if ( GardadexApp.MainWindow != null )
                GardadexApp.MainWindow.FeedView.SelectedFeed = null;
            // Runs synchronously and touches controls directly, so it belongs on the UI thread.
            CleanUpFeeds ();

            // Turned off for the whole background cleanup; the control block below and FormClosing
            // both set it back to true.
            GardadexApp.Db.FeedsTable.EventsEnabled = false;
            // The control block handed to Invoke re-enables feed table events and closes the
            // dialog.
            cleanupBlock = GardadexApp.DbThread.New ( new BasicBlock ( 
                    delegate {
                        CleanUp ();
                    } 
                ) ).Invoke ( CodeBlock.NewControlBlock ( new BasicBlock ( 
                    delegate {
                        GardadexApp.Db.FeedsTable.EventsEnabled = true;
                        Close ();
                    } 
                ) ) );
        }
        #endregion

        #region function CleanUpFeeds
        /// <summary>
        /// Deletes only feeds with allow_updates = 0. It first trims them to a maximum count and
        /// then removes those not updated since a cutoff. The deletions are committed once at the
        /// end.
        /// </summary>
        void CleanUpFeeds () {
            progressBar1.Value = 0;

            bool has_max = Settings.Default.Cleanup_HasMaxFeeds;
            bool delete_old = Settings.Default.Cleanup_DeleteOldFeeds;

            if ( has_max || delete_old ) {
                message_label.Text = "Removing old feeds...";
                Refresh ();

                // Sorted by updated ascending, so lower indexes are the oldest feeds; both passes
                // delete from the front.
                DataRow[] drows = GardadexApp.Db.FeedsTable.Select ( "allow_updates = 0", "updated asc" );
                int i = 0;

                if ( has_max ) {
                    // Example: 12 unsubscribed feeds with a limit of 10 gives final = 2, so rows 0
                    // and 1 go. A negative or zero final deletes nothing.
                    int final = drows.Length - Settings.Default.Cleanup_MaxFeeds;
                    for ( i = 0; i < final; i++ ) {
                        // Marking the in-memory feed Deleted makes CleanUp skip it later.
                        GardadexApp.Feeds[(int)drows[i]["id"]].Deleted = true;

                        drows[i].Delete ();
                    }
                }

                // Continues from i, where the count pass stopped, or from 0 when that pass is off.
                if ( delete_old ) {
                    DateTime old_date = DateTime.Now - Settings.Default.Cleanup_DeleteFeedsOlderThan;
                    // Stops at the first row that has a date on or after the cutoff. Rows with no
                    // updated value count as old.
                    while ( i < drows.Length && ( drows[i]["updated"] == DBNull.Value || (DateTime)drows[i]["updated"] < old_date ) ) {
                        GardadexApp.Feeds[(int)drows[i]["id"]].Deleted = true;

                        drows[i].Delete ();

                        i++;
                    }
                }
            }

            // Pushes the row deletions to the database.
            GardadexApp.Db.UpdateDb ();
        }
        #endregion

        #region function CleanUp
        /// <summary>
        /// Runs on the database thread. It touches the UI only through ProgressMax, Progress and
        /// MessageLabel.
        /// </summary>
        void CleanUp () {
            List<GardadexFeed> feeds = GardadexApp.FeedsList;

            int count = 0;
            bool max_articles_enabled = Settings.Default.Cleanup_HasMaxArticles;
            bool delete_old_enabled = Settings.Default.Cleanup_DeleteOldArticles;
            bool removal_enabled = Settings.Default.Cleanup_RemoveDeletedArticles;
            bool clean_unsubscribed = Settings.Default.Cleanup_CleanUnsubscribedFeeds;

            // Uses the same filter as the cleanup loop below, so the bar's maximum matches the
            // number of steps.
            foreach ( GardadexFeed feed in feeds ) {
                if ( ( !feed.Deleted ) && ( clean_unsubscribed || feed.AllowUpdates.State ) )
                    count++;
            }

            // Example: 4 eligible feeds give Maximum 5 and a starting value of 1 (20%); after all
            // 4 feeds the value reaches 5 (100%).
            ProgressMax = count + 1;
            Progress = 1;

            // When all three article options are off, no connection is opened, and the bar stays
            // at its first step.
            if ( max_articles_enabled || delete_old_enabled || removal_enabled ) {
                SqlCeConnection conn = GardadexApp.Db.CreateConnection ();
                try {
                    SqlCeDataAdapter da = new SqlCeDataAdapter();
                    SqlCeCommand cmd = new SqlCeCommand ();
                    cmd.Connection = conn;
                    DataTable results = new DataTable ( "cleanup" );

                    // cache these values
                    int max_articles = Settings.Default.Cleanup_MaxArticles;
                    DateTime old_articles_before = DateTime.Now - Settings.Default.Cleanup_DeleteArticlesOlderThan;
                    DateTime remove_articles_before = DateTime.Now - Settings.Default.Cleanup_EraseDeletedArticlesAfter;

                    // Deleted DataRows keep only their Original version, which is why the id
                    // parameter reads DataRowVersion.Original.
                    da.DeleteCommand = conn.CreateCommand ();
                    da.DeleteCommand.CommandText = "delete from items where id = @id";
                    da.DeleteCommand.Parameters.Add ( "@id", SqlDbType.Int, 8, "id" ).SourceVersion = DataRowVersion.Original;

                    // Extra filter added to every age and count query. It can exclude unread
                    // flagged items and items with a non-empty note. The removal of
                    // already-deleted items does not use it.
                    string condition = 
                        ( Settings.Default.Cleanup_DontDeleteUnreadFlagged ? " and ( flagged = 0 or is_read = 1 ) " : "" ) + 
                        ( Settings.Default.Cleanup_DontDeleteNotes ? " and ( note is null or datalength( note ) = 0 ) " : "" );

                    foreach ( GardadexFeed feed in feeds ) {
                        if ( ( !feed.Deleted ) && ( clean_unsubscribed || feed.AllowUpdates ) ) {
                            MessageLabel = "Cleaning " + feed.Title;
                            // AllowCleanup gates only the age and count deletes; the purge of
                            // deleted items below runs for every eligible feed.
                            if ( feed.AllowCleanup ) { // delete entries that exceed maximum count
                                if ( delete_old_enabled || max_articles_enabled ) {
                                    feed.UpdateDb ();
                                    if ( delete_old_enabled ) {
                                        // Age pass: removes live items (deleted = 0, dont_delete =
                                        // 0) received before the cutoff.
                                        cmd.CommandText = string.Format ( "delete from items where feed_id = @feed_id and deleted = 0 and dont_delete = 0 {0} and received < @before",
                                            condition
                                        );
                                        cmd.Parameters.Clear ();
                                        cmd.Parameters.AddWithValue ( "@feed_id", feed.Id );
                                        cmd.Parameters.AddWithValue ( "@before", old_articles_before );
                                        cmd.ExecuteNonQuery ();
                                    }
                                    if ( max_articles_enabled ) {
                                        // The count pass runs after the age pass, so it counts
                                        // only what survived.
                                        cmd.CommandText = string.Format ( "select count(id) from items where feed_id = @feed_id and deleted = 0 and dont_delete = 0 {0}",
                                            condition
                                        );
                                        cmd.Parameters.Clear ();
                                        cmd.Parameters.AddWithValue ( "@feed_id", feed.Id );
                                        // Example: 130 matching items with a limit of 100 gives
                                        // remove = 30.
                                        int remove = (int)cmd.ExecuteScalar () - max_articles;
                                        if ( remove > 0 ) {
                                            SqlCeCommand ecmd
                                                = new SqlCeCommand (string.Format ( "select * from items where feed_id = @feed_id and deleted = 0 and dont_delete = 0 {0} order by received asc",
                                                    condition
                                                ), conn );
                                            ecmd.Parameters.AddWithValue ( "@feed_id", feed.Id );
                                            da.SelectCommand = ecmd;
                                            // Loads only the first `remove` rows, oldest received
                                            // first; da.Update then runs the delete command for
                                            // each one.
                                            da.Fill ( 0, remove, results );
                                            foreach ( DataRow tdr in results.Rows ) {
                                                tdr.Delete ();
                                            }
                                            da.Update ( results );
                                            // The same table is reused for the next feed, so it is
                                            // emptied after each update.
                                            results.Clear ();
                                            ecmd.Dispose ();
                                        }
                                    }
                                }
                            }
                            if ( removal_enabled ) {
                                // Purges items already marked deleted whose date_deleted is before
                                // the configured retention cutoff.
                                cmd.CommandText = "delete from items where feed_id = @feed_id and deleted = 1 and date_deleted < @before";
                                cmd.Parameters.Clear ();
                                cmd.Parameters.AddWithValue ( "@feed_id", feed.Id );
                                cmd.Parameters.AddWithValue ( "@before", remove_articles_before );
                                cmd.ExecuteNonQuery ();
                            }

                            // One step per eligible feed, routed back to the UI thread.
                            Progress = Progress + 1;
                        }
                    } // end foreach feeds

                    if ( stop )
                        return;

                    MessageLabel = "Compacting database...";
                    // Compaction runs only after every feed has been processed.
                    GardadexApp.Db.Engine.Shrink ();

                    Thread.Sleep ( 300 );
                } finally {
                    // The connection is disposed even when a query throws or stop causes an early
                    // return.
                    if ( conn != null )
                        conn.Dispose ();
                }
            }
        }
        #endregion

        #region function CleanUpCallback
        /// <summary>
        /// Closes the dialog on the UI thread unless the form is already disposing or disposed.
        /// </summary>
        void CleanUpCallback ( IAsyncResult result ) {
            if ( Disposing || IsDisposed )
                return;

            Invoke ( /* anonymous delegate */ new MethodInvoker ( 
                delegate {
                    Close ();
			    } ) );
        }
        #endregion

        private void stop_button_Click(object sender, System.EventArgs e) {
            // Aborts the background block before closing. Close also raises FormClosing, which
            // aborts again and re-enables feed table events.
            cleanupBlock.Abort ();
            Close ();
        }

        #region function CleaningDialog_FormClosing
        void CleaningDialog_FormClosing ( object sender, FormClosingEventArgs e ) {
            // Nothing to abort if cleanup never started. Events are re-enabled here because an
            // aborted block may not get as far as its control block.
            if ( cleanupBlock != null ) {
                cleanupBlock.Abort ();
                GardadexApp.Db.FeedsTable.EventsEnabled = true;
            }
        }
        #endregion

        #region nested
        #region function Dispose
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region function InitializeComponent
        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent ()
        {
            // The form icon comes from this resource manager, under the "$this.Icon" key.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( Gardadex.Dialogs.CleaningDialog ) );
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.stop_button = new System.Windows.Forms.Button();
            this.message_label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Gardadex.Properties.Resources.FILEDELR_16;
            this.pictureBox1.Location = new System.Drawing.Point ( 10, 0 );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size ( 304, 60 );
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.progressBar1.Location = new System.Drawing.Point ( 10, 79 );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size ( 268, 23 );
            this.progressBar1.TabIndex = 1;
            // 
            // stop_button
            // 
            this.stop_button.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.stop_button.Location = new System.Drawing.Point ( 284, 79 );
            this.stop_button.Name = "stop_button";
            this.stop_button.Size = new System.Drawing.Size ( 68, 23 );
            this.stop_button.TabIndex = 2;
            this.stop_button.Text = "Stop";
            this.stop_button.UseVisualStyleBackColor = true;
            // The Stop button and FormClosing (wired below) are the only event hooks that end
            // cleanup early.
            this.stop_button.Click += new System.EventHandler(this.stop_button_Click);
            // 
            // message_label
            // 
            this.message_label.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.message_label.Location = new System.Drawing.Point ( 10, 63 );
            this.message_label.Name = "message_label";
            this.message_label.Size = new System.Drawing.Size ( 342, 13 );
            this.message_label.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label2.Font = new System.Drawing.Font ( "Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label2.Location = new System.Drawing.Point ( 8, 106 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 344, 11 );
            this.label2.TabIndex = 4;
            this.label2.Text = "You can minimize this window to run in the background.";
            // 
            // CleaningDialog
            // 
            this.ClientSize = new System.Drawing.Size ( 362, 119 );
            this.Controls.Add ( this.label2 );
            this.Controls.Add ( this.message_label );
            this.Controls.Add ( this.stop_button );
            this.Controls.Add ( this.progressBar1 );
            this.Controls.Add ( this.pictureBox1 );
            this.Font = new System.Drawing.Font ( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject ( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.Name = "CleaningDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "0% Cleaning Database";
            // Wires the handler that aborts the background block and restores feed table events on
            // every close.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CleaningDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button stop_button;
        private System.Windows.Forms.Label message_label;
        private System.Windows.Forms.Label label2;
	}
}
