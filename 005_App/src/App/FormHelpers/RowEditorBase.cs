using System.Runtime.CompilerServices;

namespace App.FormHelpers
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using App.Strings;

    #nullable disable

    public abstract partial class RowEditorBase : UserControl, IComponentConnector
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int rowCountLimit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int pageSize;
        internal Grid EditorGrid;
        internal Button AddButton;
        private bool _contentLoaded;

        public RowEditorBase()
        {
            this.rowCountLimit = 23;
            this.pageSize = 5;
            this.Dj = new Regex(StringTable.CachedString665());
            DialogHelpers.LoadXamlInto(this, StringTable.CachedString666());
        }

        public IEnumerable<Control> MatchingControls
        {
            get
            {
                foreach (UIElement child in ((IEnumerable)this.EditorGrid.Children).Cast<UIElement>().Where((Func<UIElement, bool>)this.IsMatchingControl))
                    yield return (Control)child;
            }
        }

        public int RowCountLimit
        {
            get => this.rowCountLimit;
            set => this.rowCountLimit = value;
        }

        public int PageSize
        {
            get => this.pageSize;
            set => this.pageSize = value;
        }

        private void RemoveRow(int rowIndex)
        {
            var matcher = new RowEditorBase.RowLabelMatcher { RowIndex = rowIndex };
            double height = this.EditorGrid.RowDefinitions[matcher.RowIndex].Height.Value;
            Control control1 = this.EditorGrid.Children.OfType<Control>().First(matcher.MatchesRowLabel);
            Control control2 = this.EditorGrid.Children.OfType<Control>().First(matcher.MatchesRowButton);
            this.EditorGrid.Children.Remove(control1);
            this.EditorGrid.Children.Remove(control2);
            this.EditorGrid.RowDefinitions.RemoveAt(matcher.RowIndex);
            RowEditorBase.RowShiftContext shift;
            for (shift = new RowEditorBase.RowShiftContext()
            {
                RowIndex = matcher.RowIndex
            }; shift.RowIndex < this.EditorGrid.RowDefinitions.Count - 1; ++shift.RowIndex)
            {
                Control control3 = this.EditorGrid.Children.OfType<Control>().First(shift.MatchesShiftedLabel);
                control3.Name = string.Format($"{StringTable.CachedString667()}", shift.RowIndex + 1);
                Grid.SetRow((UIElement)control3, shift.RowIndex);
                this.BindControlToRow(control3, shift.RowIndex);
                Button control4 = this.EditorGrid.Children.OfType<Button>().First(shift.MatchesShiftedButton);
                control4.Name = string.Format($"{StringTable.CachedString668()}", shift.RowIndex + 1);
                control4.Tag = (object)shift.RowIndex;
                Grid.SetRow((UIElement)control4, shift.RowIndex);
            }
            
            Grid.SetRow((UIElement)this.AddButton, this.EditorGrid.RowDefinitions.Count - 1);
            this.EditorGrid.Height -= height;
            this.UpdateLayout();
        }
        protected void ResetRows()
        {
            while (this.EditorGrid.Children.Count > 1)
                this.EditorGrid.Children.RemoveAt(1);
            while (this.EditorGrid.RowDefinitions.Count > 1)
                this.EditorGrid.RowDefinitions.RemoveAt(0);
            Grid.SetRow((UIElement)this.AddButton, 0);
            this.EditorGrid.Height = this.AddButton.Height;
            this.UpdateLayout();
            dynamic obj = this.GetType().GetProperty(StringTable.CachedString671()).GetValue((object)this);
            foreach (object item in obj)
                AddRow(item);
        }
        private void BindControlToRow(Control control, int row)
        {
            foreach (KeyValuePair<DependencyProperty, string> dependencyProperty in this.PropertyBindings)
            {
                Binding binding = new Binding(string.Format($"{StringTable.CachedString672()}", row) + (string.IsNullOrWhiteSpace(dependencyProperty.Value) ? "" : $"{StringTable.Text168()}{dependencyProperty.Value}"))
                {
                    Source = this,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                BindingOperations.SetBinding((DependencyObject)control, dependencyProperty.Key, (BindingBase)binding);
            }
        }
        private void OnRemoveButtonClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            dynamic items = this.BoundItems;
            
            items.RemoveAt((int)((FrameworkElement)button).Tag);
            this.RemoveRow((int)((FrameworkElement)button).Tag);
        }
        private void OnAddButtonClick(object sender, RoutedEventArgs e)
        {
            dynamic value = this.GetItemValue();
            
            this.BoundItems.x9fd728c66c9a256b(value);
            
            this.AddRow(value);
        }

        private dynamic BoundItems => this.GetType().GetProperty(StringTable.CachedString671()).GetValue((object)this);

        protected abstract Dictionary<DependencyProperty, string> PropertyBindings { get; }

        protected abstract Control CreateEditorControl(object item);

        protected abstract object GetItemValue();

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "9.0.8.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
                return;
            this._contentLoaded = true;
            Uri resourceLocator = new Uri(StringTable.CachedString673(), UriKind.Relative);
            Application.LoadComponent((object)this, resourceLocator);
        }

        private bool IsMatchingControl(UIElement element)
        {
            Control control = element as Control;
            string input = control != null ? ((FrameworkElement)control).Name : (string)null;
            return Dj.IsMatch(input);
        }

        #region Nested Types
        private sealed class RowLabelMatcher
        {
            public int RowIndex;
            internal bool MatchesRowLabel(Control control) => ((FrameworkElement)control).Name == string.Format($"{StringTable.CachedString667()}", this.RowIndex + 1);

            internal bool MatchesRowButton(Control control) => ((FrameworkElement)control).Name == string.Format($"{StringTable.CachedString668()}", this.RowIndex + 1);
        }
        private sealed class RowShiftContext
        {
            public int RowIndex;
            internal bool MatchesShiftedLabel(Control control) => ((FrameworkElement)control).Name == string.Format($"{StringTable.CachedString667()}", this.RowIndex + 2);

            internal bool MatchesShiftedButton(Button button) => ((FrameworkElement)button).Name == string.Format($"{StringTable.CachedString668()}", this.RowIndex + 2);
        }
        #endregion
    }
}
