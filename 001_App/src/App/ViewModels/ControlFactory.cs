/*
 * Turns a model item collection into a WPF dialog. BuildDialog lays out each item as one grid row
 * holding an icon, a title-cased label and an editor, then adds OK and Cancel buttons in a final
 * row. CreateControl sends each field through dynamic overload resolution to a typed Create
 * method. Those methods share CreateFieldTextBox and CreateRowsControl, which keep the source item
 * in Tag. Rows holding a SearchBox start at a fixed pixel height and switch to proportional sizing
 * only in the Loaded handler, once the window has measured itself. Every public builder logs and
 * returns null when its argument is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Analytics;
using App.Controls;
using App.Features;
using App.Models;
using Diagnostics;
using Models2;
using Resources;
using ItemCollection = Models2.ItemCollection;

namespace App.ViewModels;

public static class ControlFactory
{
	/// <summary>
	/// The window takes its height from its content, because Height is NaN and SizeToContent is
	/// Height. Its width and height are capped by the screen limits in the metrics.
	/// </summary>
	public static ViewModelWindow BuildDialog(this ItemCollection collection, ScreenMetrics metrics = null)
	{
		if (collection == null)
		{
			var message = StringTable.GetCachedText632();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		double buttonWidth = 75d;
		var layout = metrics;
		var dialog = new ViewModelWindow
		{
			Title = collection.Description,
			SizeToContent = SizeToContent.Height,
			ResizeMode = ResizeMode.CanResizeWithGrip,
			Width = 500d,
			MinWidth = 400d,
			MaxWidth = layout.ScreenWidthLimit,
			Height = double.NaN,
			MaxHeight = layout.ScreenHeightLimit
		};
		// There are three columns: a 24-pixel icon column, a label column fixed at
		// layout.MinWidth, and a star-sized editor column that takes the remaining width.
		var grid =
			new Grid
			{
				Margin = new(layout.Padding, layout.Spacing, layout.Padding, layout.Spacing)
			};
		grid.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new(24d)
		});
		grid.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new(layout.MinWidth)
		});
		grid.ColumnDefinitions.Add(new ColumnDefinition());
		dialog.Content = grid;
		// row advances once per item. After the loop it equals the item count, which is the index
		// of the button row added below.
		var row = 0;
		var groupRows = new List<int>();
		foreach (var field in collection.Items)
		{
			var control = CreateControl(field, layout);
			// SearchBox rows get a fixed pixel height of layout.MaxWidth for the first layout
			// pass. Their indexes are kept in groupRows so ExpandGroupRows can make them stretch
			// later. All other rows size to their content.
			if (control is SearchBox)
			{
				groupRows.Add(row);
				grid.RowDefinitions.Add(new RowDefinition
				{
					Height = new GridLength(layout.MaxWidth, GridUnitType.Pixel)
				});
			}
			else
			{
				grid.RowDefinitions.Add(new RowDefinition
				{
					Height = GridLength.Auto
				});
			}
			grid.Children.Add(control);
			control.VerticalAlignment = VerticalAlignment.Stretch;
			control.HorizontalAlignment = HorizontalAlignment.Stretch;
			control.Margin = new(layout.Inset, 0d, 0, layout.Gap);
			Grid.SetRow(control, row);
			Grid.SetColumn(control, 2);
			// The label is the field's PrimaryName passed through ToTitleWords, and it may wrap
			// within its fixed-width column.
			var textBlock =
				new TextBlock
				{
					Text = WpfHelpers.ToTitleWords(field.PrimaryName),
					TextWrapping = TextWrapping.WrapWithOverflow
				};
			grid.Children.Add(textBlock);
			textBlock.VerticalAlignment = VerticalAlignment.Top;
			textBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
			textBlock.Margin = new(0, 0, 0, layout.Gap);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 1);
			// Column 0 shows an image looked up by the field's SecondaryName.
			var image = ResourceImageFactory.LoadResourceImage(field.SecondaryName);
			grid.Children.Add(image);
			image.VerticalAlignment = VerticalAlignment.Top;
			image.HorizontalAlignment = HorizontalAlignment.Left;
			image.Margin = new(0, 0, 0, layout.Gap);
			Grid.SetRow(image, row);
			Grid.SetColumn(image, 0);
			row++;
		}
		double width = buttonWidth;
		// Both buttons use the 75-pixel width, with IconSize as their height, the same height
		// ApplyHeight gives single-line editors.
		var height = layout.IconSize;
		grid.RowDefinitions.Add(new RowDefinition
		{
			Height = GridLength.Auto
		});
		var okButton =
			new Button
			{
				Name = StringTable.GetCachedText633(),
				Content = StringTable.GetCachedText634(),
				IsDefault = true
			};
		// IsDefault lets Enter trigger this button, and IsCancel below does the same for Escape.
		// What each click does is left to the DialogHelpers handlers.
		okButton.Click += DialogHelpers.ConfirmDialog;
		okButton.Width = width;
		okButton.Height = height;
		okButton.HorizontalAlignment = HorizontalAlignment.Right;
		okButton.VerticalAlignment = VerticalAlignment.Top;
		okButton.Margin = new(layout.Inset, 0, 0, 0);
		Grid.SetColumn(okButton, 2);
		Grid.SetRow(okButton, row);
		grid.Children.Add(okButton);
		var cancelButton =
			new Button
			{
				Name = StringTable.GetCachedText635(),
				Content = StringTable.GetCachedText636(),
				IsCancel = true
			};
		cancelButton.Click += DialogHelpers.CancelDialog;
		cancelButton.Width = width;
		cancelButton.Height = height;
		cancelButton.HorizontalAlignment = HorizontalAlignment.Right;
		cancelButton.VerticalAlignment = VerticalAlignment.Top;
		// Both buttons are right-aligned in the same cell, so Cancel's right margin of Inset plus
		// the OK width places it to the left of OK. With Inset 5 and width 75, Cancel's right edge
		// sits 80 pixels in, leaving a 5-pixel gap before OK.
		cancelButton.Margin = new(layout.Inset, 0, layout.Inset + okButton.Width, 0);
		Grid.SetColumn(cancelButton, 2);
		Grid.SetRow(cancelButton, row);
		grid.Children.Add(cancelButton);
		// This runs on Loaded because ExpandGroupRows reads ActualHeight, which is only meaningful
		// after the first layout pass.
		dialog.Loaded += (object sender, RoutedEventArgs e) =>
		{
			ExpandGroupRows(dialog, groupRows, layout.MaxWidth);
		};
		return dialog;
	}

	/// <summary>
	/// Casting to dynamic picks the CreateFor overload from the field's runtime type. This includes
	/// the generic TypedListItem&lt;T&gt; overload, with T inferred. A field type with no matching
	/// overload throws a RuntimeBinderException.
	/// </summary>
	public static Control CreateControl(this BaseField field, ScreenMetrics metrics)
	{
		if (field == null)
		{
			var message = StringTable.GetCachedText637();
			Logger.LogError(message);
			return null;
		}
		return CreateFor((dynamic)field, metrics);
	}

	/// <summary>
	/// Because height goes through ApplyHeight, only an unset height becomes IconSize. The check
	/// state copies IsEnabled.
	/// </summary>
	public static CheckBox CreateCheckBox(this NamedFlag item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var checkBox = new CheckBox
		{
			Name = item.Description,
		};
		checkBox.ApplyHeight(metrics);
		checkBox.IsChecked = item.IsEnabled;
		return checkBox;
	}

	public static TextBox CreateTextBox(this TextItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var textbox = CreateFieldTextBox(item, metrics);
		textbox.Text = item.Subtitle;
		return textbox;
	}

	public static TextRowsControl CreateListEditor(this TextListItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var rows = CreateRowsControl(item, metrics);
		// The spread builds a new collection from the entries, so the control does not hold
		// item.Entries itself.
		rows.Items = [.. item.Entries];
		return rows;
	}

	public static TextBox CreateNumberBox(this Measurement2 item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var textBox = CreateFieldTextBox(item, metrics);
		// A NaN magnitude leaves the box empty instead of showing NaN. Any other value is
		// formatted with the item's Multiplier and Section and a digit argument of 6.
		if (!double.IsNaN(item.Magnitude))
		{
			textBox.Text = WpfHelpers.FormatNumberWithDigits(item.Magnitude, item.Multiplier, item.Section, 6);
		}
		return textBox;
	}

	public static TextRowsControl CreateDoubleListEditor(this DoubleListItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var rows = CreateRowsControl(item, metrics);
		// Each value goes through the same formatter as CreateNumberBox, using the item's Weight
		// and Group.
		rows.Items = [.. item.Values.Select(value => WpfHelpers.FormatNumberWithDigits(value, item.Weight, item.Group, 6))];
		return rows;
	}

	public static TextBox CreateIntegerBox(this IntValueItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var textbox = CreateFieldTextBox(item, metrics);
		textbox.Text = item.Number.ToString();
		return textbox;
	}

	public static TextRowsControl CreateIntegerListEditor(this IntListItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var rows = CreateRowsControl(item, metrics);
		rows.Items = [.. item.Numbers.Select(number => number.ToString())];
		return rows;
	}

	/// <summary>
	/// This returns a RecentPathButton seeded with the item's Lines as recent paths and its
	/// Subtitle as the current selection.
	/// </summary>
	public static TruncatedPathButton CreateDataField(this TextArrayItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var button = new RecentPathButton
		{
			RecentPaths = item.Lines,
			SelectedPath = item.Subtitle,
			Name = item.Description
		};
		button.ApplyHeight(metrics);
		return button;
	}

	/// <summary>
	/// Arguments become the column names, and each entry is shown by its ToString text.
	/// </summary>
	public static ColumnPickerEditor CreateChoiceField(this ArgumentArrayItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var editor =
			new ColumnPickerEditor
			{
				ColumnNames = item.Arguments,
				Name = item.Description,
				MinRowHeight = metrics.IconSize,
				Items = [.. item.Entries.Select(entry => entry.ToString())]
			};
		return editor;
	}

	/// <summary>
	/// This is like CreateDataField, but it builds a FolderBrowseButton with no recent-path list.
	/// </summary>
	public static TruncatedPathButton CreateValueField(this BasicEntry item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var button =
			new FolderBrowseButton
			{
				SelectedPath = item.Subtitle,
				Name = item.Description,
			};
		button.ApplyHeight(metrics);
		return button;
	}

	public static SimpleEditor CreateOptionField(this ListEntry item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var editor =
			new SimpleEditor
			{
				Name = item.Description,
				MinRowHeight = metrics.IconSize,
				Items = [.. item.Entries.Select(entry => entry.ToString())]
			};
		return editor;
	}

	public static ComboBox CreateComboBox(this ObjectListItem item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var comboBox =
			new ComboBox
			{
				Name = item.Description
			};
		comboBox.ApplyHeight(metrics);
		// The items are the box objects themselves. These two member paths decide which property
		// is displayed and which one serves as the selected value.
		comboBox.SelectedValuePath = StringTable.Text029();
		comboBox.DisplayMemberPath = StringTable.Text117();
		var panelTemplate = new ItemsPanelTemplate();
		// A VirtualizingStackPanel creates item containers only for the entries that are visible,
		// which keeps long drop-down lists cheap.
		panelTemplate.VisualTree = new(typeof(VirtualizingStackPanel));
		comboBox.ItemsPanel = panelTemplate;
		// With no boxes, the combo box is returned empty and has no selection.
		if (item.Boxes == null || item.Boxes.Count == 0)
		{
			return comboBox;
		}
		foreach (var box in item.Boxes)
		{
			comboBox.Items.Add(box);
		}
		// The payload may itself be an ObjectBox, in which case its inner Value is matched. For
		// example, a payload box wrapping 3 selects the first box whose Value equals 3. A null
		// inner value selects the first box whose Value is null.
		if (item.Payload != null)
		{
			object selectedValue = item.Payload;
			if (selectedValue is ObjectBox)
			{
				selectedValue = ((ObjectBox)selectedValue).Value;
			}
			var selected = selectedValue != null ? item.Boxes.FirstOrDefault(box => selectedValue.Equals(box.Value)) : item.Boxes.FirstOrDefault(box => box.Value == null);
			comboBox.SelectedItem = selected;
		}
		// The first entry is selected when there is no payload or no box matched it.
		if (comboBox.SelectedItem == null)
		{
			comboBox.SelectedItem = comboBox.Items[0];
		}
		return comboBox;
	}

	/// <summary>
	/// One root TreeNode is built for each top-level child, and every node whose payload appears in
	/// item.Elements starts checked. The SearchBox returned here is the control that BuildDialog
	/// gives a stretchable row. Its Tag records T.
	/// </summary>
	public static SearchBox CreateNodePanel<T>(this TypedListItem<T> item, ScreenMetrics metrics)
	{
		if (item == null)
		{
			var message = StringTable.GetCachedText638();
			Logger.LogError(message);
			return null;
		}
		metrics = DynamicPropertyHelpers.EnsureInstance(metrics);
		var nodes = new List<TreeNode>();
		foreach (var child in item.ChildrenByKey)
		{
			nodes.Add(BuildTreeNode(child.Value, item.Elements));
		}
		var viewModel = new MainViewModel(nodes);
		var searchBox = new SearchBox
		{
			Name = item.Key,
			DataContext = viewModel
		};
		searchBox.Tag = typeof(T);
		return searchBox;
	}

	private static Control CreateFor(NamedFlag item, ScreenMetrics metrics) => CreateCheckBox(item, metrics);

	private static Control CreateFor(TextItem item, ScreenMetrics metrics) => CreateTextBox(item, metrics);

	private static Control CreateFor(TextListItem item, ScreenMetrics metrics) => CreateListEditor(item, metrics);

	private static Control CreateFor(Measurement2 item, ScreenMetrics metrics) => CreateNumberBox(item, metrics);

	private static Control CreateFor(DoubleListItem item, ScreenMetrics metrics) => CreateDoubleListEditor(item, metrics);

	private static Control CreateFor(IntValueItem item, ScreenMetrics metrics) => CreateIntegerBox(item, metrics);

	private static Control CreateFor(IntListItem item, ScreenMetrics metrics) => CreateIntegerListEditor(item, metrics);

	private static Control CreateFor(TextArrayItem item, ScreenMetrics metrics) => CreateDataField(item, metrics);

	private static Control CreateFor(ArgumentArrayItem item, ScreenMetrics metrics) => CreateChoiceField(item, metrics);

	private static Control CreateFor(BasicEntry item, ScreenMetrics metrics) => CreateValueField(item, metrics);

	private static Control CreateFor(ListEntry item, ScreenMetrics metrics) => CreateOptionField(item, metrics);

	private static Control CreateFor(ObjectListItem item, ScreenMetrics metrics) => CreateComboBox(item, metrics);

	private static Control CreateFor<T>(TypedListItem<T> item, ScreenMetrics metrics) => CreateNodePanel(item, metrics);

	/// <summary>
	/// Recurses depth-first through ChildrenByKey and sets each child's Parent to the new node.
	/// Nodes with a null payload, or a payload not in selected, keep their default IsChecked.
	/// Membership is tested with List.Contains, so it follows the element type's equality.
	/// </summary>
	private static TreeNode BuildTreeNode<T>(this KeyedNode<T> node, List<T> selected)
	{
		var treeNode = new TreeNode
		{
			Label = node.Key,
			Data = node.Payload
		};
		foreach (var child in node.ChildrenByKey)
		{
			var childNode = BuildTreeNode(child.Value, selected);
			childNode.Parent = treeNode;
			treeNode.Children.Add(childNode);
		}
		if (node.Payload != null && selected != null && selected.Contains(node.Payload))
		{
			treeNode.IsChecked = true;
		}
		return treeNode;
	}

	/// <summary>
	/// Used by the single-value editors. The name comes from PrimaryName, and Tag keeps the source
	/// item, linking the control to its field.
	/// </summary>
	private static TextBox CreateFieldTextBox(this INameSource source, ScreenMetrics metrics)
	{
		var textBox = new FocusSelectTextBox
		{
			Name = source.PrimaryName,
		};
		textBox.ApplyHeight(metrics);
		textBox.Tag = source;
		return textBox;
	}

	/// <summary>
	/// List editors take their row height from IconSize instead of going through ApplyHeight. They
	/// also keep the source item in Tag.
	/// </summary>
	private static TextRowsControl CreateRowsControl(this INameSource source, ScreenMetrics metrics)
	{
		var rows = new TextRowsControl
		{
			Name = source.PrimaryName,
			MinRowHeight = metrics.IconSize,
		};
		rows.Tag = source;
		return rows;
	}

	/// <summary>
	/// Makes each SearchBox row star-sized so the rows share extra height equally. Each row's
	/// minimum is minHeight divided by the row count, using integer division: 301 over 2 rows gives
	/// 150 each. With no such rows, only the window minimum changes. The window's minimum height is
	/// then fixed at its measured height, so it cannot shrink below its first layout.
	/// </summary>
	private static void ExpandGroupRows(ViewModelWindow dialog, List<int> groupRows, int minHeight)
	{
		var grid = dialog.Content as Grid;
		if (groupRows.Any())
		{
			minHeight /= groupRows.Count;
		}
		for (int i = 0; i < grid.RowDefinitions.Count; i++)
		{
			var rowDefinition = grid.RowDefinitions[i];
			if (groupRows.Contains(i))
			{
				rowDefinition.Height = new(1, GridUnitType.Star);
				rowDefinition.MinHeight = minHeight;
			}
		}
		dialog.MinHeight = dialog.ActualHeight;
	}
}
