using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace User_Functions
{
    /// <summary>
    /// Asks the user at the command line of the active document.
    /// </summary>
    public static class User_Handler
    {
        /// <summary>
        /// False when the pick is cancelled or fails. Entities of another class are rejected and
        /// asked for again.
        /// </summary>
        public static bool TryGetEntity(string prompt, Type type, out ObjectId id)
        {
            var ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var options = new PromptEntityOptions(prompt);
            options.SetRejectMessage("\nThe entity is not a " + type.Name + ".");
            options.AddAllowedClass(type, false);
            PromptEntityResult result = ed.GetEntity(options);
            id = result.ObjectId;
            return result.Status == PromptStatus.OK;
        }

        /// <summary>
        /// False when the selection is cancelled or fails.
        /// </summary>
        public static bool TrySelectEntities(string prompt, out ObjectId[] ids)
        {
            var ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var options = new PromptSelectionOptions();
            options.MessageForAdding = prompt;
            PromptSelectionResult result = ed.GetSelection(options);
            ids = result.Status == PromptStatus.OK ? result.Value.GetObjectIds() : new ObjectId[0];
            return result.Status == PromptStatus.OK;
        }

        public static void WriteLine(string msg)
        {
            Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + msg);
        }
    }
}
