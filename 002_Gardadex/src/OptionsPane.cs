/*
 * Base UserControl for one page of an options dialog, carrying a title, an image, a flag saying
 * whether it supports restoring defaults, and a list of message bars. The lifecycle hooks are all
 * empty virtual methods, so a subclass overrides only the ones it needs.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Gardadex
{
	public class OptionsPane : UserControl
	{
		private string title = null;
		private System.Drawing.Image image = null;
		private bool supportDefaults = false;

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Appearance" )]
		public string Title { get { return title; } set { title = value; } }

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Appearance" )]
		public System.Drawing.Image Image { get { return image; } set { image = value; } }

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Behavior" )]
		[System.ComponentModel.DefaultValue( false )]
		public bool SupportDefaults { get { return supportDefaults; } set { supportDefaults = value; } }

		[System.ComponentModel.Browsable( true )]
		private List<OptionsPaneMessageBar> messageBars = new List<OptionsPaneMessageBar>();

		/// <summary>
		/// The list itself is returned, so callers add or remove bars in place.
		/// </summary>
		public List<OptionsPaneMessageBar> MessageBars { get { return messageBars; } }

		[System.ComponentModel.Description( "Called once when the options dialog is first loaded." )]
		public virtual void Init()
		{
		}

		[System.ComponentModel.Description( "Called each time the pane is selected as the current pane." )]
		public virtual void Activate()
		{
		}

		public virtual void Save()
		{
		}

		public virtual void Cancel()
		{
		}

		public virtual void Close()
		{
		}

		public virtual void Defaults()
		{
		}

		/// <summary>
		/// Returns true, so a pane that does not override this never blocks closing.
		/// </summary>
		public virtual bool VerifyClose()
		{
			return true;
		}
	}
}
