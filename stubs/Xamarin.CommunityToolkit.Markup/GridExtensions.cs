// Stands in for Xamarin.CommunityToolkit.Markup's grid helpers: a view's row and column in its
// Grid, and column definitions built from a list of widths.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Markup;

public static class GridExtensions
{
    public static TBindable Row<TBindable>(this TBindable view, int row) where TBindable : BindableObject
    {
        Grid.SetRow(view, row);
        return view;
    }

    public static TBindable Column<TBindable>(this TBindable view, int column) where TBindable : BindableObject
    {
        Grid.SetColumn(view, column);
        return view;
    }

    public static TBindable RowSpan<TBindable>(this TBindable view, int span) where TBindable : BindableObject
    {
        Grid.SetRowSpan(view, span);
        return view;
    }

    public static TBindable ColumnSpan<TBindable>(this TBindable view, int span) where TBindable : BindableObject
    {
        Grid.SetColumnSpan(view, span);
        return view;
    }
}

public static class GridRowsColumns
{
    public static class Columns
    {
        public static ColumnDefinitionCollection Define(params GridLength[] widths)
        {
            var columns = new ColumnDefinitionCollection();
            foreach (var width in widths)
                columns.Add(new ColumnDefinition { Width = width });
            return columns;
        }
    }
}
