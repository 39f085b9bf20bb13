/*
 * A number box paired with a unit drop-down that together read and write a nullable TimeSpan. The
 * unit flags choose which units appear, but only once, because OnLoad builds the drop-down from
 * them. Reading parses the text in the selected unit; writing picks the largest enabled unit that
 * holds the value as a whole number. Months, years and decades are fixed lengths of 30, 365 and
 * 3650 days.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gardadex
{
  public class TimeSpanPicker : UserControl
  {
    static List<char> acceptableCharacters = new List<char>("0123456789.\b".ToCharArray());
    /// <summary>
    /// Defaults: minutes through years are on; milliseconds, seconds and decades are off.
    /// </summary>
    bool milliseconds;
    public bool Milliseconds
    {
      get { return milliseconds; }
      set { milliseconds = value; }
    }

    bool seconds = false;
    public bool Seconds
    {
      get { return seconds; }
      set { seconds = value; }
    }

    bool minutes = true;
    public bool Minutes
    {
      get { return minutes; }
      set { minutes = value; }
    }

    bool hours = true;
    public bool Hours
    {
      get { return hours; }
      set { hours = value; }
    }

    bool days = true;
    public bool Days
    {
      get { return days; }
      set { days = value; }
    }

    bool weeks = true;
    public bool Weeks
    {
      get { return weeks; }
      set { weeks = value; }
    }

    bool months = true;
    public bool Months
    {
      get { return months; }
      set { months = value; }
    }

    bool years = true;
    public bool Years
    {
      get { return years; }
      set { years = value; }
    }

    bool decades = false;

    public bool Decades
    {
      get { return decades; }
      set { decades = value; }
    }

    public TimeSpanPicker()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The last value set; OnLoad shows it again once the unit list exists.
    /// </summary>
    TimeSpan? assigned;

    /// <summary>
    /// Reads as null when no unit is selected or the text does not parse, empty text included;
    /// weeks, months, years and decades convert through days, e.g. 2 in Months gives 60 days.
    /// </summary>
    public TimeSpan? TimeSpan
    {
      get
			{
				try
				{
					switch ((string)units_combo.SelectedItem)
					{
						case "Milliseconds":
							return System.TimeSpan.FromMilliseconds(Double.Parse(value_textBox.Text));
						case "Seconds":
							return System.TimeSpan.FromSeconds(Double.Parse(value_textBox.Text));
						case "Minutes":
							return System.TimeSpan.FromMinutes(Double.Parse(value_textBox.Text));
						case "Hours":
							return System.TimeSpan.FromHours(Double.Parse(value_textBox.Text));
						case "Days":
							return System.TimeSpan.FromDays(Double.Parse(value_textBox.Text));
						case "Weeks":
							return System.TimeSpan.FromDays(Double.Parse(value_textBox.Text) * 7);
						case "Months":
							return System.TimeSpan.FromDays(Double.Parse(value_textBox.Text) * 30);
						case "Years":
							return System.TimeSpan.FromDays(Double.Parse(value_textBox.Text) * 365);
						case "Decades":
							return System.TimeSpan.FromDays(Double.Parse(value_textBox.Text) * 3650);
						default:
							return null;
					}
				}
				catch { return null; }
			}
			set
			{
				// A null assignment is ignored, so neither the shown value nor the remembered one
				// changes.
				if (!value.HasValue)
					return;
				// Stored before the unit checks, so OnLoad can reapply it even if no unit fits
				// yet.
				assigned = value;

				// Units are tried from largest to smallest, and the first enabled one that divides
				// the value exactly wins. E.g. 14 days with the defaults is not a whole number of
				// years or months but is 2 weeks, so it shows 2 in Weeks; 90 minutes fails days
				// and hours and shows 90 in Minutes. A zero span takes the first enabled unit, 0
				// Years with the defaults.
				if (decades)
				{
					if ((value.Value.TotalDays % 3650) == 0)
					{
						units_combo.SelectedItem = "Decades";
						value_textBox.Text = (value.Value.TotalDays / 3650).ToString();
						goto done;
					}
				}
				if (years)
				{
					if ((value.Value.TotalDays % 365) == 0)
					{
						units_combo.SelectedItem = "Years";
						value_textBox.Text = (value.Value.TotalDays / 365).ToString();
						goto done;
					}
				}
				if (months)
				{
					if ((value.Value.TotalDays % 30) == 0)
					{
						units_combo.SelectedItem = "Months";
						value_textBox.Text = (value.Value.TotalDays / 30).ToString();
						goto done;
					}
				}
				if (weeks)
				{
					if ((value.Value.TotalDays % 7) == 0)
					{
						units_combo.SelectedItem = "Weeks";
						value_textBox.Text = (value.Value.TotalDays / 7).ToString();
						goto done;
					}
				}
				if (days)
				{
					if ((value.Value.TotalDays % 1) == 0)
					{
						units_combo.SelectedItem = "Days";
						value_textBox.Text = value.Value.TotalDays.ToString();
						goto done;
					}
				}
				if (hours)
				{
					if ((value.Value.TotalHours % 1) == 0)
					{
						units_combo.SelectedItem = "Hours";
						value_textBox.Text = value.Value.TotalHours.ToString();
						goto done;
					}
				}
				if (minutes)
				{
					if ((value.Value.TotalMinutes % 1) == 0)
					{
						units_combo.SelectedItem = "Minutes";
						value_textBox.Text = value.Value.TotalMinutes.ToString();
						goto done;
					}
				}
				if (seconds)
				{
					if ((value.Value.TotalSeconds % 1) == 0)
					{
						units_combo.SelectedItem = "Seconds";
						value_textBox.Text = value.Value.TotalSeconds.ToString();
						goto done;
					}
				}
				if (milliseconds)
				{
					if ((value.Value.TotalMilliseconds % 1) == 0)
					{
						units_combo.SelectedItem = "Milliseconds";
						value_textBox.Text = value.Value.TotalMilliseconds.ToString();
						goto done;
					}
				}
				// If no enabled unit fits, e.g. 90 seconds with seconds and milliseconds off, the
				// text and unit are left unchanged.
				done: Invalidate(true);
			}
    }

    /// <summary>
    /// The unit list is built once, here, from the flags, so the flags must be set before the
    /// control loads; a value set before then is shown again in its unit.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      // Units are added from smallest to largest.
      base.OnLoad(e);

      if (milliseconds)
        units_combo.Items.Add("Milliseconds");

      if (seconds)
        units_combo.Items.Add("Seconds");

      if (minutes)
        units_combo.Items.Add("Minutes");

      if (hours)
        units_combo.Items.Add("Hours");

      if (days)
        units_combo.Items.Add("Days");

      if (weeks)
        units_combo.Items.Add("Weeks");

      if (months)
        units_combo.Items.Add("Months");

      if (years)
        units_combo.Items.Add("Years");

      if (decades)
        units_combo.Items.Add("Decades");

      // Days is the default unit, then any value assigned earlier is shown again and overrides it;
      // with none, assigned is null and the setter changes nothing.
      units_combo.SelectedItem = "Days";
      TimeSpan = assigned;
    }

    /// <summary>
    /// Only digits, '.' and Backspace reach the text box; every other character is swallowed.
    /// </summary>
    private void value_textBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (!acceptableCharacters.Contains(e.KeyChar))
        e.Handled = true;
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox value_textBox;
    private System.Windows.Forms.ComboBox units_combo;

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
      this.value_textBox = new System.Windows.Forms.TextBox();
      this.units_combo = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // value_textBox
      // 
      this.value_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.value_textBox.Location = new System.Drawing.Point(0, 0);
      this.value_textBox.Multiline = true;
      this.value_textBox.Name = "value_textBox";
      this.value_textBox.Size = new System.Drawing.Size(106, 21);
      this.value_textBox.TabIndex = 0;
      this.value_textBox.WordWrap = false;
      this.value_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.value_textBox_KeyPress);
      // 
      // units_combo
      // 
      this.units_combo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.units_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.units_combo.FormattingEnabled = true;
      this.units_combo.Location = new System.Drawing.Point(106, 0);
      this.units_combo.Name = "units_combo";
      this.units_combo.Size = new System.Drawing.Size(94, 21);
      this.units_combo.TabIndex = 1;
      // 
      // TimeSpanPicker
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.units_combo);
      this.Controls.Add(this.value_textBox);
      this.Name = "TimeSpanPicker";
      this.Size = new System.Drawing.Size(200, 21);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
