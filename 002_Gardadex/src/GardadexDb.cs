/*
 * Wraps a SQL Server Compact database file holding feeds, their items, watchwords and site icons.
 * The constructor creates the folder and file when missing and builds the base tables. InitDb then
 * runs UpgradeDb, which brings a version-0 schema to version 1, and loads feeds, watchwords and
 * icons into in-memory tables through data adapters with generated commands. Callers edit
 * FeedsTable, WatchwordsSet or IconsTable and write the changes back with UpdateDb, SaveWatchwords
 * or SaveIcons. Command, Scalar and CommandAsync run SQL directly, each on a connection of its
 * own.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;

using Lapdog.CodeBlocks;
using LapDog.LiveObjects;

using RennoLor.com.Framework.Convert;

namespace Gardadex
{
	class GardadexDb : ILiveObject
	{
		/// <summary>
		/// Matches the nvarchar(256) size of the title columns in the feeds and items tables.
		/// </summary>
		public const int kMaxTitleLength = 256;
		public const int kMaxSummaryLength = 512;
		
		SynchronizationContext		context;
		object						upgradingLock = new object();
		object						databaseLock = new object();
		
		SqlCeEngine					engine;
		SqlCeDataAdapter			feedsAdapter;
		SqlCeDataAdapter			globalWatchwordsAdapter;
		SqlCeDataAdapter			localWatchwordsAdapter;
		SqlCeDataAdapter			iconsAdapter;
		DataTable					feedsTable;
		DataSet						watchwordsSet;
		DataTable					iconsTable;
		
		string						filePath;
		string						connStr;
		
		bool						encryptDb = false;
		bool						firstRun = false;
		bool						fillIcons = false;
		bool						upgrading = false;
		static System.Resources.ResourceManager resMan;
		
		public bool Upgrading { get { return upgrading; } }
		public SynchronizationContext Context
		{
			get { return context; }
		}
		
		public object DatabaseLock { get { return databaseLock; } }
		
		public string	ConnectionString
		{
			get	{ return connStr; }
		}
		
		public string	FilePath
		{
			get { return filePath; }
		}
		
		public SqlCeEngine	Engine
		{
			get { return engine; }
		}
		
		public DataTable	FeedsTable
		{
			get { return feedsTable; }
		}
		
		public DataSet		WatchwordsSet
		{
			get { return watchwordsSet; }
		}
		
		public DataTable	IconsTable
		{
			get { return iconsTable; }
		}
		
		/// <summary>
		/// The connection string must be built before the engine, because CreateDatabase and every
		/// later connection use it. Since encryptDb is false here, it always carries Encrypt =
		/// FALSE.
		/// </summary>
		public GardadexDb( string location, string fileName, string password )
		{
			filePath = location + @"\" + fileName;
			connStr = "Data Source='" + filePath + "'; LCID=1033; Password='" + password + "'; Encrypt = " + (encryptDb ? "TRUE" : "FALSE") + ";";
			engine = new SqlCeEngine( connStr );
			
			if (!Directory.Exists(location) )
				Directory.CreateDirectory(location);
			
			// Only a missing file triggers creation. The new database gets the base tables with an
			// empty version table, so InitDb's upgrade step still runs on it.
			if (!File.Exists(filePath))
			{
				firstRun = true;
				engine.CreateDatabase();
				CreateTables();
			}
			InitDb();
		}
		
		void DbThreadStart()
		{
		}
		
		/// <summary>
		/// Builds the version-0 schema: version, feeds and items. Deleting a feed cascades to its
		/// items. The link index serves lookups of items by link.
		/// </summary>
		void CreateTables()
		{
			CreateTable("version",
				@"
				version int primary key");
				
			CreateTable("feeds",
				@"
				id int identity(1,1) primary key,
				url nvarchar(512) unique not null,
				title nvarchar(256),
				link nvarchar(512),
				description ntext,
				added datetime,
				updated datetime,
				format smallint,
				site_icon image,
				allow_updates bit,
				email_notification bit,
				daily_digest bit,
				weekly_digest bit");
				
			CreateTable("items",
				@"
				id int identity(1,1) primary key,
				feed_id int not null references feeds(id) on delete cascade,
				title nvarchar(256),
				link nvarchar(512),
				description ntext,
				author nvarchar(128),
				received datetime,
				published datetime,
				first_read datetime,
				last_read datetime,
				is_new bit,
				is_read bit,
				flagged bit,
				deleted bit,
				notified bit");
				
			Command("create index link_idx on items(link)");
		}
		
		/// <summary>
		/// A failed first attempt to open the connection is retried once; a second SqlCeException
		/// propagates to the caller.
		/// </summary>
		void UpgradeDb()
		{
			SqlCeConnection connection;
			try
			{
				connection = CreateConnection();
			}
			catch (SqlCeException)
			{
				connection = CreateConnection();
			}
			
			using (SqlCeConnection conn = connection)
			{
				SqlCeCommand cmd = new SqlCeCommand();
				cmd.Connection = conn;
				long version = 0;
				
				cmd.CommandText = "select max(version) from version";
				// max over an empty version table returns DBNull, so a fresh or never-upgraded
				// database reads as version 0.
				object objVersion = cmd.ExecuteScalar();
				if (objVersion != DBNull.Value)
					version = System.Convert.ToInt64(objVersion);
					
				if (version == 0)
				{
					// Exposed through Upgrading so other code can tell that the schema migration
					// has started.
					upgrading = true;
					
					CodeBlock.NewControlBlock( new BasicBlock(
					() => {
						// On a real upgrade, as opposed to a newly created file, the feed list's
						// empty-list text shows an upgrade notice. The settings are also reset,
						// with old-article cleanup turned off.
						if (!firstRun)
						{
							if (GardadexApp.MainWindow != null && GardadexApp.MainWindow.FeedView != null)
							{
								GardadexApp.MainWindow.FeedView.ListViewer.NoItemsText = "FeedBeast is upgrading your feed database. Your feeds will be available shortly.";
							}
							Gardadex.Properties.Settings.Default.Reset();
							Gardadex.Properties.Settings.Default.Cleanup_DeleteOldArticles = false;
						}
					}) ).Invoke();
					
					// update from version 0 (original version) database to the new one.
					Command("alter table feeds add name nvarchar(100)");
					Command("alter table feeds add last_publish datetime");
					Command("alter table feeds add active_query nvarchar(100) default ''");
					Command("alter table feeds add num_unread int");
					Command("alter table feeds add num_new int");
					Command("alter table feeds add has_flagged bit");
					Command("alter table feeds add has_unread_flagged bit");
					Command("alter table feeds add has_deleted bit");
					Command("alter table feeds add allow_cleanup bit default 1");
					Command("alter table feeds add speak_articles bit not null default 1");
					Command("alter table feeds add feed_type tinyint default 0");
					Command("alter table feeds add groups nvarchar(1000) default ''");
					
					Command("alter table items add content ntext default null");
					Command("alter table items add note ntext default null");
					Command("alter table items add dont_delete bit not null default 0");
					Command("alter table items add matches ntext default ''");
					Command("alter table items add comments_url nvarchar(200) default ''");
					Command("alter table items add num_comments int");
					Command("alter table items add date_deleted datetime");
					Command("alter table items add cleanup bit");
					
					// Marks every existing item as already notified, so the upgraded data does not
					// raise notifications for old items.
					Command("update items set notified = 1 where notified = 0");
					// Stamps items already marked deleted with the current time, since the new
					// date_deleted column starts out empty.
					Command("update items set date_deleted = '" + new SqlDateTime(DateTime.Now).ToString() + "' where deleted = 1");
					
					CreateTable("watchwords",
					@"
					word nvarchar(100) not null,
					feed_id int references feeds(id) on delete cascade,
					priority smallint not null,
					enabled bit not null,
					primary key (word, feed_id)");
					
					CreateTable("watchwords_global",
					@"
					word nvarchar(100) primary key,
					priority smallint not null,
					enabled bit not null");
					
					CreateTable("icons",
					@"
					url nvarchar(200) primary key,
					icon image not null,
					updated datetime not null");
					
					// Tells InitDb to seed the new icons table once it has been loaded.
					fillIcons = true;
					// Recording version 1 makes max(version) nonzero, so later starts skip this
					// whole block.
					Command("insert into version (version) values (1)");
				}
			}
		}
		
		/// <summary>
		/// UpgradeDb must come first: the adapters select every column, so the in-memory tables
		/// take the upgraded schema.
		/// </summary>
		void InitDb()
		{
			UpgradeDb();
			
			feedsAdapter = new SqlCeDataAdapter(@"select * from feeds", connStr);
			feedsAdapter.AcceptChangesDuringUpdate = false;
			feedsAdapter.AcceptChangesDuringFill = false;
			// A row that fails to save gets a row error instead of stopping the rest of the
			// update.
			feedsAdapter.ContinueUpdateOnError = true;
			feedsAdapter.FillLoadOption = LoadOption.OverwriteChanges;
			// The builder attaches itself to the adapter and generates insert, update and delete
			// commands from the select.
			new SqlCeCommandBuilder(feedsAdapter);
			
			feedsTable = new DataTable("feeds");
			feedsTable.BeginLoadData();
			feedsAdapter.Fill(feedsTable);
			feedsTable.EndLoadData();
			// The primary key lets later Fill calls match database rows to existing rows instead
			// of appending duplicates. New local rows get ids -1, -2, -3 and so on, which cannot
			// clash with the database identity values that start at 1.
			feedsTable.PrimaryKey = new DataColumn[] { feedsTable.Columns["id"] };
			feedsTable.Columns["id"].AutoIncrement = true;
			feedsTable.Columns["id"].AutoIncrementSeed = -1;
			feedsTable.Columns["id"].AutoIncrementStep = -1;
			
			globalWatchwordsAdapter = new SqlCeDataAdapter("select * from watchwords_global", connStr);
			localWatchwordsAdapter = new SqlCeDataAdapter("select * from watchwords", connStr);
			new SqlCeCommandBuilder(globalWatchwordsAdapter);
			new SqlCeCommandBuilder(localWatchwordsAdapter);
			
			watchwordsSet = new DataSet("watchwords");
			globalWatchwordsAdapter.Fill(watchwordsSet, "watchwords_global");
			localWatchwordsAdapter.Fill(watchwordsSet, "watchwords");
			
			iconsAdapter = new SqlCeDataAdapter("select * from icons", connStr);
			iconsAdapter.AcceptChangesDuringUpdate = true;
			iconsAdapter.ContinueUpdateOnError = true;
			iconsAdapter.FillLoadOption = LoadOption.OverwriteChanges;
			new SqlCeCommandBuilder(iconsAdapter);
			
			iconsTable = new DataTable("icons");
			iconsTable.BeginLoadData();
			iconsAdapter.Fill(iconsTable);
			iconsTable.EndLoadData();
			
			if (fillIcons)
				FillIcons();
		}
			
		/// <summary>
		/// Each call pairs an embedded icon resource with a site favicon URL. SaveIcons then
		/// inserts all of the added rows in one update.
		/// </summary>
		void FillIcons()
		{
			FillIcon("amazon", "http://www.amazon.com/favicon.ico");
			FillIcon("blogdigger", "http://blogdigger.com/favicon.ico");
			FillIcon("bloglines", "http://www.bloglines.com/favicon.ico");
			FillIcon("digg", "http://www.digg.com/favicon.ico"); 
			FillIcon("ebay", "http://www.ebay.com/favicon.ico");
			FillIcon("findory", "http://www.findory.com/favicon.ico"); 
			FillIcon("google", "http://news.google.com/favicon.ico");
			FillIcon("magnolia", "http://ma.gnolia.com/favicon.ico");
			FillIcon("msdn", "http://www.msdn.com/favicon.ico");
			FillIcon("reddit", "http://www.reddit.com/favicon.ico");
			FillIcon("technorati", "http://www.technorati.com/favicon.ico");
			FillIcon("wikio", "http://www.wikio.com/favicon.ico");
			FillIcon("windows", "http://www.live.com/favicon.ico");
			FillIcon("wired", "http://www.wired.com/favicon.ico");
			FillIcon("yahoo", "http://news.yahoo.com/favicon.ico");

			SaveIcons();
		}
		
		private void FillIcon(string resourceName, string iconUrl)
		{
			// The row is created from IconsTable and added in the Added state, so the next
			// SaveIcons inserts it.
			DataRow iconRow = IconsTable.NewRow();
			System.IO.MemoryStream memStream = new System.IO.MemoryStream();
			System.Drawing.Icon img = (System.Drawing.Icon)ResMan.GetObject(resourceName);
			// The icon is serialized to its file format, and the bytes are stored in the image
			// column.
			img.Save(memStream);
			iconRow["url"] = iconUrl;
			iconRow["icon"] = memStream.ToArray();      
			iconRow["updated"] = DateTime.Now;
			IconsTable.Rows.Add(iconRow);
		}
		
		/// <summary>
		/// Created on first use and cached in the static field for every later lookup.
		/// </summary>
		private static System.Resources.ResourceManager ResMan
		{
			get 
			{
				if ((resMan == null))
				{
					resMan = new System.Resources.ResourceManager("Gardadex.Properties.Resources", typeof(Gardadex.Properties.Resources).Assembly);
				}
				return resMan;
			}
		}
	
		/// <summary>
		/// Deletes the file and rebuilds it from scratch, which repeats the same create, upgrade
		/// and load sequence as the constructor. The in-memory tables are replaced with new, empty
		/// ones.
		/// </summary>
		public void Clear()
		{
			File.Delete(filePath);
			engine = new SqlCeEngine(connStr);
			engine.CreateDatabase();
			CreateTables();
			InitDb();
		}
		
		/// <summary>
		/// Returns an already opened connection, which the caller must dispose.
		/// </summary>
		public SqlCeConnection CreateConnection()
		{
			SqlCeConnection conn = new SqlCeConnection(connStr);
			conn.Open();
			return conn;
		}
		
		// just executes the specified DML command (no queries!)
		public int Command(string in_cmd)
		{
			// Each call opens and disposes its own connection, so commands share no transaction.
			// The return value is the affected row count reported by ExecuteNonQuery.
			int rows = 0;
			using (SqlCeConnection conn = new SqlCeConnection(connStr))
			{
				conn.Open();
				
				SqlCeCommand cmd = new SqlCeCommand(in_cmd, conn);
				rows = cmd.ExecuteNonQuery();
			}
			return rows;
		}
		
		public void CommandAsync(string cmdText)
		{
			// The command text is captured by the block handed to GardadexApp.DbThread. The
			// connection is created and disposed inside that block.
			GardadexApp.DbThread.New( new BasicBlock(()=> 
			{
			using (SqlCeConnection conn = CreateConnection())
				new SqlCeCommand(cmdText, conn).ExecuteNonQuery();
			}   ) ).Invoke();
		}
		
		// executes the specified scalar query
		public T Scalar<T>(string in_cmd)
		{
			using (SqlCeConnection conn = new SqlCeConnection(connStr))
			{
				conn.Open();
				
				SqlCeCommand cmd = new SqlCeCommand(in_cmd, conn);
				object result = cmd.ExecuteScalar();
				
				// Both no result and a database NULL map to default(T), for example 0 for int or
				// null for string.
				if (result == null || result.GetType() == typeof(DBNull))
				{
					return default(T);
				}
				
				
				// This is an unboxing cast, so T must match the runtime type of the value, or an
				// InvalidCastException is thrown.
				return (T)result;
			}
		}
		
		int CreateTable(string in_tableName, string in_columnDefs)
		{
			int rows = 0;
			using (SqlCeConnection conn = new SqlCeConnection(connStr))
			{
				conn.Open();
				
				SqlCeCommand cmd = new SqlCeCommand("create table " + in_tableName + " ( " + in_columnDefs + " )", conn);
				rows = cmd.ExecuteNonQuery();
			}
			return rows;
		}
		
		public void UpdateDb()
		{
			// Only the changed rows are sent. Because the update runs on this copy, the live
			// table's rows are accepted explicitly afterwards to clear their pending state.
			System.Data.DataTable changes = feedsTable.GetChanges();
			if (changes != null)
			{
				feedsAdapter.Update(changes);
				feedsTable.BeginUpdate();
				feedsTable.AcceptChanges();
				feedsTable.EndUpdate();
			}
		}
		
		/// <summary>
		/// Reloads feeds from the database. With OverwriteChanges, rows matched by id take the
		/// stored values and drop any unsaved local edits.
		/// </summary>
		public void UpdateTable()
		{
			feedsTable.BeginUpdate();
			feedsAdapter.Fill(feedsTable);
			feedsTable.EndUpdate();
		}
		
		public void SaveWatchwords()
		{
			// Each table has its own adapter, so local and global changes are gathered and written
			// separately.
			System.Data.DataTable localChanges = watchwordsSet.Tables["watchwords"].GetChanges();
			System.Data.DataTable globalChanges = watchwordsSet.Tables["watchwords_global"].GetChanges();
			
			if (localChanges != null)
				localWatchwordsAdapter.Update(localChanges);
			
			if (globalChanges != null)
				globalWatchwordsAdapter.Update(globalChanges);

			// This runs only if both updates succeed. An exception from either leaves every
			// pending change in place.
			watchwordsSet.AcceptChanges();
		}
		
		public void SaveIcons()
		{
			// The adapter accepts the rows of the copy, so the live table is accepted separately.
			System.Data.DataTable iconChanges = iconsTable.GetChanges();
			if (iconChanges != null)
			{
				iconsAdapter.Update(iconChanges);
				iconsTable.AcceptChanges();
			}
		}
		
		private UpdateDelegate signalUpdate;
		public event UpdateDelegate SignalUpdate
		{
			// Synchronized accessors lock on the instance, so adding and removing handlers from
			// several threads cannot lose a subscription.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				signalUpdate += value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{		
				signalUpdate -= value;
			}
		}
		
	}
}
