/*
 * Keeps the sheet set name, export path, seed and script file names, and the sheet and layout name
 * lists in one shared object, which Instance creates on its first call and returns on every later
 * call.
 */
using System.Collections.Generic;

namespace Autodesk.Civil.Custom.Utilities
{
    internal class SingletonPatternSheetSet
    {
        internal string sheetSetName;
        internal string exportPath;
        internal string SeedFile;
        internal string ScriptFile;
        internal List<string> SheetList = new List<string>();
        internal List<string> LayoutList = new List<string>();
        private static SingletonPatternSheetSet instance;

        /// <summary>
        /// Protected, so code outside the class and any subclasses gets the object only through
        /// Instance.
        /// </summary>
        protected SingletonPatternSheetSet()
        {
        }

        internal static SingletonPatternSheetSet Instance()
        {
            if (instance == null)
            {
                instance = new SingletonPatternSheetSet();
            }
            return instance;
        }
    }
}
