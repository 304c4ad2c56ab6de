using System;
using Xceed.Compression.Formats;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SelneNex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadRibbonWindow
    {
        /// <summary>
        /// One converter instance is shared by every generated column.
        /// </summary>
        FormatValueConverter converter = new FormatValueConverter();
        public MainWindow()
        {
            InitializeComponent();

            radGridView.AutoGeneratingColumn += new EventHandler<GridViewAutoGeneratingColumnEventArgs>(radGridView_AutoGeneratingColumn);

            // A .udt file named on the command line is indexed and its first table's first page shown.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
                radGridView.ItemsSource = UdtHandler.GetDataTables(args[1], new ProgressViewModel()).Tables[0].Pages[0].GetDataTable().DefaultView;
        }

        void radGridView_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // ItemsSource must be a DataView, and only columns present in its table are rebound.
            // The indexer path reads the row value by column name, where '^' is the property-path
            // escape for the character after it; each comma (the ", P" and ", R" flags in a name) is escaped
            // too, or it would split the name into two indexer arguments.
            if ((radGridView.ItemsSource as DataView).Table.Columns[e.Column.UniqueName] != null)
            {
                (e.Column as GridViewDataColumn).DataMemberBinding = new Binding(@"[^" + (e.Column as GridViewDataColumn).UniqueName.Replace(",", "^,") + @"]");
                if ((e.Column as GridViewDataColumn).DataMemberBinding != null)
                {
                    (e.Column as GridViewDataColumn).DataMemberBinding.Converter = converter;
                }
            }
        }
    }
}
