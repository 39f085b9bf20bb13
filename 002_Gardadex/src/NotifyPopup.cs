/*
 * Shows newly arrived GardadexItem rows in a borderless, shaped popup at the bottom-right of the
 * primary screen's working area, fading it in and out with two timers. Show adds rows, sizes the
 * columns and starts fadeTimer, which raises Opacity to 0.8; popTimer then waits before fadeTimer
 * lowers it, and reaching zero calls Hide, which clears the list. While the mouse is over the
 * popup, fading stops and the popup takes the foreground, and the window it replaced gets it back
 * on leave. Pinning stops fading and drops TopMost. The close box is painted through UxTheme or as
 * a classic caption button, following a four-state enum driven by the mouse handlers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using LapDog.LiveObjects;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

namespace Gardadex
{
	public class NotifyPopup : System.Windows.Forms.Form
	{
		private const int SW_SHOWNOACTIVATE = 4;
		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// Explicit layout puts the four ints at offsets 0, 4, 8 and 12, the layout
		/// DrawThemeBackground reads by ref. Right and Bottom come from Rectangle.Right and
		/// Rectangle.Bottom, which are X+Width and Y+Height.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		protected struct RECT
		{
			public RECT(Rectangle bounds)
			{
				Left = bounds.Left;
				Top = bounds.Top;
				Right = bounds.Right;
				Bottom = bounds.Bottom;
			}
			[FieldOffset(0)]
			public int Left;
			[FieldOffset(4)]
			public int Top;
			[FieldOffset(8)]
			public int Right;
			[FieldOffset(12)]
			public int Bottom;
		}
		/// <summary>
		/// Part and state identifiers for the themed close button; drawThemeCloseButton picks the
		/// state from CloseBoxState.
		/// </summary>
		protected const int WP_CLOSEBUTTON = 18;
		protected const int CBS_NORMAL = 1;
		protected const int CBS_HOT = 2;
		protected const int CBS_PUSHED = 3;
		[DllImport("UxTheme.dll")]
		protected static extern int IsThemeActive();
		[DllImport("UxTheme.dll")]
		protected static extern IntPtr OpenThemeData(IntPtr hWnd,
			[MarshalAs(UnmanagedType.LPTStr)] string classList);
		[DllImport("UxTheme.dll")]
		protected static extern void CloseThemeData(IntPtr hTheme);
		[DllImport("UxTheme.dll")]
		protected static extern void DrawThemeBackground(
			IntPtr hTheme,
			IntPtr hDC,
			int partId,
			int stateId,
			ref RECT rect,
			ref RECT clipRect);
		/// <summary>
		/// Tells fadeTimer_Tick which way to move Opacity. True raises it, and false lowers it
		/// until Hide runs.
		/// </summary>
		private bool opening = false;
		
		private bool pinned = false;

		/// <summary>
		/// The window that was in the foreground when the mouse entered, given the foreground back
		/// on mouse leave; IntPtr.Zero means there is nothing to restore.
		/// </summary>
		private IntPtr focusWindow = IntPtr.Zero;
		/// <summary>
		/// Opacity steps per 20 ms fadeTimer tick. Fading in from 0 takes 10 steps of 0.08 to reach
		/// 0.79. Fading out from 0.8 takes about 54 steps of 0.015, roughly a second.
		/// </summary>
		private double openSpeed = 0.08;
		private double closeSpeed = 0.015;
		/// <summary>
		/// Milliseconds before fading out: popDelay is set when items are shown, and resetDelay is
		/// set on mouse enter and applies after the mouse leaves.
		/// </summary>
		private int popDelay = 10000;
		private int resetDelay = 10000;
		private CloseBoxStates closeBoxState;
		private Rectangle closeRect;
		private Rectangle pinRect;
		private IContainer components;
		private ListViewer listView1;
		private Timer fadeTimer;
		private Timer popTimer;
		private Timer clickTimer;
		private System.Windows.Forms.ContextMenuStrip notify_contextMenu;
		private PictureBox read_button;
		private ToolTip toolTip1;
		private Panel brand_panel;
		
		public IntPtr FocusWindow
		{
			// Its own handle is ignored, so focus is never handed back to the popup itself.
			set {if (value != this.Handle)
					{focusWindow = value;}}
			get {return focusWindow;}
		}		
		public bool Pinned
		{
			// Pinning cancels any fade, shows the popup fully opaque and lets other windows cover
			// it. Unpinning only restores TopMost and starts no timer.
			set
			{	if (pinned != value)
				{
					pinned = value;
					if (pinned)
					{
						opening = false;
						this.fadeTimer.Stop();
						this.Opacity = 1;
						this.TopMost = false;
					}
					else {this.TopMost = true;}
				}
			}
			get {return pinned;}
		}
		public bool ShowToolTips
		{
			set {this.listView1.UseNewToolTips = value;}
			get {return this.listView1.UseNewToolTips;}
		}
		/// <summary>
		/// The setter repaints only the close box area.
		/// </summary>
		private CloseBoxStates CloseBoxState { get { return closeBoxState; } set
		{
			closeBoxState = value;
			Invalidate(closeRect);
		}}

		/// <summary>
		/// Lets Show display the form without taking focus from the active application.
		/// </summary>
		protected override bool ShowWithoutActivation { get { return true; } }
		
		public NotifyPopup()
		{
			InitializeComponent();
			// This runs after InitializeComponent so that Width already reflects the designed
			// ClientSize.
			closeRect = new Rectangle(Width - 24, 7, 16, 14);
			pinRect = new Rectangle(11, 5, 9, 16);
			this.listView1.Mapper = new NotifyMapper();

			// The list raises its own enter and leave events, because the form's events don't fire
			// over a child control. Wiring both keeps fading paused while the pointer is over the
			// list.
			this.listView1.MouseEnter += new EventHandler(this.NotifyPopup_MouseEnter);
			this.listView1.MouseLeave += new EventHandler(this.NotifyPopup_MouseLeave);
			this.MouseWheel += new MouseEventHandler(this.NotifyPopup_MouseWheel);
		}
		private void NotifyPopup_MouseWheel(object sender, MouseEventArgs e)
		{
			// e.Location is in form coordinates, so it goes through screen coordinates to the
			// list's client space.
			Point p = this.PointToScreen(e.Location);
			
			if (this.listView1.ClientRectangle.Contains(this.listView1.PointToClient(p)))
			{
				this.listView1.MouseScroll(e);
			}
		}
		public void Show(List<GardadexItem> newItems)
		{
			// Empty input starts a fade-out only if the list is empty too. If the popup is already
			// hidden at opacity 0, the first tick calls Hide.
			if (newItems == null || newItems.Count == 0)
			{
				if (listView1.Items.Count == 0)
				{
					opening = false;
					fadeTimer.Start();
				}
				return;
			}

			// Past 60 rows the list restarts with a leading null entry. Every scan over Items
			// skips nulls.
			if (listView1.Items.Count > 60)
			{
				listView1.Items.Clear();
				listView1.Items.Add(null);
			}
			foreach (GardadexItem item in newItems)
			{
				item.SignalUpdate += new UpdateDelegate(this.item_SignalUpdate);
			}
			listView1.Items.AddRange(newItems.ToArray());
			this.popTimer.Interval = popDelay;
			// Restarting resets the countdown only when the timer is already running; a stopped
			// timer stays stopped.
			if (popTimer.Enabled)
			{
				popTimer.Stop();
				popTimer.Start();
			}
			focusWindow = IntPtr.Zero;
			
			// If the popup is already showing and not fading, the new rows are only appended. A
			// pinned popup scrolls to the last row unless it already has the foreground, then
			// takes it. A popup that is still fading falls through and fades in again from its
			// current opacity.
			if (Visible && fadeTimer.Enabled == false)
			{
				if (Pinned)
				{
					if (GardadexApp.GetForegroundWindow() != this.Handle)
					{
						listView1.EnsureVisible(listView1.TableModel.Rows.Count - 1, 2);
					}
					GardadexApp.SetForegroundWindow(this.Handle);
				}
				return;
			}
			opening = true;
			Pinned = false;
			clickTimer.Interval = SystemInformation.DoubleClickTime;
			fadeTimer.Start();

			// Places the popup 6 pixels in from the bottom-right corner of the working area.
			Left = Screen.PrimaryScreen.WorkingArea.X + Screen.PrimaryScreen.WorkingArea.Width - this.Width - 6;
			Top = Screen.PrimaryScreen.WorkingArea.Y + Screen.PrimaryScreen.WorkingArea.Height - this.Height - 6;
            // No MouseEnter fires if the popup appears under the cursor, so the handler is called
            // directly.
            if (Bounds.Contains(Cursor.Position))
            {
                this.NotifyPopup_MouseEnter(null, null);
            }

			// Column widths: with maxMatches 12, the match column is 35 and the title 249; with 3,
			// they are 25 and 259. Both sum to 284, the title width used when the match column is
			// hidden.
			int maxMatches = 0;
			foreach (GardadexItem itm  in listView1.Items)
			{
				if (itm != null)
				{
					maxMatches = Math.Max(maxMatches, itm.NumMatches);
				}
			}
			Column matchColumn = listView1.ColumnModel.Columns[1],
				titleColumn = listView1.ColumnModel.Columns[2];
			if (maxMatches > 0)
			{
				matchColumn.Visible = true;
				matchColumn.Width = maxMatches > 9 ? 35 : 25;
				titleColumn.Width = maxMatches > 9 ? 249 : 259;
			}
			else
			{
				listView1.ColumnModel.Columns[1].Visible = false;
				listView1.ColumnModel.Columns[2].Width = 284;
			}

			if (maxMatches > 0)
			{
				// When an entry with identifier -1 is removed before the descending sort on the
				// match column, a null entry is put back at the top.
				bool noneFirst = listView1.RemoveIdentifier(-1);
				listView1.Sort(1, SortOrder.Descending, true);
				if (noneFirst)
				{
					listView1.Items.Insert(0, null);
				}
			}

			// Shows the window without taking focus from the application the user is in; where
			// ShowWindow has no effect (under Mono), it is shown the ordinary way.
			ShowWindow(this.Handle, SW_SHOWNOACTIVATE);
			if (!Visible) Visible = true;
		}
		
		private void item_SignalUpdate(object sender, string message)
		{
			listView1.UpdateIdentifier(((GardadexItem)sender).Id);
		}
		private void proxy_SignalUpdate(object sender, string message)
		{
			this.listView1.UpdateIdentifier(((GardadexItem)sender).Id);
		}
		
		/// <summary>
		/// Hides without fading. Opacity returns to 0 so the next Show fades in from zero, and the
		/// field is set directly so the close box isn't invalidated.
		/// </summary>
		public new void Hide()
		{
			base.Hide();
			this.Opacity = 0;
			this.Refresh();
			fadeTimer.Stop();
			popTimer.Stop();
			listView1.Items.Clear();
			closeBoxState = CloseBoxStates.normal;
		}
		
		public void UpdateIdentifier(int identifier)
		{
			listView1.UpdateIdentifier(identifier);
		}
		
		public void ClearItems()
		{
			listView1.Items.Clear();
		}
		/// <summary>
		/// Drops rows whose item no longer exists or belongs to the given feed. They are collected
		/// first and removed afterwards, so Items isn't changed during the foreach. An emptied list
		/// unpins the popup and starts the fade-out.
		/// </summary>
		public void RemoveFeedItems(GardadexFeed feed)
		{
			listView1.BeginUpdate();
			List<GardadexItem> remItems = new List<GardadexItem>();
			foreach (GardadexItem itm in listView1.Items)
			{
				if (itm != null)
				{
					if (!itm.Exists || itm.ParentFeed.Id == feed.Id)
					{
						remItems.Add(itm);
					}
				}
			}
			for (int i = 0; i < remItems.Count; i++)
			{
				listView1.Items.Remove(remItems[i]);
			}
			listView1.EndUpdate();
			if (listView1.Items.Count == 0)
			{
				this.Pinned = false;
				this.Invalidate(this.pinRect);
				this.popTimer_Tick(this.popTimer, new EventArgs());
			}
		}

		private void Notification_Paint(object sender, PaintEventArgs e)
		{
			drawCloseButton(e.Graphics);
			if (Pinned)
			{e.Graphics.DrawImage(Properties.Resources.pin_down, pinRect);}
			else
			{e.Graphics.DrawImage(Properties.Resources.pin_up, pinRect);}
		}

		private void fadeTimer_Tick(object sender, EventArgs e)
		{
			if (opening)
			{
				Opacity += openSpeed;
				// The 0.79 threshold catches the tenth step despite rounding. If the cursor is
				// inside, opacity goes to 0.99 and popTimer isn't started, so the popup stays
				// until the mouse leaves.
				if (Opacity >= 0.79)
				{
					Opacity = 0.8;
					opening = false;
					fadeTimer.Stop();
					if (this.Bounds.Contains(Cursor.Position))
					{
						Opacity = 0.99;
					}
					else {popTimer.Start();}
				}
				return;
			}
			Opacity -= closeSpeed;
			if (Opacity <= 0) {this.Hide();}
		}

		private void popTimer_Tick(object sender, EventArgs e)
		{
			fadeTimer.Start();
		}
		
		/// <summary>
		/// Does nothing while the list is empty. A fade-in keeps running, and fadeTimer_Tick then
		/// lands on 0.99 because the cursor is inside; otherwise any fade-out stops at full
		/// opacity.
		/// </summary>
		private void NotifyPopup_MouseEnter(object sender, EventArgs e)
		{
			if (this.listView1.Items.Count == 0) {return;}
			IntPtr tempFocusWindow = GardadexApp.GetForegroundWindow();
			if (tempFocusWindow != this.Handle)
			{
				focusWindow = tempFocusWindow;
			}
			popTimer.Stop();
			popTimer.Interval = resetDelay;
			if (!opening)
			{
				fadeTimer.Stop();
				this.Opacity = 1;
			}
			GardadexApp.SetForegroundWindow(this.Handle);
			Activate();
		}
		private void NotifyPopup_MouseLeave(object sender, EventArgs e)
		{
			// Moving onto a child control raises MouseLeave while the cursor is still inside
			// Bounds, so that case is ignored.
			if (this.Bounds.Contains(Cursor.Position) || this.listView1.Items.Count == 0) {return;}
			if (!Pinned)
			{
				this.Opacity = 0.8;
				this.popTimer.Start();
			}
			if (!this.focusWindow.Equals(IntPtr.Zero))
			{
				GardadexApp.SetForegroundWindow(focusWindow);
			}
		}
		
		/// <summary>
		/// Column 0 toggles the flag and refreshes the row both here and in the main window. A row
		/// with no item opens recent articles; any other row navigates the main window, which then
		/// becomes focusWindow so it gets the foreground on mouse leave.
		/// </summary>
		private void listView1_CellMouseDown(object sender, CellMouseEventArgs e)
		{
			if (e.Cell != null)
			{
				GardadexItem item = (GardadexItem)(e.Cell.Row.Tag);
				if (e.Cell.Index == 0)
				{
					if (item != null)
					{
						if (item.Flagged)
						{
							item.cmd_Unflag.Execute();
						}
						else
						{
							item.cmd_Flag.Execute();
						}
						this.listView1.UpdateIdentifier(item.Id);
						GardadexApp.MainWindow.UpdateItem(item.ParentFeed, item.Id);
					}
				}
				else
				{
					if (e.Cell.Row.Tag == null)
					{
						GardadexApp.ShowRecentArticles();
					}
					else
					{
						this.listView1.TableModel.Selections.SelectCell(e.Cell.Row.Index, 0);
						this.listView1.Refresh();
						GardadexApp.MainWindow.NavigateItem(item, true, false);
						GardadexApp.MainWindow.RestoreState();
						
						focusWindow = GardadexApp.MainWindow.Handle;
						Activate();
					}
				}
			}
		}

		/// <summary>
		/// Column 0 is skipped because mouse-down already toggles the flag there. Only absolute
		/// http or https links are started, and any exception from the launch is swallowed.
		/// </summary>
		private void listView1_CellDoubleClick(object sender, CellMouseEventArgs e)
		{
			if (e.Cell.Index == 0)
			{
				return;
			}
			GardadexItem item = (GardadexItem)(e.Cell.Row.Tag);
			
			try
			{
				Uri link;
				if (item != null
					&& Uri.TryCreate(item.Link, UriKind.Absolute, out link)
					&& (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
				{
					Process.Start(link.AbsoluteUri);
				}
			}
			catch {}
		}
		/// <summary>
		/// Rebuilds the menu on each call. A flagged, read item gets both commands. The large focus
		/// rectangle set here is cleared by notify_contextMenu_Closing.
		/// </summary>
		private void ShowNotifyContextMenu(Cell inCell, Point in_loc)
		{
			GardadexItem this_item = (GardadexItem)(inCell.Row.Tag);
			
			this.notify_contextMenu.Items.Clear();
			this.listView1.FocusedCell = new CellPos(inCell.Row.Index, inCell.Index);
			this.listView1.DrawLargeFocusRectangle = true;
			this.listView1.Refresh();
			
			ToolStripLabel headerItem = new ToolStripLabel("Commands:");
			headerItem.ForeColor = Color.DarkGray;
			this.notify_contextMenu.Items.Add(headerItem);
			if (!this_item.Flagged || this_item.IsRead)
			{
				this.notify_contextMenu.Items.Add(
					this_item.cmd_Flag.ViewAsToolStripMenuItem("Flag For Later", Properties.Resources.flag));
			}
			if (this_item.Flagged)
			{
				this.notify_contextMenu.Items.Add(
					this_item.cmd_Unflag.ViewAsToolStripMenuItem("Clear Flag", Properties.Resources.clear_flag));
			}

			this.notify_contextMenu.Show(in_loc);
		}

		#region Draw Close Button
		/// <summary>
		/// Returns false when UxTheme.dll can't be loaded, which sends drawing to the legacy path.
		/// </summary>
		protected bool visualStylesEnabled()
		{
			try
			{
				if (IsThemeActive() == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (DllNotFoundException)
			{
				return false;
			}
		}
		protected virtual void drawCloseButton(Graphics fx)
		{
				if (visualStylesEnabled() == true)
				{
					drawThemeCloseButton(fx);
				}
				else
				{
					drawLegacyCloseButton(fx);
				}
		}
		/// <summary>
		/// Falls back to the legacy button when no theme data opens; pressed_off is drawn as
		/// normal. The HDC is released before the theme handle is closed.
		/// </summary>
		protected void drawThemeCloseButton(Graphics fx)
		{
			IntPtr themeHandle = OpenThemeData(this.Handle, "Window");

			if (themeHandle == IntPtr.Zero)
			{
				drawLegacyCloseButton(fx);
				return;
			}

			int stateId = CBS_NORMAL;
			switch (CloseBoxState)
			{
				case CloseBoxStates.normal:
				case CloseBoxStates.pressed_off:
					stateId = CBS_NORMAL;
					break;
				case CloseBoxStates.hover:
					stateId = CBS_HOT;
					break;
				case CloseBoxStates.pressed:
					stateId = CBS_PUSHED;
					break;
			}
			RECT r = new RECT(closeRect);
			RECT clipRect = r;
			IntPtr hDC = fx.GetHdc();
			DrawThemeBackground(themeHandle, hDC, WP_CLOSEBUTTON, stateId,
				ref r, ref clipRect);
			fx.ReleaseHdc(hDC);
			CloseThemeData(themeHandle);
		}
		/// <summary>
		/// Only pressed changes the look here; hover draws as normal.
		/// </summary>
		protected void drawLegacyCloseButton(Graphics fx)
		{
			ButtonState state;
			if (CloseBoxState == CloseBoxStates.pressed)
			{
				state = ButtonState.Pushed;
			}
			else
			{
				state = ButtonState.Normal;
			}
			ControlPaint.DrawCaptionButton(fx, closeRect,
				CaptionButton.Close, state);
		}
		#endregion

		#region Mouse Events
		/// <summary>
		/// Entering the close box turns normal into hover; leaving it turns hover back to normal.
		/// Dragging out while the button is held turns pressed into pressed_off, and dragging back
		/// in restores pressed, so only a release inside closes.
		/// </summary>
		private void NotifyPopup_MouseMove(object sender, MouseEventArgs e)
		{
			if (closeRect.Contains(e.Location))
			{
				if (CloseBoxState == CloseBoxStates.normal)
				{
					CloseBoxState = CloseBoxStates.hover;
				}
				else if (CloseBoxState == CloseBoxStates.pressed_off)
				{
					CloseBoxState = CloseBoxStates.pressed;
				}
			}
			else if (CloseBoxState == CloseBoxStates.pressed &&
				!closeRect.Contains(e.Location))
			{
				CloseBoxState = CloseBoxStates.pressed_off;
			}
			else if (CloseBoxState == CloseBoxStates.hover)
			{
				CloseBoxState = CloseBoxStates.normal;
			}
			if (this.pinRect.Contains(e.Location))
			{
				this.Cursor = Cursors.Hand;
			}
			else
			{
				this.Cursor = null;
			}
		}
		/// <summary>
		/// Checks the close box, then the pin, then the brand panel, which opens a fixed web
		/// address; each earlier hit returns.
		/// </summary>
		private void NotifyPopup_MouseDown(object sender, MouseEventArgs e)
		{
			if (closeRect.Contains(e.Location))
			{
				CloseBoxState = CloseBoxStates.pressed;
				this.Invalidate(closeRect);
				return;
			}
			if (this.pinRect.Contains(e.Location))
			{
				this.Pinned = !this.Pinned;
				this.Invalidate(this.pinRect);
				return;
			}
			if (this.brand_panel.Bounds.Contains(e.Location))
			{
				GardadexApp.OpenUrl("http://www.vendor.example/");
			}
		}
		/// <summary>
		/// Closes only when the button is released in the pressed state, and always resets the
		/// close box to normal.
		/// </summary>
		private void NotifyPopup_MouseUp(object sender, MouseEventArgs e)
		{
			if (CloseBoxState == CloseBoxStates.pressed)
			{
				GardadexApp.StopSpeaking();
				Pinned = false;
				Hide();
			}
			this.CloseBoxState = CloseBoxStates.normal;
		}

		#endregion

		private void notify_contextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			this.listView1.DrawLargeFocusRectangle = false;
			this.listView1.Refresh();
		}
		private void listView1_SelectionChanged(object sender, SelectionEventArgs e)
		{
		}
		
		private void NotifyPopup_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.brand_panel.Bounds.Contains(this.PointToClient(Cursor.Position)))
			{
				GardadexApp.OpenUrl("http://www.vendor.example/");
			}
		}
		
		
		/// <summary>
		/// Toggles speech: while speaking it stops. Otherwise it reads the items in row order,
		/// skipping rows without an item.
		/// </summary>
		private void read_button_Click(object sender, EventArgs e)
		{
			if (GardadexApp.Speaking)
			{
				GardadexApp.StopSpeaking();
				return;
			}
			List<GardadexItem> items = new List<GardadexItem>(this.listView1.Items.Count);
			foreach (Row item in this.listView1.TableModel.Rows)
			{
			  if (item.Tag != null) items.Add((GardadexItem)item.Tag);
			}
			GardadexApp.Announce_Speech(items);
		}
		
		/// <summary>
		/// components owns the timers, the context menu and the tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.fadeTimer = new System.Windows.Forms.Timer(this.components);
			this.popTimer = new System.Windows.Forms.Timer(this.components);
			this.clickTimer = new System.Windows.Forms.Timer(this.components);
			this.notify_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.brand_panel = new System.Windows.Forms.Panel();
			this.read_button = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.listView1 = new Gardadex.ListViewer();
			((System.ComponentModel.ISupportInitialize)(this.read_button)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listView1)).BeginInit();
			this.SuspendLayout();
			// 
			// fadeTimer
			// 
			this.fadeTimer.Interval = 20;
			this.fadeTimer.Tick += new System.EventHandler(this.fadeTimer_Tick);
			// 
			// popTimer
			// 
			this.popTimer.Interval = 15000;
			this.popTimer.Tick += new System.EventHandler(this.popTimer_Tick);
			// 
			// notify_contextMenu
			// 
			this.notify_contextMenu.Name = "notify_contextMenu";
			this.notify_contextMenu.Size = new System.Drawing.Size(61, 4);
			this.notify_contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.notify_contextMenu_Closing);
			// 
			// brand_panel
			// 
			this.brand_panel.BackColor = System.Drawing.Color.Transparent;
			this.brand_panel.Location = new System.Drawing.Point(142, 181);
			this.brand_panel.Name = "brand_panel";
			this.brand_panel.Size = new System.Drawing.Size(168, 18);
			this.brand_panel.TabIndex = 1;
			this.brand_panel.Visible = false;
			// 
			// read_button
			// 
			this.read_button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.read_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.read_button.Image = global::Gardadex.Properties.Resources.audio_volume_high;
			this.read_button.Location = new System.Drawing.Point(197, 7);
			this.read_button.Name = "read_button";
			this.read_button.Size = new System.Drawing.Size(16, 16);
			this.read_button.TabIndex = 2;
			this.read_button.TabStop = false;
			this.toolTip1.SetToolTip(this.read_button, "Click to read these articles aloud.");
			this.read_button.Click += new System.EventHandler(this.read_button_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// listView1
			// 
			this.listView1.AllowSelectAll = true;
			this.listView1.AlternatingRowColor = System.Drawing.Color.Gainsboro;
			this.listView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.ColumnResizing = false;
			this.listView1.EditStartAction = XPTable.Editors.EditStartAction.Custom;
			this.listView1.EnableHeaderContextMenu = false;
			this.listView1.EnableToolTips = true;
			this.listView1.FocusOnMouseWheel = true;
			this.listView1.FocusOnToolTip = true;
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.HoverTime = 400;
			this.listView1.LiveResizing = false;
			this.listView1.Location = new System.Drawing.Point(7, 27);
			this.listView1.ManualSelection = true;
			this.listView1.Mapper = null;
			this.listView1.Name = "listView1";
			this.listView1.NoItemsText = "";
			this.listView1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(144)))), ((int)(((byte)(179)))));
			this.listView1.SelectionForeColor = System.Drawing.Color.White;
			this.listView1.ShowFocusRectangle = false;
			this.listView1.Size = new System.Drawing.Size(317, 153);
			this.listView1.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.listView1.TabIndex = 0;
			this.listView1.Text = "listView1";
			this.listView1.ToolTipDelay = 400;
			this.listView1.ToolTipShowAlways = true;
			this.listView1.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(144)))), ((int)(((byte)(179)))));
			this.listView1.UnfocusedSelectionForeColor = System.Drawing.Color.White;
			this.listView1.UseNewToolTips = true;
			this.listView1.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.listView1_CellDoubleClick);
			this.listView1.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.listView1_SelectionChanged);
			this.listView1.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.listView1_CellMouseDown);
			// 
			// NotifyPopup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Fuchsia;
			this.BackgroundImage = global::Gardadex.Properties.Resources.popup;
			this.ClientSize = new System.Drawing.Size(332, 202);
			this.Controls.Add(this.read_button);
			this.Controls.Add(this.brand_panel);
			this.Controls.Add(this.listView1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NotifyPopup";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "New FeedBeast™ Articles";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Notification_Paint);
			this.MouseEnter += new System.EventHandler(this.NotifyPopup_MouseEnter);
			this.DoubleClick += new System.EventHandler(this.NotifyPopup_DoubleClick);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NotifyPopup_MouseUp);
			this.MouseLeave += new System.EventHandler(this.NotifyPopup_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NotifyPopup_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NotifyPopup_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.read_button)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listView1)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// pressed_off means the button was pressed inside the close box and the pointer then moved
		/// out while it was held.
		/// </summary>
		private enum CloseBoxStates
		{
			normal,
			hover,
			pressed,
			pressed_off,
		}
	}
}
