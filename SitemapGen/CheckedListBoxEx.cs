/*
 * Re-sorts the list's items by a settable rank for each check state, using a stable insertion
 * sort. OnItemCheck defers the sort through BeginInvoke, because the new state is stored only
 * after the event. The counted BeginUpdate and EndUpdate pair blocks that deferred sort during a
 * batch, and each EndUpdate sorts once. While Order rebuilds the list, the ordering flag returns
 * early from OnItemCheck, so re-adding checked items raises no ItemCheck and schedules no further
 * sort.
 */
using System;
using System.Windows.Forms;

namespace SitemapGen
{
	/// <summary>
	/// A CheckedListBox that keeps its items ordered by the position
	/// given to each check state (equal positions keep their order).
	/// </summary>
	public class CheckedListBoxEx : System.Windows.Forms.CheckedListBox
	{
		private int positionChecked;
		private int positionIndeterminate;
		private int positionUnchecked;
		/// <summary>
		/// Nesting depth of the public BeginUpdate calls; a check schedules a sort only while this
		/// is zero.
		/// </summary>
		private int updating;
		private bool ordering;

		public int PositionChecked
		{
			get {return this.positionChecked;}
			set {this.positionChecked = value;}
		}

		public int PositionIndeterminate
		{
			get {return this.positionIndeterminate;}
			set {this.positionIndeterminate = value;}
		}

		public int PositionUnchecked
		{
			get {return this.positionUnchecked;}
			set {this.positionUnchecked = value;}
		}

		public new void BeginUpdate()
		{
			this.updating++;
			base.BeginUpdate();
		}

		public new void EndUpdate()
		{
			base.EndUpdate();
			this.updating--;
			Order();
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (this.ordering)
			{
				return;
			}
			base.OnItemCheck(ice);
			if (this.updating == 0 && this.IsHandleCreated)
			{
				this.BeginInvoke(new MethodInvoker(Order));	//after the new state is set
			}
		}

		private int Position(CheckState state)
		{
			if (state == CheckState.Checked)
			{
				return this.positionChecked;
			}
			if (state == CheckState.Indeterminate)
			{
				return this.positionIndeterminate;
			}
			return this.positionUnchecked;
		}

		private void Order()
		{
			int count = this.Items.Count;
			object[] items = new object[count];
			CheckState[] states = new CheckState[count];
			bool moved = false;
			for (int i = 0; i < count; i++)
			{
				CheckState state = GetItemCheckState(i);
				int j = i;
				// Example: ranks Checked 0 and Unchecked 1 with states Unchecked, Checked; the
				// checked item shifts left past the unchecked one. Items of equal rank never
				// shift, so they keep their order.
				while (j > 0 && Position(states[j - 1]) > Position(state))
				{
					items[j] = items[j - 1];
					states[j] = states[j - 1];
					j--;
					moved = true;
				}
				items[j] = this.Items[i];
				states[j] = state;
			}
			if (!moved)
			{
				return;
			}
			this.ordering = true;
			base.BeginUpdate();
			this.Items.Clear();
			for (int i = 0; i < count; i++)
			{
				this.Items.Add(items[i], states[i]);
			}
			base.EndUpdate();
			this.ordering = false;
		}
	}
}
