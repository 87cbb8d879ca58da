/*
 * Implements the search popup as a small owned WinForms form that holds a search box above a panel
 * of clickable rows, centred on the mouse cursor. ShowFor builds the form once and wires its
 * handlers, then resets the text, rows and bounds on every call before showing it. Typing re-ranks
 * Items, and RenderItems rebuilds the rows and resizes the form. Arrow keys move selectedIndex
 * over the panel rows, Enter or a click reports the entry at that index, and itemReported,
 * cursorPosition and selectedIndex are the state these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Strings;
using Documents;
using FileRecords;
using Geometry;

namespace App.ActivityReport
{
    public partial class WinFormsAutoComplete : AutoCompleteBase
    {
        /// <summary>
        /// The form, box and panel belong to the instance, so each instance has its own popup.
        /// </summary>
        static int popupWidth;
        Form aKn;
        TextBox searchBox;
        Panel itemsPanel;
        /// <summary>
        /// Set once a row is picked, so the focus loss that follows hiding the form doesn't also
        /// report a null pick; cleared on every ShowFor.
        /// </summary>
        bool itemReported;
        int selectedIndex;
        /// <summary>
        /// Screen position of the cursor when the popup was last shown; picks report this point,
        /// not where the row was clicked.
        /// </summary>
        Point cursorPosition;
        public WinFormsAutoComplete() { cursorPosition = new Point(); }
        static WinFormsAutoComplete() { popupWidth = 200; }
        public override bool ShowFor(object owner)
        {
            ContainerControl container = owner as ContainerControl;
            // Only a ContainerControl owner is accepted; any other owner returns false and shows
            // nothing.
            if (container == null) { return false; }
            if (aKn == null || aKn.IsDisposed)
            {
                Form form = new Form();
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                // KeyPreview lets the form's KeyDown see arrows, Enter and Escape before the text
                // box does.
                form.KeyPreview = true;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.SizeGripStyle = SizeGripStyle.Hide;
                form.StartPosition = FormStartPosition.Manual;
                form.ClientSize = new Size(popupWidth, 22);
                form.ControlBox = false;
                form.BackColor = Color.White;
                aKn = form;
                aKn.SuspendLayout();
                // Disposal clears the reference, so the next ShowFor builds a fresh form.
                aKn.Disposed += delegate { aKn.Close(); aKn = null; RaiseDismissed(); };
                TextBox textBox = new TextBox();
                textBox.BorderStyle = BorderStyle.FixedSingle;
                textBox.Dock = DockStyle.Top;
                textBox.Font = new System.Drawing.Font(StringTable.aVt(), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                textBox.Location = new Point(0, 0);
                textBox.Size = new Size(popupWidth, 22);
                textBox.TabIndex = 0;
                textBox.TextAlign = HorizontalAlignment.Left;
                textBox.WordWrap = false;
                textBox.Text = StringTable.Text9();
                searchBox = textBox;
                searchBox.TextChanged += delegate
                {
                    List<MenuEntry> matches = MenuSearch.SearchRanked(Items, searchBox.Text, MaxItems, PrefixMatch);
                    RenderItems(matches);
                };
                searchBox.LostFocus += delegate { aKn.Hide(); if (!itemReported) RaiseItemSelected(null); };
                aKn.Controls.Add(searchBox);
                Panel panel = new Panel();
                panel.Location = new Point(0, 25);
                panel.Size = new Size(popupWidth, 1);
                panel.TabIndex = 1;
                itemsPanel = panel;
                aKn.Controls.Add(itemsPanel);
                // Every key is swallowed up front, and only the default branch lets ordinary
                // typing through to the box.
                aKn.KeyDown += delegate (object sender, KeyEventArgs e)
                {
                    e.SuppressKeyPress = true;
                    switch (e.KeyData)
                    {
                        // Up from row 0 wraps to the last row, so with 3 rows 0 becomes 2; Down
                        // wraps by modulo, so 2 becomes 0.
                        case Keys.Up: { selectedIndex--; if (selectedIndex < 0)  selectedIndex = itemsPanel.Controls.Count - 1; break; }
                        case Keys.Down: { selectedIndex = ( selectedIndex + 1) % itemsPanel.Controls.Count; break; }
                        // The rows hold no entries, so Enter reruns the same search on the current
                        // text to map selectedIndex back to an entry; itemReported is set before
                        // Hide so the focus loss that follows sees it.
                        case Keys.Enter: { List<MenuEntry> matches = MenuSearch.SearchRanked(Items, searchBox.Text, MaxItems, PrefixMatch); if ( selectedIndex < matches.Count) { RaiseItemSelected(matches[selectedIndex], new Point2() { DLr = cursorPosition.X, DLS = cursorPosition.Y }); itemReported = true; aKn.Hide(); } return; }
                        case Keys.Escape: { aKn.Hide(); return; }
                        default: { e.SuppressKeyPress = false; return; }
                    }
                    // Reached only after Up or Down, which break instead of returning; it repaints
                    // so that just the selected row is highlighted.
                    for (int index = 0; index < itemsPanel.Controls.Count; index++)
                    {
                        Control control = itemsPanel.Controls[index];
                        control.BackColor = index == selectedIndex ? SystemColors.MenuHighlight : Color.Transparent;
                    }
                };
            }
            // Reset on every call, even when the form already existed, because the last session
            // left its text, rows and size behind.
            searchBox.Text = StringTable.Text9(); searchBox.Width = popupWidth;
            while (itemsPanel.Controls.Count > 0) itemsPanel.Controls[0].Dispose(); itemsPanel.Size = new Size(popupWidth, 1);
            // Centres the form horizontally on the cursor and vertically on the box: a cursor at
            // (500, 300) with form width 200 and box height 22 gives left 400 and top 289. The
            // height covers only the box until rows are rendered.
            itemReported = false; cursorPosition = Cursor.Position; int height = searchBox.Height, left = cursorPosition.X - aKn.Width / 2, top = cursorPosition.Y - searchBox.Height / 2;
            aKn.SetBounds(left, top, aKn.Width, height);
            aKn.ResumeLayout(false); aKn.PerformLayout();
            // Shown with the container as owner; the final RenderItems call with an empty list
            // shows the no-match label until the text changes.
            aKn.Visible = false; aKn.Show(container); searchBox.Focus(); RenderItems(new List<MenuEntry>());
            return true;
        }
        protected override void SetText(string text)
        {
            searchBox.Text = text;
        }
        /// <summary>
        /// Rebuilds every row from scratch and resets the selection to the first row; the form
        /// width becomes the larger of popupWidth and the widest row, and every row is stretched to
        /// it.
        /// </summary>
        protected override void RenderItems(List<MenuEntry> items)
        {
            selectedIndex = 0;
            int top = 0, width = popupWidth;
            while (itemsPanel.Controls.Count > 0) itemsPanel.Controls[0].Dispose();
            for (int index = 0; index < items.Count; index++)
            {
                MenuEntry entry = items[index];
                Label label = new Label() { Text = entry.DisplayName, BackColor = Color.Transparent, Cursor = Cursors.Hand, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                // Measures the rendered text so the label is as wide as its name, rounded up to
                // whole pixels.
                label.Width = (int)Math.Ceiling(label.CreateGraphics().MeasureString(label.Text, label.Font).Width);
                // entry is declared inside the loop, so each handler captures the entry for its
                // own row.
                label.MouseUp += delegate { RaiseItemSelected( entry, new Point2() { DLr = cursorPosition.X, DLS = cursorPosition.Y }); itemReported = true; aKn.Hide(); };
                PictureBox picture = new PictureBox() { Image = entry.Icon };
                // The icon box is square, sized to the label's height.
                picture.Height = label.Height; picture.Width = label.Height;
                label.Location = new Point(picture.Width + 5, 0);
                Panel row = new Panel(); row.Width = label.Width + picture.Width; row.Height = label.Height; row.Location = new Point(0, top);
                if ( index == selectedIndex) row.BackColor = SystemColors.MenuHighlight;
                row.Controls.Add(picture);  row.Controls.Add(label);
                width = Math.Max(width, row.Width); itemsPanel.Controls.Add(row);
                top += row.Height;
            }
            if (items.Count == 0)
            {
                Label emptyLabel = new Label() { Text = StringTable.aVU(), BackColor = Color.White, Location = new Point(0, top), Width = popupWidth, TextAlign = System.Drawing.ContentAlignment.TopCenter };
                itemsPanel.Controls.Add(emptyLabel);
                top += emptyLabel.Height;
            }
            // The height follows the rows: the panel starts at y 25, so rows totalling 69 pixels
            // give a form height of 25 + 69 + 10 = 104.
            aKn.Width = width; foreach (Control control in itemsPanel.Controls) control.Width = width; itemsPanel.Size = new Size(width, top);
            aKn.Height = itemsPanel.Bottom + 10;
        }
    }
}
