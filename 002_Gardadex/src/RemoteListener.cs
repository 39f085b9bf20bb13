/*
 * Runs calls made on this remotable object on the application's synchronization context, so the
 * main window is only touched on its own thread. BringToFront, AddChannel and Quit use Send and
 * wait for the work to finish; the two dialog methods use Post and return at once.
 */
using System;
using System.Threading;

namespace Gardadex {
	public class RemoteListener: MarshalByRefObject {
		/// <summary>
		/// Returning null gives the remoting object an infinite lease, so it is not disconnected
		/// while the listener is needed.
		/// </summary>
		public override object InitializeLifetimeService() {
			return null;
		}

		public bool BringToFront() {
			// This is set inside the callback. It can be read afterwards because Send blocks until
			// the callback has run.
			bool quitting = false;

			GardadexApp.GlobalContext.Send(new SendOrPostCallback(delegate (object target) {
				if (GardadexApp.Exiting)
					quitting = true;
				else
					GardadexApp.MainWindow.BringToFront();
			}), null);

			return quitting;
		}

		public void AddChannel(string url) {
			GardadexApp.GlobalContext.Send(new SendOrPostCallback(delegate (object target) {
				GardadexApp.MainWindow.SelectFeed(GardadexApp.IdentifyFeed(url, null, true, true), true);
			}), null);
		}

		public void ShowPurchaseDialog() {
			GardadexApp.GlobalContext.Post(new SendOrPostCallback(delegate(object target) {
				GardadexApp.ShowRegistrationDialog(false);
			}), null);
		}

		public void ShowWelcomeScreen() {
			GardadexApp.GlobalContext.Post(new SendOrPostCallback(delegate(object target) {
				GardadexApp.WelcomeDialog.Show();
				GardadexApp.welcome_sound.Play();
			}), null);
		}

		public void Quit() {
			GardadexApp.GlobalContext.Send(new SendOrPostCallback(delegate(object target) {
				GardadexApp.Exit();
			}), null);
		}
	}
}
