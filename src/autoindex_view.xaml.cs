/*
 * The window takes its bindings from the view model. The button hides the window and then runs
 * indexing so the user can pick in the drawing. Dispose closes the window for the command's using
 * block.
 */
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Auto_Indexer
{
    /// <summary>
    /// Interaction logic for autoindex_view.xaml
    /// </summary>
    public partial class autoindex_view : Window, IDisposable
    {
        private autoindex_viewmodel vm;
        public autoindex_view(autoindex_viewmodel _vm)
        {
            InitializeComponent();
            vm = _vm;
            this.DataContext = vm;
        }
        public void Dispose()
        {
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            vm.StartIndex();
        }
    }
}
