/*
 * A tag picker: chosen tags are listed at the top, a text box below filters the remaining tags by
 * prefix, and a list under it shows what is still available. Each change runs through UpdateAll,
 * which rebuilds the chosen list and the autocomplete source, refilters the available list and
 * restacks the three controls vertically. Tags are chosen by clicking the lower list or pressing
 * Return, and dropped by clicking them in the upper list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LapDog.LiveObjects;

namespace Gardadex
{
  public class TagSelector : UserControl, ILiveObject
  {
    List<String> tags;
    public List<String> Tags
    {
      get { 
        return tags; 
      }
      // Clears the text and both lists but not SelectedTags, so earlier choices survive a new tag
      // list.
      set {
        tags = value; 
        InitTags(); 
      }
    }

    List<String> selected_tags = new List<String>();

    public List<String> SelectedTags
    {
      get { return selected_tags; }
    }

    /// <summary>
    /// Each pass filters the full tag list again, so shortening or clearing the text widens it.
    /// </summary>
    List<String> matched_tags;

    bool suspend_update = false;
    /// <summary>
    /// Index of the available tag that Return adds; Up and Down move it within the list, and any
    /// other key resets it to 0.
    /// </summary>
    int tag_index = 0;

    public TagSelector()
    {
      InitializeComponent();
      DoubleBuffered = true;
    }

    void InitTags()
    {
      if (tags == null)
        return;

      selected_tags_list.Items.Clear();
      textBox1.Clear();
      unselected_tags_list.Items.Clear();

      // Update
      UpdateAll();
    }

    void UpdateAll()
    {
      UpdateSelected();
      UpdateUnselected();
      UpdateSizes();
    }

    void UpdateSelected()
    {
      if (tags == null)
        return;

      selected_tags_list.BeginUpdate();
      selected_tags_list.Items.Clear();

      foreach (String st in selected_tags)
        selected_tags_list.Items.Add(st);

      selected_tags_list.EndUpdate();

      if (true)
      {
        AutoCompleteStringCollection matching_tags = new AutoCompleteStringCollection();

        foreach (String st in tags)
          if (!selected_tags.Contains(st))
            matching_tags.Add(st);

        // Autocomplete only offers tags not yet chosen.
        textBox1.AutoCompleteCustomSource = matching_tags;
        
        if(SignalUpdate != null)
          SignalUpdate(this, "");
      }
    }

    void UpdateUnselected()
    {
      if (tags == null)
        return;

      unselected_tags_list.BeginUpdate();
      unselected_tags_list.Items.Clear();

      // Chosen tags are skipped in the list but still counted in matched_tags, so a prefix
      // matching only chosen tags empties the list without turning the text red.
      matched_tags = tags.FindAll(MatchTag);

      foreach (String st in matched_tags)
        if(!selected_tags.Contains(st))
          unselected_tags_list.Items.Add(st);

      // The Backspace handler reads this color as its match state.
      if (matched_tags.Count == 0)
        textBox1.ForeColor = Color.Red;
      else
        textBox1.ForeColor = SystemColors.WindowText;

      unselected_tags_list.EndUpdate();
    }

    void UpdateSizes()
    {
      // E.g. 3 chosen tags at 16 px give a 48 px list; with none it collapses to zero.
      if (selected_tags.Count == 0)
        selected_tags_list.Height = 0;
      else
        selected_tags_list.Height = selected_tags_list.GetItemHeight(0) * selected_tags_list.Items.Count;

      textBox1.Top = selected_tags_list.Bottom;
      unselected_tags_list.Top = textBox1.Bottom;
      // Fills down to Parent.Bottom, so a parent must exist whenever sizes are updated.
      unselected_tags_list.Height = Parent.Bottom - unselected_tags_list.Top;
    }

    bool MatchTag(String in_tag)
    {
      if (textBox1.Text.Length == 0)
        return true;

      String test_str = GetManualComponent();

      GardadexApp.Log("test_str: " + test_str);

      // Case-sensitive prefix test, e.g. typed "ga" matches "garden" but not "Garlic".
      if (in_tag.Length >= test_str.Length && in_tag.Substring(0, test_str.Length) == test_str)
        return true;

      return false;
    }

    string GetManualComponent()
    {
      // Only text before the caret counts, so characters selected after it, such as those Append
      // autocomplete adds, do not narrow the match.
      return textBox1.Text.Substring(0, textBox1.SelectionStart);
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      if (suspend_update)
        return;

      UpdateUnselected();
    }

    private void unselected_tags_list_SelectedValueChanged(object sender, EventArgs e)
    {
      // Skips selection changes that leave nothing selected.
      if (unselected_tags_list.SelectedItem == null)
        return;

      selected_tags.Add((string)unselected_tags_list.SelectedItem);
      textBox1.Clear();
      textBox1.Focus();
      UpdateAll();
    }

    private void selected_tags_list_SelectedValueChanged(object sender, EventArgs e)
    {
      // Clicking a chosen tag removes it; a null selection removes nothing.
      selected_tags.Remove((string)selected_tags_list.SelectedItem);
      textBox1.Focus();
      UpdateAll();
    }

    private void textBox1_KeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        // While something matches, Backspace shortens the typed prefix instead of deleting text:
        // the selection start moves back one and the selection grows by one, e.g. "gar" plus
        // selected "den" becomes "ga" plus selected "rden". With the caret at 0 or 1 the text is
        // cleared; when nothing matches, the key is not suppressed and deletes normally.
        case Keys.Back:
          {
            if (textBox1.ForeColor != Color.Red)
            {
              if (textBox1.SelectionStart > 1)
              {
                textBox1.SelectionStart -= 1;
                textBox1.SelectionLength += 1;
              }
              else
                textBox1.Clear();

              e.SuppressKeyPress = true;

              tag_index = 0;

              UpdateUnselected();
            }
          } break;

        case Keys.Return:
          {
            // With an empty available list nothing is added, but the key is still suppressed.
            if (unselected_tags_list.Items.Count > 0)
              selected_tags.Add((string)unselected_tags_list.Items[tag_index]);

            e.SuppressKeyPress = true;

            tag_index = 0;
            UpdateAll();
          } break;

        case Keys.Down:
          {
            if (tag_index < unselected_tags_list.Items.Count - 1)
              tag_index++;

            e.SuppressKeyPress = true;

            UpdateUnselected();
          } break;

        case Keys.Up:
          {
            if (tag_index > 0)
              tag_index--;

            e.SuppressKeyPress = true;

            UpdateUnselected();
          } break;

        default:
          tag_index = 0; 
          break;
      }
    }

    private void unselected_tags_list_Click(object sender, EventArgs e)
    {
    }

    private void unselected_tags_list_MouseDown(object sender, MouseEventArgs e)
    {
    }

    private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
    }

    #region ILiveObject Members

    public event LapDog.LiveObjects.UpdateDelegate SignalUpdate;

    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ListBox selected_tags_list;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.ListBox unselected_tags_list;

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
      this.selected_tags_list = new System.Windows.Forms.ListBox();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.unselected_tags_list = new System.Windows.Forms.ListBox();
      this.SuspendLayout();
      // 
      // selected_tags_list
      // 
      this.selected_tags_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.selected_tags_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.selected_tags_list.Cursor = System.Windows.Forms.Cursors.No;
      this.selected_tags_list.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.selected_tags_list.FormattingEnabled = true;
      this.selected_tags_list.ItemHeight = 16;
      this.selected_tags_list.Location = new System.Drawing.Point(3, 3);
      this.selected_tags_list.Name = "selected_tags_list";
      this.selected_tags_list.Size = new System.Drawing.Size(194, 16);
      this.selected_tags_list.TabIndex = 0;
      this.selected_tags_list.SelectedValueChanged += new System.EventHandler(this.selected_tags_list_SelectedValueChanged);
      // 
      // textBox1
      // 
      this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
      this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBox1.Location = new System.Drawing.Point(3, 30);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(194, 15);
      this.textBox1.TabIndex = 1;
      this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
      this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
      // 
      // unselected_tags_list
      // 
      this.unselected_tags_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.unselected_tags_list.BackColor = System.Drawing.SystemColors.Control;
      this.unselected_tags_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.unselected_tags_list.Cursor = System.Windows.Forms.Cursors.Hand;
      this.unselected_tags_list.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.unselected_tags_list.FormattingEnabled = true;
      this.unselected_tags_list.ItemHeight = 16;
      this.unselected_tags_list.Location = new System.Drawing.Point(3, 62);
      this.unselected_tags_list.Name = "unselected_tags_list";
      this.unselected_tags_list.Size = new System.Drawing.Size(194, 80);
      this.unselected_tags_list.TabIndex = 2;
      this.unselected_tags_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.unselected_tags_list_MouseDown);
      this.unselected_tags_list.SelectedValueChanged += new System.EventHandler(this.unselected_tags_list_SelectedValueChanged);
      this.unselected_tags_list.Click += new System.EventHandler(this.unselected_tags_list_Click);
      // 
      // TagSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Controls.Add(this.unselected_tags_list);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.selected_tags_list);
      this.Name = "TagSelector";
      this.Size = new System.Drawing.Size(200, 162);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
