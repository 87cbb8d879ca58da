/*
 * Keeps a WPF ListView's last GridView column filling the leftover width, and shows WinForms open
 * and save dialogs limited to given extensions. The sizing runs once, then again on every list
 * resize and on every matching property change of another column. Both dialogs pass their
 * extensions to GenerateFilter, which normalizes them, builds Filter and hooks SelectFile to
 * FileOk so that a name with an unlisted extension is refused. Each dialog returns the chosen
 * path, or null on cancel.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;

namespace App.Features
{
  public static class WindowHelpers
  {
    /// <summary>
    /// Кастомный обработчик события загрузки колонок в listview для настройки ширины
    /// </summary>
    public static void AutoSizeLastColumn(this ListView listView)
    {
      // With no GridView or no columns there is nothing to size, and Last() in the sizing method
      // would throw on an empty column list.
      if (!(listView?.View is GridView view) || view.Columns.Count == 0)
        return;

      SetLastColumnWidthManual(listView);
      listView.SizeChanged += SetLastColumnWidthManual;
      // The last column is not watched, so setting its Width cannot trigger another resize from
      // here.
      foreach (var column in view.Columns.Take(view.Columns.Count - 1))
      {
        ((INotifyPropertyChanged)column).PropertyChanged += (s, e) =>
          ListView_PropertyChanged(s, e, listView);
      }
    }

    private static void ListView_PropertyChanged(object sender,
      PropertyChangedEventArgs e,
      ListView listView)
    {
      if (e.PropertyName == StringTable.Text548())
        SetLastColumnWidthManual(listView);
    }

    private static void SetLastColumnWidthManual(object sender, SizeChangedEventArgs e) =>
      SetLastColumnWidthManual((ListView)sender);

    private static void SetLastColumnWidthManual(this ListView c)
    {
      var gridView = (GridView)c.View;
      var lastColumn = gridView.Columns.Last();
      // The last column gets the leftover width minus a 30-unit margin, clamped at zero: a list
      // 500 wide with columns 100, 150 and 200 (last) gives 500 - 450 + 200 - 30 = 220.
      lastColumn.Width = Math.Max(0, c.ActualWidth
                                     - gridView.Columns.Sum(column => column.ActualWidth)
                                     + lastColumn.ActualWidth
                                     - 30);
    }

    /// <summary>
    /// Создает и управляет диалоговым окном выбора файла, позволяя выбрать один файл для открытия.
    /// </summary>
    /// <param name="filter">Набор фильтров для типа выбираемого файла. Например ("jpg", "png")</param>
    /// <returns>Возвращает полное имя(путь и имя) выбранного файла</returns>
    public static string ShowOpenFileDialog(string filter = null) => ShowOpenFileDialog(new[] {filter});

    /// <summary>
    /// A null argument becomes a one-element array holding null, which GenerateFilter drops, so the
    /// dialog has no filter.
    /// </summary>
    public static string ShowSaveFileDialog(string filter = null) => ShowSaveFileDialog(new[] {filter});

    public static string ShowOpenFileDialog(string[] filters)
    {
      string result = null;
      using (var FileDialog = new System.Windows.Forms.OpenFileDialog {Multiselect =
          false})
      {
        FileDialog.GenerateFilter(filters);
        if (FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          result = FileDialog.FileName;
      }

      return result;
    }

    public static string ShowSaveFileDialog(string[] filters)
    {
      string result = null;
      using (System.Windows.Forms.FileDialog FileDialog = new System.Windows.Forms.SaveFileDialog())
      {
        FileDialog.GenerateFilter(filters);
        if (FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          result = FileDialog.FileName;
      }

      return result;
    }

    private static void GenerateFilter(this System.Windows.Forms.FileDialog FileDialog,
      string[] filters)
    {
      // Blank entries are dropped, dots are trimmed from both ends and the rest is lowercased, so
      // ".JPG" becomes "jpg"; if nothing remains, no Filter or FileOk check is set.
      if ((filters = filters?.Where(c => !string.IsNullOrWhiteSpace(c))
                            .Select(c => c.Trim('.').ToLower())
                            .ToArray()) != null
          && filters.Length > 0)
      {
        string filterString;
        // DefaultExt with AddExtension appends the single extension to a name typed without one.
        if (filters.Length == 1)
        {
          string ext = filters[0];
          // форматы сохраняемых и загружаемых файлов
          FileDialog.DefaultExt = ext;
          // расширения сохраняемых файлов
          FileDialog.AddExtension = true;
          filterString = StringTable.GetString96() + ext + StringTable.Text549() + ext;
        }
        else
        {
          // The first part joins every extension into one list; the second adds, for each
          // extension, its lowercase and uppercase forms.
          filterString = StringTable.Text550()
                       + string.Join(StringTable.GetString168(),
                           filters.Select(c => StringTable.GetString96() + c));
          filterString += StringTable.Text551()
                        + string.Join(StringTable.Text552(),
                            filters.Select(c => StringTable.avR() + c
                                                   + StringTable.avr() + c.ToUpper()));
        }

        // кастомный обработчик события загрузки файла
        FileDialog.FileOk += (s, e) => SelectFile(s, e, filters);
        FileDialog.Filter = filterString;
      }

      // This is set even without filters, so the open dialog also accepts a path to a file that
      // does not exist.
      FileDialog.CheckFileExists = false;
    }

    private static void SelectFile(object sender,
      CancelEventArgs e,
      string[] filter)
    {
      var dialog = sender as System.Windows.Forms.FileDialog;
      if (dialog != null && filter != null && filter.Length > 0)
      {
        // The extension is the text after the last dot of the full path, lowercased:
        // "C:\pics\a.backup.PNG" gives "png".
        var format = dialog.FileName.Split('.').Last().ToLower();
        if (filter.All(c => c != format))
        {
          string filters;
          if (filter.Length == 1)
            filters = filter[0] ?? StringTable.GetString1();
          else
          {
            filter = filter.Select(c => StringTable.GetString96() + c).ToArray();
            filters = string.Join(StringTable.GetString168(), filter.Take(filter.Length - 1))
                    + StringTable.Text553() + filter.Last();
          }

          System.Windows.Forms.MessageBox.Show(StringTable.Text554()
                                             + filters
                                             + StringTable.Text555());
          // Cancelling FileOk keeps the dialog open for another choice instead of returning the
          // refused name.
          e.Cancel = true;
        }
      }
    }
  }
}
