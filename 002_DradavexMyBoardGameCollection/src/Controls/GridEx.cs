/*
 * Extends Grid with a bindable tap command and with Rows and Columns strings that are parsed into
 * row and column definitions. Each assignment to Rows or Columns replaces the whole definition
 * collection. The value is a comma-separated list where "*" is one star, "n*" is n stars, "Auto"
 * is auto size and any other token is an absolute size. Setting TappedCommand replaces the grid's
 * gesture recognizers with a single tap recognizer that runs the new command.
 */
using Prism.Commands;
using System;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class GridEx : Grid
    {
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(GridEx), null, BindingMode.OneWay, null, HandleTappedCommandChanged);

        private static void HandleTappedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is GridEx gridEx)
            {
                gridEx.TappedCommand = newvalue as ICommand;

                // Clearing first keeps exactly one tap recognizer after repeated command changes.
                // It also removes any other gesture recognizers that were added to this grid.
                gridEx.GestureRecognizers.Clear();
                gridEx.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = gridEx.TappedCommand
                });
            }
        }

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        private string _rows;
        /// <summary>
        /// Rows and Columns are plain properties rather than bindable ones, so they can be set in
        /// XAML or code but cannot be the target of a binding.
        /// </summary>
        public string Rows
        {
            get => _rows;
            set
            {
                _rows = value;
                UpdateRowDefinitions();
            }
        }

        private string _columns;
        public string Columns
        {
            get => _columns;
            set
            {
                _columns = value;
                UpdateColumnDefinitions();
            }
        }

        public GridEx()
        {
            // This way, it blocks the input of the underlying controls i.e. underlying controls are disabled
            // If set to false, the underlying elements still work
            InputTransparent = false;

            // Bugfix for: https://forums.xamarin.com/discussion/70747/running-into-shell-input-transparency-issue-grid-blocking-all-clicks
            CascadeInputTransparent = true;
        }

        private void UpdateColumnDefinitions()
        {
            // The old definitions are discarded, so the string alone describes the columns and
            // nothing is merged with definitions set elsewhere.
            ColumnDefinitions = new ColumnDefinitionCollection();

            // Empty tokens from doubled or trailing commas are skipped, so "Auto,,*," yields two
            // columns.
            foreach (var item in _columns.Split(','))
            {
                if (string.IsNullOrEmpty(item) == false)
                {
                    var definition = item.Trim();

                    // Example: "2*, Auto, 100" gives a 2-star column, an auto column and a
                    // 100-unit absolute column.
                    if (definition == "*")
                    {
                        ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = GridLength.Star
                        });
                    }
                    else if (definition.EndsWith("*"))
                    {
                        // Every "*" is removed before parsing, so "1.5*" becomes 1.5 stars. The
                        // invariant culture makes the dot the decimal separator on any device
                        // locale.
                        ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = new GridLength(double.Parse(definition.Replace("*", ""), CultureInfo.InvariantCulture), GridUnitType.Star)
                        });
                    }
                    else if (definition.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                    {
                        ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = GridLength.Auto
                        });
                    }
                    else
                    {
                        // Any token not matched above must be a number, otherwise double.Parse
                        // throws a FormatException out of the Columns setter.
                        ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = new GridLength(double.Parse(definition, CultureInfo.InvariantCulture))
                        });
                    }
                }
            }
        }

        private void UpdateRowDefinitions()
        {
            // Rows follow the same parsing rules as Columns, with heights in place of widths.
            RowDefinitions = new RowDefinitionCollection();

            foreach (var item in _rows.Split(','))
            {
                if (string.IsNullOrEmpty(item) == false)
                {
                    var definition = item.Trim();

                    if (definition == "*")
                    {
                        RowDefinitions.Add(new RowDefinition()
                        {
                            Height = GridLength.Star
                        });
                    }
                    else if (definition.EndsWith("*"))
                    {
                        RowDefinitions.Add(new RowDefinition()
                        {
                            Height = new GridLength(double.Parse(definition.Replace("*", ""), CultureInfo.InvariantCulture), GridUnitType.Star)
                        });
                    }
                    else if (definition.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                    {
                        RowDefinitions.Add(new RowDefinition()
                        {
                            Height = GridLength.Auto
                        });
                    }
                    else
                    {
                        RowDefinitions.Add(new RowDefinition()
                        {
                            Height = new GridLength(double.Parse(definition, CultureInfo.InvariantCulture))
                        });
                    }
                }
            }
        }
    }
}
