/*
 * Shows the search pop-up as a small WinForms form at the cursor, with a text box on top and a
 * panel of icon-and-caption rows below. TryShow builds the form once and reuses it until it is
 * disposed. Typing reruns the ranked search, and ShowResults rebuilds the rows. The form's key
 * preview moves the highlight, and Enter runs the search again to map the highlighted index back
 * to an item. A pick by key or click, or a loss of focus, is reported through RaiseSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App.Models2;
using Contouring.Text;
using FileRecords;
using Geometry.Model;

namespace App.Dependencies
{
	public class WinFormsPopup : SearchPopupBase
	{
		// UI layout
		private static int popupWidth = 200;

		// The form that floats above Revit as the controls are locked
		private Form popupForm = null;
		private TextBox searchBox = null;
		private Panel resultsPanel = null;

		// Track the currently selected index
		private int selectedIndex = 0;
		// Set once a choice is reported, so hiding the form does not report a cancel after it
		private bool choiceReported = false;
		public override bool TryShow(object owner)
		{
			ContainerControl containerControl = owner as ContainerControl;
			if (containerControl == null) return false;

			// Create the Form if this instance hasn't already created it
			if (popupForm == null || popupForm.IsDisposed)
			{
				popupForm = new Form()
				{
					FormBorderStyle = FormBorderStyle.FixedSingle,
					KeyPreview = true,
					MaximizeBox = false,
					MinimizeBox = false,
					ShowIcon = false,
					ShowInTaskbar = false,
					SizeGripStyle = SizeGripStyle.Hide,
					StartPosition = FormStartPosition.Manual,
					ClientSize = new System.Drawing.Size(popupWidth, 22),
					ControlBox = false,
					BackColor = System.Drawing.Color.White
				};
				popupForm.SuspendLayout();
				// Clearing the field here makes the next TryShow rebuild the form instead of
				// reusing a disposed one.
				popupForm.Disposed += delegate (object sender, EventArgs e)
				{
					popupForm.Close();
					popupForm = null;
					RaiseClosed();
				};
				searchBox = new TextBox()
				{
					BorderStyle = BorderStyle.FixedSingle,
					Dock = DockStyle.Top,
					Font = new System.Drawing.Font(StringTable.FontFamilyName(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0),
					Location = new System.Drawing.Point(0, 0),
					Size = new System.Drawing.Size(popupWidth, 22),
					TabIndex = 0,
					TextAlign = HorizontalAlignment.Left,
					WordWrap = false,
					Text = StringTable.GetString0()
				};
				searchBox.TextChanged += OnSearchTextChanged;
				// Leaving the text box hides the form and reports a cancel as a null selection,
				// unless a row was already chosen.
				searchBox.LostFocus += delegate (object sender, EventArgs e)
				{
					popupForm.Hide();
					if (!choiceReported) RaiseSelected(null);
				};
				popupForm.Controls.Add(searchBox);
				resultsPanel = new Panel()
				{
					Location = new System.Drawing.Point(0, 25),
					Size = new System.Drawing.Size(popupWidth, 1),
					TabIndex = 1
				};
				popupForm.Controls.Add(resultsPanel);
				// With KeyPreview on, the form sees keys before the text box. Handled keys are
				// suppressed so they never reach the text, and the default case lets every other
				// key through.
				popupForm.KeyDown += (sender, e) =>
				{
					e.SuppressKeyPress = true;
					List<IconStyle> l;
					switch (e.KeyData)
					{
						case Keys.Up:
							// Up and Down wrap around the rows: with 3 rows, Up from 0 goes to 2,
							// and Down from 2 goes to 0.
							if (--selectedIndex < 0)
								selectedIndex = resultsPanel.Controls.Count - 1;
							break;
						case Keys.Down:
							selectedIndex = (selectedIndex + 1) % resultsPanel.Controls.Count;
							break;
						case Keys.Return:
							// The rows hold no item, so the search is run again on the current
							// text, relying on the same order ShowResults drew. On the no-results
							// row the list is empty, and nothing is reported.
							l = ApiScanner.SearchRanked(Entries, searchBox.Text, MaxItems, ExactMatch);
							if (selectedIndex < l.Count)
							{
								RaiseSelected(l[selectedIndex], new Point2()
								{
									X = mouseLocation.X,
									Y = mouseLocation.Y
								});
								choiceReported = true;
								popupForm.Hide();
							}
							return;
						case Keys.Escape:
							popupForm.Hide();
							return;
						default:
							e.SuppressKeyPress = false;
							return;
					}
					// Only Up and Down reach here, and every row is repainted so that only the one
					// at selectedIndex is highlighted.
					for (int j = 0; j < resultsPanel.Controls.Count; j++)
						resultsPanel.Controls[j].BackColor = j == selectedIndex ? System.Drawing.SystemColors.MenuHighlight : System.Drawing.Color.Transparent;
				};
			}
			else
				searchBox.Text = StringTable.GetString0();
			searchBox.Width = popupWidth;

			// Remove all child controls
			resultsPanel.Controls.Clear();
			resultsPanel.Size = new System.Drawing.Size(popupWidth, 1);

			// Prepare the form
			choiceReported = false;
			// The cursor is captured once per show and reused as the location for any pick. With
			// the cursor at (500, 300), a form width of 200 and a text box height of 22, the form
			// is placed at (400, 289).
			mouseLocation = Cursor.Position;
			int form_H = searchBox.Height;
			int form_X = mouseLocation.X - (popupForm.Width / 2); // Left bound, ensures that the cursor is in the centre of autocomplete block
			int form_Y = mouseLocation.Y - (searchBox.Height / 2); // Upper bound, ensures that the cursor is in the centre of autocomplete block

			// Show the form
			popupForm.SetBounds(form_X, form_Y, popupForm.Width, form_H);
			popupForm.ResumeLayout(false);
			popupForm.PerformLayout();
			popupForm.Visible = false;
			popupForm.Show(containerControl);
			searchBox.Focus();
			// The pop-up opens with an empty result list, so only the no-results row shows until
			// the user types.
			ShowResults(new List<IconStyle>());
			return true;
		}
		protected override void SetQueryText(string text) => searchBox.Text = text;

		// Mouse location to place the pop-up near.
		private System.Drawing.Point mouseLocation;
		protected override void ShowResults(List<IconStyle> results)
		{
			//Prepare for updating the controls list
			selectedIndex = 0;
			int y = 0;
			int width = popupWidth;

			// Reset the form; the removed rows are disposed with their handles
			while (resultsPanel.Controls.Count > 0)
				resultsPanel.Controls[0].Dispose();

			// Add the new controls
			for (int i = 0; i < results.Count; i++)
			{
				IconStyle item = results[i];

				// label
				Label label = new Label()
				{
					Text = results[i].Caption,
					BackColor = System.Drawing.Color.Transparent,
					Cursor = System.Windows.Forms.Cursors.Hand,
					TextAlign = System.Drawing.ContentAlignment.MiddleLeft
				};
				label.Width = (int)Math.Ceiling(label.CreateGraphics().MeasureString(label.Text, label.Font).Width);
				label.MouseUp += delegate (object sender, MouseEventArgs args)
				{
					RaiseSelected(item, new Point2() { X = mouseLocation.X, Y = mouseLocation.Y });
					choiceReported = true;
					popupForm.Hide();
				};

				// picture
				PictureBox pictureBox = new PictureBox()
				{
					Image = item.Icon,
					Height = label.Height,
					Width = label.Height
				};
				// The icon is a square as tall as the label, and the caption starts 5 pixels to
				// its right.
				label.Location = new System.Drawing.Point(pictureBox.Width + 5, 0);

				// panel
				Panel panel = new Panel()
				{
					Width = label.Width + pictureBox.Width,
					Height = label.Height,
					Location = new System.Drawing.Point(0, y),
				};
				if (i == selectedIndex)
					panel.BackColor = System.Drawing.SystemColors.MenuHighlight;

				panel.Controls.Add(pictureBox);
				panel.Controls.Add(label);
				width = Math.Max(width, panel.Width);
				resultsPanel.Controls.Add(panel);
				y += panel.Height;
			}
			// After ShowResults the panel holds at least one row, which the modulo in the Down
			// handler relies on.
			if (results.Count == 0)
			{
				Label label = new Label()
				{
					Text = StringTable.NoResultsText(),
					BackColor = System.Drawing.Color.White,
					Location = new System.Drawing.Point(0, y),
					Width = popupWidth,
					TextAlign = System.Drawing.ContentAlignment.TopCenter
				};
				resultsPanel.Controls.Add(label);
				y += label.Height;
			}
			popupForm.Width = width;
			foreach (Control control in resultsPanel.Controls)
				control.Width = width;
			resultsPanel.Size = new System.Drawing.Size(width, y);
			// The results panel starts at y 25, so three rows of 23 pixels put its bottom at 94
			// and make the form 104 pixels tall.
			popupForm.Height = resultsPanel.Bottom + 10;
		}

		/// <summary>
		/// Each edit reruns the ranked search over all of Entries and redraws the rows, which
		/// resets the highlight to the first row.
		/// </summary>
		private void OnSearchTextChanged(object sender, EventArgs e) => ShowResults(ApiScanner.SearchRanked(Entries, searchBox.Text, MaxItems, ExactMatch));
	}
}
