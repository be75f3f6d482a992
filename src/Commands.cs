/*
 * Registers the AUTOINDEXTEST command. It builds a new view model, wraps it in the indexing window
 * and shows that window modally over the AutoCAD main window. The using block disposes the view,
 * which closes it.
 */
using UI_Functions;
using Block_Functions;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using System.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using User_Functions;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Auto_Indexer
{
    public class Commands
    {
        [CommandMethod("AUTOINDEXTEST")]
        public void cmd_autoindex()
        {
            var vm = new autoindex_viewmodel();
            using (var view =  new autoindex_view(vm))
            {
                Core.Application.ShowModalWindow(Core.Application.MainWindow.Handle, view);
            }
        }
    }
}
