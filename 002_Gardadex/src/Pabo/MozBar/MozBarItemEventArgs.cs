/*
 * Two event-argument types each carry one value about a changed item: a color, or the item state
 * whose border style changed. Their parameterless constructors default to Background and Normal.
 */
using System;

namespace Pabo.MozBar {
	// Color changed event args
	public class ItemColorChangedEventArgs : EventArgs {
		private MozItemColor m_color;

		public ItemColorChangedEventArgs() {
			this.m_color = MozItemColor.Background;
		}

		public ItemColorChangedEventArgs(MozItemColor color) {
			this.m_color = color;
		}

		public MozItemColor Color {
			get { return m_color; }
		}
	}

	public class ItemBorderStyleChangedEventArgs : EventArgs {
		private MozItemState m_state;

		public ItemBorderStyleChangedEventArgs() {
			this.m_state = MozItemState.Normal;
		}

		public ItemBorderStyleChangedEventArgs(MozItemState state) {
			this.m_state = state;
		}

		public MozItemState State {
			get { return m_state; }
		}
	}
}
