/*
 * Lets the user queue loaded types and edit the extension-folder list, all through
 * RevitApplication.Current.SecondaryService. Loaded types appear as clickable TextBlocks in
 * SearchResultsPanel, filtered by ranked search on SearchBox. A quick repeat click queues a type
 * unless it is already present or excluded. Folders in FolderListPanel are marked for removal by a
 * gray background, and every folder change rebuilds both panels.
 */
using App.Queries;
using Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using RevitHelpers;
using System.Windows.Input;
using Geometry5;
using System.Windows.Media;
using App.Features;
using System.Collections.Generic;
using System;
using System.Linq;
using ObjectDiffing;
using System.Windows.Controls.Primitives;
using App.Controls;
namespace ElementSelection
{
    public partial class TypeFolderWindow : Window
    {
        /// <summary>
        /// Static, so shared by all windows. It is set only by a first click in тБлокКлик, and
        /// starting at MinValue means the very first click is never a repeat.
        /// </summary>
        static DateTime lastClickTime = DateTime.MinValue;
        public TypeFolderWindow()
        {
            InitializeComponent();
            // InitializeComponent must run first so the panels exist before they are filled.
            точнПоискОтфильтров();
            ТИПЫточнПоискОтфильтров();
            SearchBox.Focus();
        }
        void кнопкаОбзор(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A folder that is already listed is ignored, with no message.
                if (!RevitApplication.Current.SecondaryService.ExtensionPaths.Contains(fd.SelectedPath))
                {
                    RevitApplication.Current.SecondaryService.AddPath(fd.SelectedPath);
                    // Both panels are rebuilt after the path change, and the search text is reset
                    // to StringTable.Text010().
                    точнПоискОтфильтров();
                    SearchBox.Text = StringTable.Text010();
                    ТИПЫточнПоискОтфильтров();
                    MessageBox.Show(fd.SelectedPath + StringTable.FolderAddedSuffix());
                }
            }
        }
        void кнопкаОбзор8(object sender, RoutedEventArgs e)
        {
            // Takes the first block marked Gray by the folder click toggle. With several marked,
            // only that one is handled; with none marked, nothing happens.
            TextBlock СПИСОКВыбор = FolderListPanel.Children.Cast<TextBlock>().FirstOrDefault(univ => univ.Background == Brushes.Gray);

            if (СПИСОКВыбор == null)
                return;
            // If the service no longer lists the path, only a not-found message is shown and the
            // panels stay as they are.
            if (RevitApplication.Current.SecondaryService.ExtensionPaths.Contains(СПИСОКВыбор.Text))
            {
                RevitApplication.Current.SecondaryService.RemovePath(СПИСОКВыбор.Text);
                точнПоискОтфильтров();
                SearchBox.Text = StringTable.Text010();
                ТИПЫточнПоискОтфильтров();
                MessageBox.Show(СПИСОКВыбор.Text + StringTable.FolderRemovedSuffix());
            }
            else
                MessageBox.Show(СПИСОКВыбор.Text + StringTable.FolderNotFoundSuffix());
        }
        /// <summary>
        /// Always clears the results first. Escape or blank text resets the box and lists every
        /// loaded type; otherwise a fresh list is ranked against the text.
        /// </summary>
        void ТЭкстChanged(object sender, System.Windows.Input.KeyEventArgs key2)
        {
            StackPanel Просмотр = SearchResultsPanel;
            Просмотр.Children.Clear();
            if (key2.Key == Key.Escape || string.IsNullOrWhiteSpace((sender as TextBox)?.Text))
            {
                (sender as TextBox).Text = StringTable.Text010();
                вычислитНовыйСписок().ForEach(item => созсдатьВыбор(item.Label));
            }
            else
            {
                string query = (sender as TextBox).Text;
                var matches = DiffExtensions.SearchRanked(вычислитНовыйСписок(), query, 100, false);
                // When nothing matches, the panel gets one plain TextBlock with no click handler,
                // so nothing can be queued from it.
                if (matches.Count != 0)
                    matches.ForEach(item => созсдатьВыбор(item.Label));
                else
                    Просмотр.Children.Add(new TextBlock
                    {
                        Text = StringTable.NoMatchesText()
                    });
            }
        }
        /// <summary>
        /// A name that FindType cannot resolve only shows a message, and any exception is caught
        /// and shown as a message too.
        /// </summary>
        void кнопкаОбзор2(object sender, RoutedEventArgs e)
        {
            try
            {
                var выбранныйТип = TypeComboBox.Text;

                Type тип = RevitApplication.Current.SecondaryService.FindType(выбранныйТип);
                if (тип == null)
                {
                    MessageBox.Show(string.Format(StringTable.TypeNotFoundFormat(), выбранныйТип));
                    return;
                }
                RevitApplication.Current.SecondaryService.RemoveApplication(выбранныйТип);
                TypeComboBox.Items.Remove(TypeComboBox.Text);

                MessageBox.Show(string.Format(StringTable.TypeRemovedFormat(), выбранныйТип));
            }
            catch (Exception ed)
            {
                MessageBox.Show(string.Format(StringTable.TypeRemoveErrorFormat(), ed));
            }
        }
        void КомбоКликПравой(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The text is saved first because comboOptionsнормально clears the items.
            var текущееЧизло = TypeComboBox.Text;
            comboOptionsнормально();
            TypeComboBox.SelectedValue = текущееЧизло;
        }
        void comboOptionsнормально()
        {
            TypeComboBox.Items.Clear();
            foreach (Type type in RevitApplication.Current.SecondaryService.EnumerateTypes())
            {
                string name = type.ToString();
                if (!string.IsNullOrWhiteSpace(name))
                {
                    TypeComboBox.Items.Add(name);
                }
            }
        }
        void точнПоискОтфильтров()
        {
            StackPanel p = SearchResultsPanel;
            p.Children.Clear();
            вычислитНовыйСписок()
                .ForEach(x => созсдатьВыбор(x.Label));
        }
        /// <summary>
        /// The hover gray here is only visual, because marking for removal reads FolderListPanel,
        /// not this panel.
        /// </summary>
        void созсдатьВыбор(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Margin = new Thickness(2, 3, 2, 3);
            textBlock.Cursor = Cursors.Hand;
            textBlock.MouseLeftButtonUp += тБлокКлик;
            textBlock.MouseEnter += (s, e) =>
            {
                TextBlock t = s as TextBlock;
                t.Background = Brushes.Gray;
            };
            textBlock.MouseLeave += (s, e) =>
            {
                TextBlock t = s as TextBlock;
                t.Background = Brushes.Transparent;
            };
            SearchResultsPanel.Children.Add(textBlock);
        }
        /// <summary>
        /// A click within 500 ms of lastClickTime counts as a repeat. Only the first-click branch
        /// updates that time, so clicks at 0, 300 and 450 ms give one copy into SearchBox and two
        /// queue attempts.
        /// </summary>
        void тБлокКлик(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DateTime now = DateTime.Now;
            if ((now - lastClickTime).TotalMilliseconds >= 500)
            {
                SearchBox.Text = (sender as TextBlock).Text;
                lastClickTime = DateTime.Now;
            }
            else
            {
                string name = (sender as TextBlock).Text;
                // Types are matched by ToString, the same text used for the label. Already present
                // is checked before excluded, and only a type in neither list is queued.
                if (RevitApplication.Current.SecondaryService.EnumerateTypes().Any(b => b.ToString() == name))
                    MessageBox.Show(string.Format(StringTable.TypeAlreadyAddedFormat(), name));
                else
                if (RevitApplication.Current.SecondaryService.GetRibbonTypes().Any(b => b.ToString() == name))
                    MessageBox.Show(string.Format(StringTable.TypeExcludedFormat(), name));
                else
                {
                    RevitApplication.Current.SecondaryService.QueueType(name);
                    MessageBox.Show(string.Format(StringTable.TypeAddedFormat(), name));
                }
            }
        }
        void ТИПЫточнПоискОтфильтров()
        {
            var p = FolderListPanel;
            p.Children.Clear();

            foreach (string folder in RevitApplication.Current.SecondaryService.ExtensionPaths)
            {
                TextBlock folderBlock = new TextBlock
                {
                    Text = folder,
                    Margin = new Thickness(2, 3, 2, 3),
                    Cursor = Cursors.Hand,
                };
                // The lambda captures its own folderBlock and toggles it between Gray and
                // Transparent, so several folders can be marked at once.
                folderBlock.MouseLeftButtonUp += (s, e) =>
                {
                    if (folderBlock.Background == Brushes.Gray)
                        folderBlock.Background = Brushes.Transparent;
                    else
                        folderBlock.Background = Brushes.Gray;
                };
                p.Children.Add(folderBlock);
            }
        }
        /// <summary>
        /// Builds a new list on every call, labelling each type by ToString and keeping the type
        /// itself as Payload.
        /// </summary>
        List<ImageItem> вычислитНовыйСписок() => RevitApplication.Current.SecondaryService.GetLoadedTypes().Select(b => new ImageItem { Payload = b, Label = b.ToString() }).ToList();
    }
}
