// Stand-in for the Silverlight runtime's controls (System.Windows.Controls) and the SDK's DataGrid.
// They hold their state and raise their events; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return new[] { this.Content }.Where(c => c != null); }
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        private readonly List<FrameworkElement> _children = new List<FrameworkElement>();

        public List<FrameworkElement> Children
        {
            get { return _children; }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return _children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public TextBox()
        {
            this.Text = "";
        }

        public string Text { get; set; }

        internal override string ShownValue
        {
            get { return "Text=\"" + this.Text + "\""; }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public TextBlock()
        {
            this.Text = "";
        }

        public string Text { get; set; }

        internal override string ShownValue
        {
            get { return "Text=\"" + this.Text + "\""; }
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override string ShownValue
        {
            get { return "Content=\"" + this.Content + "\""; }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (this.Click != null)
                this.Click(this, new RoutedEventArgs());
        }
    }

    public abstract class DataGridColumn
    {
    }

    public class DataGridTemplateColumn : DataGridColumn
    {
        public DataTemplate CellTemplate { get; set; }
    }

    /// <summary>
    /// Its template columns' content exists once for the whole grid, not once per row.
    /// </summary>
    public class DataGrid : FrameworkElement
    {
        private readonly ObservableCollection<DataGridColumn> _columns = new ObservableCollection<DataGridColumn>();

        public IEnumerable ItemsSource { get; set; }
        /// <summary>
        /// Setting SelectedItem here raises no SelectionChanged event, unlike the SDK's DataGrid.
        /// </summary>
        public object SelectedItem { get; set; }

        public ObservableCollection<DataGridColumn> Columns
        {
            get { return _columns; }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get
            {
                return _columns.OfType<DataGridTemplateColumn>()
                    .Where(c => c.CellTemplate != null && c.CellTemplate.Content != null)
                    .Select(c => c.CellTemplate.Content);
            }
        }

        internal IEnumerable<object> Items
        {
            get { return this.ItemsSource != null ? this.ItemsSource.Cast<object>() : new object[0]; }
        }
    }
}
