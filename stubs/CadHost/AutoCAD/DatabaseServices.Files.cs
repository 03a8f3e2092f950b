// Stand-in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): a drawing
// without a document, read from and saved to the stand-in's drawing file, and the drawing-wide
// settings kept as its system variables.
using System;
using System.IO;
using CadHost;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>The file format versions a drawing is saved in; the drawing file's Version.</summary>
    public enum DwgVersion
    {
        AC1015,
        AC1800,
        AC1021,
        AC1024,
        AC1027
    }

    public partial class Database
    {
        /// <summary>A new, empty drawing (the stand-in has no template to build a default one from).</summary>
        public Database(bool buildDefaultDrawing, bool noDocument) : this()
        {
        }

        public string OriginalFileName { get; internal set; } = string.Empty;

        public bool MsLtScale
        {
            get { return Convert.ToInt32(SystemVariable("MSLTSCALE", 1)) != 0; }
            set { SetSystemVariable("MSLTSCALE", (short)(value ? 1 : 0)); }
        }

        public double Ltscale
        {
            get { return Convert.ToDouble(SystemVariable("LTSCALE", 1.0)); }
            set { SetSystemVariable("LTSCALE", value); }
        }

        public bool TileMode
        {
            get { return Convert.ToInt32(SystemVariable("TILEMODE", 1)) != 0; }
            set { SetSystemVariable("TILEMODE", (short)(value ? 1 : 0)); }
        }

        /// <summary>Reads a drawing file, whatever its extension, into this drawing.</summary>
        public void ReadDwgFile(string fileName, FileShare shareMode, bool allowCPConversion, string password)
        {
            DrawingFile.Read(fileName, this);
        }

        /// <summary>Writes the drawing file, with the version it is saved in, and takes its name.</summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            DrawingFile.Write(this, fileName, version.ToString());
            Filename = Path.GetFullPath(fileName);
        }

        // A system variable the drawing holds, else its default.
        private object SystemVariable(string name, object defaultValue)
        {
            object value;
            return m_systemVariables.TryGetValue(name, out value) ? value : defaultValue;
        }
    }
}
