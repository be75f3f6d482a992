// Stand-in for AutoCAD's API (Autodesk.AutoCAD.ApplicationServices): AutoCAD is a host program, not
// rebuilt here. A host sets the active document itself.
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }
        public Database Database { get; }
        public Editor Editor { get; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Windows.Window MainWindow { get; } = new Windows.Window();

        public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window formToShow)
        {
            return formToShow.ShowDialog();
        }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>AutoCAD's main window; there is none here, so its handle is zero.</summary>
    public class Window
    {
        public IntPtr Handle { get; } = IntPtr.Zero;
    }
}
