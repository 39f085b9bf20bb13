/*
 * Defines the event data and handler signature for an image list panel event that reports the
 * index of the selected item.
 */
using System;
using System.Windows.Forms;


namespace CustomUIControls
{
	public class ImageListPanelEventArgs : System.EventArgs
	{
		public int SelectedItem;
		
		public ImageListPanelEventArgs(int selectedItem) : base ()
		{
			SelectedItem = selectedItem;
		}
	}
	public delegate void ImageListPanelEventHandler(object sender, ImageListPanelEventArgs ilpea);
}
