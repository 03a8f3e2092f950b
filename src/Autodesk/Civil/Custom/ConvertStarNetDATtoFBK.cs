/*
 * A Windows Forms dialog inside AutoCAD converts a Star*Net text data file into a fieldbook file.
 * Paths come from the active drawing editor's file prompts, and the conversion options come from
 * radio groups, a units list and a scale-factor box. The work runs as a chain over shared fields:
 * LoadDATFile fills the line list, ConvertDATFileToDataTable turns the lines into rows,
 * ConvertDATDataTableToFBKDataTable passes those rows and the options to ConvertStarNetCodes, and
 * SaveFBKFile writes the result. Each step reads only what the step before it stored, so they must
 * run in that order. OK and the two preview buttons each rerun the chain from the start, stopping
 * at different points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using System.Data;

using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;

namespace Autodesk.Civil.Custom
{
  public class ConvertStarNetDATtoFBK : Form
  {
    /// <summary>
    /// Raw source lines, refilled by each LoadDATFile call and read only by
    /// ConvertDATFileToDataTable.
    /// </summary>
    private List<string> DATFileContents = new List<string>();
    /// <summary>
    /// One row per source line, one token per cell. It has as many columns as the widest line has
    /// tokens, plus one.
    /// </summary>
    private DataTable DATDataTable = new DataTable("DAT");
    /// <summary>
    /// Holds the converter's output table, which SaveFBKFile writes and the FBK preview shows.
    /// </summary>
    private DataTable FBKDataTable = new DataTable("FBK");

    /// <summary>
    /// Filters use the "label|pattern" form that the editor's file prompts expect.
    /// </summary>
    private const string DATFileDialogFilter = "Star*Net (*.dat)|*.dat";
    private const string FBKFileDialogFilter = "Fieldbook (*.fbk)|*.fbk";
    private const string DATFileOpenTitle = "Select Source File";
    private const string FBKFileSaveTitle = "Destination File";
    /// <summary>
    /// Source name with no folder or extension. It is offered as the default name in the save
    /// prompt.
    /// </summary>
    private string DATFileName;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox txtFBKFilePathName;
    internal System.Windows.Forms.Button btnFBKFileLocation;
    private System.Windows.Forms.Label lblDestinationFile;
    private System.Windows.Forms.Label label1;
    internal System.Windows.Forms.Button btnDATFileLocation;
    private System.Windows.Forms.TextBox txtDATFilePathName;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnViewDATDataTable;
    private System.Windows.Forms.Button btnViewFBKDataTable;
    private System.Windows.Forms.GroupBox gbStarNetSettings;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.GroupBox gbAdjustmentType;
    private System.Windows.Forms.RadioButton rb3D;
    private System.Windows.Forms.RadioButton rb2D;
    private System.Windows.Forms.GroupBox gbCoordinateOrder;
    private System.Windows.Forms.RadioButton rbEastNorth;
    private System.Windows.Forms.RadioButton rbNorthEast;
    private System.Windows.Forms.GroupBox gbDistVertDataType;
    private System.Windows.Forms.GroupBox gbUnits;
    private System.Windows.Forms.RadioButton radioButton1;
    private System.Windows.Forms.RadioButton rbDMS;
    private System.Windows.Forms.Label lblAngular;
    private System.Windows.Forms.Label lblLinear;
    private System.Windows.Forms.ComboBox cmbLinearUnits;
    private System.Windows.Forms.GroupBox gbAngleDataStationOrder;
    private System.Windows.Forms.RadioButton rbFromAtTo;
    private System.Windows.Forms.RadioButton rbAtFromTo;
    private System.Windows.Forms.RadioButton rbHorizDistElevDiff;
    private System.Windows.Forms.RadioButton rbSlopeDistZenith;
    private System.Windows.Forms.GroupBox gbScaleFactor;
    private System.Windows.Forms.TextBox txtScaleFactor;
    private System.Windows.Forms.Label lblScaleFactor;

    public ConvertStarNetDATtoFBK()
    {
        InitializeComponent();
    }

    private void ConvertStarNetDATtoFBK_Load(object sender, EventArgs e)
    {
      // A DropDownList starts with no selection, which the unit mapping would read as Meters.
      // Index 0 makes FeetUS the default.
      cmbLinearUnits.SelectedIndex = 0;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      // Each step depends on the one before it. The dialog closes only after the file is written,
      // so on any failure it stays open with the settings intact.
      if (!LoadDATFile()) { return; }

      ConvertDATFileToDataTable();

      ConvertDATDataTableToFBKDataTable();

      if (!SaveFBKFile()) { return; }

      this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {

    }

    private void btnDATFileLocation_Click(object sender, EventArgs e)
    {
      // The prompts go through the active drawing's editor rather than a Windows file dialog.
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

      PromptOpenFileOptions promptOFN = new PromptOpenFileOptions(DATFileOpenTitle);
      promptOFN.Filter = DATFileDialogFilter;

      PromptFileNameResult retFileName = ed.GetFileNameForOpen(promptOFN);
      // Cancel or any other status leaves both the path box and DATFileName unchanged.
      if (retFileName.Status == PromptStatus.OK)
      {
        this.txtDATFilePathName.Text = retFileName.StringResult;
        DATFileName = Path.GetFileNameWithoutExtension(this.txtDATFilePathName.Text);
      }
    }

    private void btnFBKFileLocation_Click(object sender, EventArgs e)
    {
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

      PromptSaveFileOptions promptSFN = new PromptSaveFileOptions(FBKFileSaveTitle);
      promptSFN.Filter = FBKFileDialogFilter;
      // Null until a source file has been picked.
      promptSFN.InitialFileName = DATFileName;
      // The destination's own folder is preferred, then the source's. The destination box is
      // editable, so its text may not parse as a path; a failure just leaves the initial folder
      // unset.
      if (this.txtFBKFilePathName.Text != "")
      {
        try
        {
          promptSFN.InitialDirectory = Path.GetDirectoryName(this.txtFBKFilePathName.Text);
        }
        catch
        {
        }
      }
      else if (this.txtDATFilePathName.Text != "")
      {
        // The source box is read-only and set only from the open prompt's result, so its text came
        // from that prompt; this branch has no try block.
        promptSFN.InitialDirectory = Path.GetDirectoryName(this.txtDATFilePathName.Text);
      }

      PromptFileNameResult retFileName = ed.GetFileNameForSave(promptSFN);
      if (retFileName.Status == PromptStatus.OK)
      {
        this.txtFBKFilePathName.Text = retFileName.StringResult;
      }
    }

    private void btnViewDATDataTable_Click(object sender, EventArgs e)
    {
      // The source preview stops after parsing, so it needs no destination path.
      if (!LoadDATFile()) { return; }

      ConvertDATFileToDataTable();

      // ShowDialog blocks until the preview window closes.
      ViewDataTable dlg = new ViewDataTable();
      dlg.dataTable = DATDataTable;
      dlg.ShowDialog();
    }

    private void btnViewFBKDataTable_Click(object sender, EventArgs e)
    {
      // This preview also writes the destination file before showing the table.
      if (!LoadDATFile()) { return; }

      ConvertDATFileToDataTable();

      ConvertDATDataTableToFBKDataTable();

      if (!SaveFBKFile()) { return; }

      ViewDataTable dlg = new ViewDataTable();
      dlg.dataTable = FBKDataTable;
      dlg.ShowDialog();
    }

    /// <summary>
    /// This filters only typed keys: digits, control keys such as Backspace, and the current
    /// culture's decimal separator.
    /// </summary>
    private void txtScaleFactor_KeyPress(object sender, KeyPressEventArgs e)
    {
      string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

      // On a culture whose separator is a comma, ',' passes and '.' is swallowed.
      if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar.ToString().Equals(decimalSeparator))
      {
        // Handled false lets the key reach the box; true at the end discards it.
        e.Handled = false;
        return;
      }

      e.Handled = true;
    }

    /// <summary>
    /// Normalises the text on exit. Examples: "" or "." becomes "1.0000", ".5" becomes "0.5", and
    /// "2." becomes "2.0".
    /// </summary>
    private void txtScaleFactor_Leave(object sender, EventArgs e)
    {
      if (txtScaleFactor.Text == "" || txtScaleFactor.Text == ".")
      {
        txtScaleFactor.Text = "1.0000";
      }

      // The order of the three checks matters. "." is replaced by "1.0000" first; without that, it
      // would pass through the next two checks and become "0.0".
      if (txtScaleFactor.Text.StartsWith(".", StringComparison.Ordinal))
      {
        txtScaleFactor.Text = "0" + txtScaleFactor.Text;
      }

      if (txtScaleFactor.Text.EndsWith(".", StringComparison.Ordinal))
      {
        txtScaleFactor.Text = txtScaleFactor.Text + "0";
      }
    }

    private void ConvertDATDataTableToFBKDataTable()
    {
      // Clear removes rows but keeps columns, so columns are only added here, up to the parsed
      // table's count.
      FBKDataTable.Clear();
      while (FBKDataTable.Columns.Count < DATDataTable.Columns.Count)
      {
        FBKDataTable.Columns.Add();
      }

      // Each group has two buttons, so when the first is unchecked the second is taken as
      // selected.
      var adjustmentType = rb2D.Checked ? StarNetAdjustmentType.TwoD : StarNetAdjustmentType.ThreeD;
      var coordinateOrder = rbNorthEast.Checked ? StarNetCoordinateOrder.NorthEast : StarNetCoordinateOrder.EastNorth;
      var angleDataStationOrder = rbAtFromTo.Checked ? StarNetAngleDataStationOrder.AtFromTo : StarNetAngleDataStationOrder.FromAtTo;
      var distVertDataType = rbSlopeDistZenith.Checked ? StarNetDistVertDataType.SlopeDistZenith : StarNetDistVertDataType.HorizDistElevDiff;
      var angularUnit = rbDMS.Checked ? StarNetAngularUnit.DMS : StarNetAngularUnit.GONS;
      // These index checks must follow the Items order FeetUS, FeetInt, Meters. Any other index,
      // including -1 for no selection, maps to Meters.
      var linearUnit = cmbLinearUnits.SelectedIndex == 0 ? StarNetLinearUnit.FeetUS :
                        cmbLinearUnits.SelectedIndex == 1 ? StarNetLinearUnit.FeetInt :
                        StarNetLinearUnit.Meters;

      // The scale factor is passed as raw text. The Leave handler, also run here since Enter can
      // accept the dialog without focus leaving the box, keeps it from being empty or a bare
      // separator.
      txtScaleFactor_Leave(txtScaleFactor, EventArgs.Empty);
      // A new converter is built on every call from the current parse and options, and its table
      // replaces the field.
      FBKDataTable = new ConvertStarNetCodes(DATDataTable, adjustmentType, coordinateOrder, angleDataStationOrder, distVertDataType, linearUnit, angularUnit, txtScaleFactor.Text).FBKDataTable;
    }

    private void ConvertDATFileToDataTable()
    {
      // A fresh table per parse stops columns and rows from an earlier file or preview from
      // carrying over.
      DATDataTable = new DataTable("DAT");

      // With RemoveEmptyEntries, runs of spaces and tabs count as one break. For example, "A
      // 1\t2" splits into A, 1 and 2.
      char[] delimiters = new char[] { ' ', '\t' };
      foreach (string s in DATFileContents)
      {
        string[] tableLineSplit;
        // Stays null when the line has no quote character.
        string comment = null;
        string lineString = s;

        // A '#' at the very start of a line does not cut it, so such a line is kept whole and
        // split into cells like any other. A '#' anywhere later drops it and everything after it.
        if (s.Contains("#") && s.IndexOf("#", StringComparison.Ordinal) != 0)
        {
          lineString = s.Substring(0, s.IndexOf("#", StringComparison.Ordinal));
        }

        // When both quote kinds occur, the single quote wins. The comment keeps its leading quote
        // character and becomes one cell.
        if (lineString.Contains("'") || lineString.Contains("\""))
        {
          string quoteChar;
          if (lineString.Contains("'"))
          {
            quoteChar = "'";
          }
          else
          {
            quoteChar = "\"";
          }
          // For the line C 1 100 200 'Corner, the comment is 'Corner and the text before the quote
          // is left for splitting.
          comment = lineString.Substring(lineString.IndexOf(quoteChar, StringComparison.Ordinal));
          lineString = lineString.Substring(0, s.IndexOf(quoteChar, StringComparison.Ordinal));
        }

        // The line C 1 100 200 gives four tokens, so columnCount is 5.
        tableLineSplit = lineString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

        // Every line counts a cell for its description, with or without one, so a converted row,
        // sized to the table, has room for a descriptor after the line's items. Columns only ever
        // grow, so the table is one wider than the widest line seen so far.
        int columnCount = tableLineSplit.Count() + 1;
        while (DATDataTable.Columns.Count < columnCount)
        {
          DATDataTable.Columns.Add();
        }

        // NewRow has a cell for every current column. Cells that are not set hold DBNull, which
        // SaveFBKFile writes as an empty string.
        DataRow row = DATDataTable.NewRow();
        for (int i = 0; i <= tableLineSplit.Count() - 1; i++)
        {
          // Tokens fill columns from 0 in line order. In the example, C, 1, 100 and 200 land in
          // columns 0 to 3.
          row[i] = tableLineSplit[i];
        }
        if (comment != null)
        {
          // The comment always goes in the table's current last column, not right after its own
          // tokens. For example, if an earlier line had 5 tokens and this one has 2 tokens plus a
          // comment, the comment lands in column 5 and columns 2–4 stay empty.
          row[DATDataTable.Columns.Count - 1] = comment;
        }
        DATDataTable.Rows.Add(row);
      }
    }

    /// <summary>
    /// Rereads the file on every call, so each preview sees the current contents on disk. A file
    /// with no lines, or any read error such as an empty or missing path, shows a message and
    /// returns false.
    /// </summary>
    private bool LoadDATFile()
    {
      DATFileContents.Clear();
      try
      {
        string sLine = "";
        StreamReader sr = new StreamReader(this.txtDATFilePathName.Text);

        // ReadLine returns null at end of file, which ends the loop without adding that null.
        while (sLine != null)
        {
          sLine = sr.ReadLine();
          if (sLine != null)
          {
            DATFileContents.Add(sLine);
          }
        }
        // The reader is closed only on the success path; if ReadLine throws, control goes straight
        // to the catch.
        sr.Close();

        if (DATFileContents.Count == 0)
        {
          // Only a file with no lines at all fails here. A file holding a single line break reads
          // as one empty line and passes.
          MessageBox.Show("DAT File is invalid", LocalizedStrings.MsgForm_Title);
          return false;
        }
        return true;
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, LocalizedStrings.MsgForm_Title);
        return false;
      }
    }

    /// <summary>
    /// The destination is overwritten. Cells are joined by single spaces and trailing spaces are
    /// trimmed, so empty cells in the middle of a row leave repeated spaces.
    /// </summary>
    private bool SaveFBKFile()
    {
      char[] delimiters = new char[] { ' ' };
      try
      {
        // An empty or unreadable destination path throws here and is reported by the catch, which
        // keeps the dialog open.
        StreamWriter sw = new StreamWriter(this.txtFBKFilePathName.Text, false);
        foreach (DataRow row in FBKDataTable.Rows)
        {
          string outputLine = "";
          // Every column is written for every row. For example, cells A, empty, B become "A  B"
          // after the trailing space is trimmed.
          for (int i = 0; i <= FBKDataTable.Columns.Count - 1; i++)
          {
            outputLine = outputLine + row[i].ToString() + " ";
          }
          // Only trailing spaces are trimmed. A row whose cells are all empty is written as a
          // blank line.
          outputLine = outputLine.TrimEnd(delimiters);
          sw.WriteLine(outputLine);
        }
        sw.Close();

        return true;
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, LocalizedStrings.MsgForm_Title);
        return false;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // components is disposed only on an explicit dispose, not when called from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls and wires their handlers. It also sets the defaults: 3D,
    /// North-East, At-From-To, Slope Dist / Zenith, DMS and scale 1.0000. AcceptButton maps Enter
    /// to OK and CancelButton maps Esc to Cancel. Because the Cancel button has a DialogResult, it
    /// closes the form when the form is shown modally, so its Click handler needs no body. The GONS
    /// button is disabled, so DMS stays selected.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtFBKFilePathName = new System.Windows.Forms.TextBox();
      this.btnFBKFileLocation = new System.Windows.Forms.Button();
      this.lblDestinationFile = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.btnDATFileLocation = new System.Windows.Forms.Button();
      this.txtDATFilePathName = new System.Windows.Forms.TextBox();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnViewDATDataTable = new System.Windows.Forms.Button();
      this.btnViewFBKDataTable = new System.Windows.Forms.Button();
      this.gbStarNetSettings = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.gbAdjustmentType = new System.Windows.Forms.GroupBox();
      this.rb3D = new System.Windows.Forms.RadioButton();
      this.rb2D = new System.Windows.Forms.RadioButton();
      this.gbUnits = new System.Windows.Forms.GroupBox();
      this.radioButton1 = new System.Windows.Forms.RadioButton();
      this.rbDMS = new System.Windows.Forms.RadioButton();
      this.lblAngular = new System.Windows.Forms.Label();
      this.lblLinear = new System.Windows.Forms.Label();
      this.cmbLinearUnits = new System.Windows.Forms.ComboBox();
      this.gbDistVertDataType = new System.Windows.Forms.GroupBox();
      this.rbHorizDistElevDiff = new System.Windows.Forms.RadioButton();
      this.rbSlopeDistZenith = new System.Windows.Forms.RadioButton();
      this.gbAngleDataStationOrder = new System.Windows.Forms.GroupBox();
      this.rbFromAtTo = new System.Windows.Forms.RadioButton();
      this.rbAtFromTo = new System.Windows.Forms.RadioButton();
      this.gbCoordinateOrder = new System.Windows.Forms.GroupBox();
      this.rbEastNorth = new System.Windows.Forms.RadioButton();
      this.rbNorthEast = new System.Windows.Forms.RadioButton();
      this.gbScaleFactor = new System.Windows.Forms.GroupBox();
      this.txtScaleFactor = new System.Windows.Forms.TextBox();
      this.lblScaleFactor = new System.Windows.Forms.Label();
      this.gbStarNetSettings.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.gbAdjustmentType.SuspendLayout();
      this.gbUnits.SuspendLayout();
      this.gbDistVertDataType.SuspendLayout();
      this.gbAngleDataStationOrder.SuspendLayout();
      this.gbCoordinateOrder.SuspendLayout();
      this.gbScaleFactor.SuspendLayout();
      this.SuspendLayout();
      // 
      // txtFBKFilePathName
      // 
      this.txtFBKFilePathName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtFBKFilePathName.Location = new System.Drawing.Point(12, 89);
      this.txtFBKFilePathName.Name = "txtFBKFilePathName";
      this.txtFBKFilePathName.Size = new System.Drawing.Size(604, 20);
      this.txtFBKFilePathName.TabIndex = 15;
      // 
      // btnFBKFileLocation
      // 
      this.btnFBKFileLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnFBKFileLocation.Image = LocalizedStrings.FileSelectionBmp;
      this.btnFBKFileLocation.Location = new System.Drawing.Point(622, 89);
      this.btnFBKFileLocation.Name = "btnFBKFileLocation";
      this.btnFBKFileLocation.Size = new System.Drawing.Size(22, 22);
      this.btnFBKFileLocation.TabIndex = 16;
      this.btnFBKFileLocation.UseVisualStyleBackColor = true;
      this.btnFBKFileLocation.Click += new System.EventHandler(this.btnFBKFileLocation_Click);
      // 
      // lblDestinationFile
      // 
      this.lblDestinationFile.AutoSize = true;
      this.lblDestinationFile.Location = new System.Drawing.Point(12, 67);
      this.lblDestinationFile.Name = "lblDestinationFile";
      this.lblDestinationFile.Size = new System.Drawing.Size(111, 13);
      this.lblDestinationFile.TabIndex = 17;
      this.lblDestinationFile.Text = "Destination (FBK) File:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(94, 13);
      this.label1.TabIndex = 20;
      this.label1.Text = "Source (DAT) File:";
      // 
      // btnDATFileLocation
      // 
      this.btnDATFileLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnDATFileLocation.Image = LocalizedStrings.FileSelectionBmp;
      this.btnDATFileLocation.Location = new System.Drawing.Point(622, 30);
      this.btnDATFileLocation.Name = "btnDATFileLocation";
      this.btnDATFileLocation.Size = new System.Drawing.Size(22, 22);
      this.btnDATFileLocation.TabIndex = 19;
      this.btnDATFileLocation.UseVisualStyleBackColor = true;
      this.btnDATFileLocation.Click += new System.EventHandler(this.btnDATFileLocation_Click);
      // 
      // txtDATFilePathName
      // 
      this.txtDATFilePathName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtDATFilePathName.Location = new System.Drawing.Point(12, 30);
      this.txtDATFilePathName.Name = "txtDATFilePathName";
      this.txtDATFilePathName.ReadOnly = true;
      this.txtDATFilePathName.Size = new System.Drawing.Size(604, 20);
      this.txtDATFilePathName.TabIndex = 18;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnCancel.Location = new System.Drawing.Point(564, 369);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(80, 22);
      this.btnCancel.TabIndex = 22;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnOK.Location = new System.Drawing.Point(483, 369);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(74, 22);
      this.btnOK.TabIndex = 21;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnViewDATDataTable
      // 
      this.btnViewDATDataTable.Location = new System.Drawing.Point(319, 133);
      this.btnViewDATDataTable.Name = "btnViewDATDataTable";
      this.btnViewDATDataTable.Size = new System.Drawing.Size(111, 22);
      this.btnViewDATDataTable.TabIndex = 24;
      this.btnViewDATDataTable.Text = "View DAT File";
      this.btnViewDATDataTable.UseVisualStyleBackColor = true;
      this.btnViewDATDataTable.Click += new System.EventHandler(this.btnViewDATDataTable_Click);
      // 
      // btnViewFBKDataTable
      // 
      this.btnViewFBKDataTable.Location = new System.Drawing.Point(436, 133);
      this.btnViewFBKDataTable.Name = "btnViewFBKDataTable";
      this.btnViewFBKDataTable.Size = new System.Drawing.Size(180, 22);
      this.btnViewFBKDataTable.TabIndex = 26;
      this.btnViewFBKDataTable.Text = "Convert and View FBK File";
      this.btnViewFBKDataTable.UseVisualStyleBackColor = true;
      this.btnViewFBKDataTable.Click += new System.EventHandler(this.btnViewFBKDataTable_Click);
      // 
      // gbStarNetSettings
      // 
      this.gbStarNetSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbStarNetSettings.Controls.Add(this.tableLayoutPanel1);
      this.gbStarNetSettings.Location = new System.Drawing.Point(12, 176);
      this.gbStarNetSettings.Name = "gbStarNetSettings";
      this.gbStarNetSettings.Size = new System.Drawing.Size(632, 180);
      this.gbStarNetSettings.TabIndex = 27;
      this.gbStarNetSettings.TabStop = false;
      this.gbStarNetSettings.Text = "StarNet DAT File Settings";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
      this.tableLayoutPanel1.Controls.Add(this.gbAdjustmentType, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.gbUnits, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.gbDistVertDataType, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.gbAngleDataStationOrder, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.gbCoordinateOrder, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.gbScaleFactor, 2, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 19);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(620, 155);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // gbAdjustmentType
      // 
      this.gbAdjustmentType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbAdjustmentType.Controls.Add(this.rb3D);
      this.gbAdjustmentType.Controls.Add(this.rb2D);
      this.gbAdjustmentType.Location = new System.Drawing.Point(3, 3);
      this.gbAdjustmentType.Name = "gbAdjustmentType";
      this.gbAdjustmentType.Size = new System.Drawing.Size(149, 71);
      this.gbAdjustmentType.TabIndex = 0;
      this.gbAdjustmentType.TabStop = false;
      this.gbAdjustmentType.Text = "Adjustment Type";
      // 
      // rb3D
      // 
      this.rb3D.AutoSize = true;
      this.rb3D.Checked = true;
      this.rb3D.Location = new System.Drawing.Point(6, 42);
      this.rb3D.Name = "rb3D";
      this.rb3D.Size = new System.Drawing.Size(39, 17);
      this.rb3D.TabIndex = 1;
      this.rb3D.TabStop = true;
      this.rb3D.Text = "3D";
      this.rb3D.UseVisualStyleBackColor = true;
      // 
      // rb2D
      // 
      this.rb2D.AutoSize = true;
      this.rb2D.Location = new System.Drawing.Point(6, 19);
      this.rb2D.Name = "rb2D";
      this.rb2D.Size = new System.Drawing.Size(39, 17);
      this.rb2D.TabIndex = 0;
      this.rb2D.Text = "2D";
      this.rb2D.UseVisualStyleBackColor = true;
      // 
      // gbUnits
      // 
      this.gbUnits.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbUnits.Controls.Add(this.radioButton1);
      this.gbUnits.Controls.Add(this.rbDMS);
      this.gbUnits.Controls.Add(this.lblAngular);
      this.gbUnits.Controls.Add(this.lblLinear);
      this.gbUnits.Controls.Add(this.cmbLinearUnits);
      this.gbUnits.Location = new System.Drawing.Point(344, 3);
      this.gbUnits.Name = "gbUnits";
      this.gbUnits.Size = new System.Drawing.Size(273, 71);
      this.gbUnits.TabIndex = 4;
      this.gbUnits.TabStop = false;
      this.gbUnits.Text = "Units";
      // 
      // radioButton1
      // 
      this.radioButton1.AutoSize = true;
      this.radioButton1.Enabled = false;
      this.radioButton1.Location = new System.Drawing.Point(200, 42);
      this.radioButton1.Name = "radioButton1";
      this.radioButton1.Size = new System.Drawing.Size(56, 17);
      this.radioButton1.TabIndex = 4;
      this.radioButton1.Text = "GONS";
      this.radioButton1.UseVisualStyleBackColor = true;
      // 
      // rbDMS
      // 
      this.rbDMS.AutoSize = true;
      this.rbDMS.Checked = true;
      this.rbDMS.Location = new System.Drawing.Point(200, 19);
      this.rbDMS.Name = "rbDMS";
      this.rbDMS.Size = new System.Drawing.Size(49, 17);
      this.rbDMS.TabIndex = 3;
      this.rbDMS.TabStop = true;
      this.rbDMS.Text = "DMS";
      this.rbDMS.UseVisualStyleBackColor = true;
      // 
      // lblAngular
      // 
      this.lblAngular.AutoSize = true;
      this.lblAngular.Location = new System.Drawing.Point(149, 21);
      this.lblAngular.Name = "lblAngular";
      this.lblAngular.Size = new System.Drawing.Size(46, 13);
      this.lblAngular.TabIndex = 2;
      this.lblAngular.Text = "Angular:";
      // 
      // lblLinear
      // 
      this.lblLinear.AutoSize = true;
      this.lblLinear.Location = new System.Drawing.Point(6, 21);
      this.lblLinear.Name = "lblLinear";
      this.lblLinear.Size = new System.Drawing.Size(39, 13);
      this.lblLinear.TabIndex = 1;
      this.lblLinear.Text = "Linear:";
      // 
      // cmbLinearUnits
      // 
      this.cmbLinearUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbLinearUnits.FormattingEnabled = true;
      this.cmbLinearUnits.Items.AddRange(new object[] {
            "FeetUS",
            "FeetInt",
            "Meters"});
      this.cmbLinearUnits.Location = new System.Drawing.Point(51, 18);
      this.cmbLinearUnits.Name = "cmbLinearUnits";
      this.cmbLinearUnits.Size = new System.Drawing.Size(78, 21);
      this.cmbLinearUnits.TabIndex = 0;
      // 
      // gbDistVertDataType
      // 
      this.gbDistVertDataType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbDistVertDataType.Controls.Add(this.rbHorizDistElevDiff);
      this.gbDistVertDataType.Controls.Add(this.rbSlopeDistZenith);
      this.gbDistVertDataType.Location = new System.Drawing.Point(158, 80);
      this.gbDistVertDataType.Name = "gbDistVertDataType";
      this.gbDistVertDataType.Size = new System.Drawing.Size(180, 72);
      this.gbDistVertDataType.TabIndex = 5;
      this.gbDistVertDataType.TabStop = false;
      this.gbDistVertDataType.Text = "Distance / Vertical Data Type";
      // 
      // rbHorizDistElevDiff
      // 
      this.rbHorizDistElevDiff.AutoSize = true;
      this.rbHorizDistElevDiff.Location = new System.Drawing.Point(6, 42);
      this.rbHorizDistElevDiff.Name = "rbHorizDistElevDiff";
      this.rbHorizDistElevDiff.Size = new System.Drawing.Size(121, 17);
      this.rbHorizDistElevDiff.TabIndex = 1;
      this.rbHorizDistElevDiff.Text = "Horiz Dist / Elev Diff";
      this.rbHorizDistElevDiff.UseVisualStyleBackColor = true;
      // 
      // rbSlopeDistZenith
      // 
      this.rbSlopeDistZenith.AutoSize = true;
      this.rbSlopeDistZenith.Checked = true;
      this.rbSlopeDistZenith.Location = new System.Drawing.Point(6, 19);
      this.rbSlopeDistZenith.Name = "rbSlopeDistZenith";
      this.rbSlopeDistZenith.Size = new System.Drawing.Size(114, 17);
      this.rbSlopeDistZenith.TabIndex = 0;
      this.rbSlopeDistZenith.TabStop = true;
      this.rbSlopeDistZenith.Text = "Slope Dist / Zenith";
      this.rbSlopeDistZenith.UseVisualStyleBackColor = true;
      // 
      // gbAngleDataStationOrder
      // 
      this.gbAngleDataStationOrder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbAngleDataStationOrder.Controls.Add(this.rbFromAtTo);
      this.gbAngleDataStationOrder.Controls.Add(this.rbAtFromTo);
      this.gbAngleDataStationOrder.Location = new System.Drawing.Point(3, 80);
      this.gbAngleDataStationOrder.Name = "gbAngleDataStationOrder";
      this.gbAngleDataStationOrder.Size = new System.Drawing.Size(149, 72);
      this.gbAngleDataStationOrder.TabIndex = 3;
      this.gbAngleDataStationOrder.TabStop = false;
      this.gbAngleDataStationOrder.Text = "Angle Data Station Order";
      // 
      // rbFromAtTo
      // 
      this.rbFromAtTo.AutoSize = true;
      this.rbFromAtTo.Location = new System.Drawing.Point(6, 42);
      this.rbFromAtTo.Name = "rbFromAtTo";
      this.rbFromAtTo.Size = new System.Drawing.Size(77, 17);
      this.rbFromAtTo.TabIndex = 1;
      this.rbFromAtTo.Text = "From-At-To";
      this.rbFromAtTo.UseVisualStyleBackColor = true;
      // 
      // rbAtFromTo
      // 
      this.rbAtFromTo.AutoSize = true;
      this.rbAtFromTo.Checked = true;
      this.rbAtFromTo.Location = new System.Drawing.Point(6, 19);
      this.rbAtFromTo.Name = "rbAtFromTo";
      this.rbAtFromTo.Size = new System.Drawing.Size(77, 17);
      this.rbAtFromTo.TabIndex = 0;
      this.rbAtFromTo.TabStop = true;
      this.rbAtFromTo.Text = "At-From-To";
      this.rbAtFromTo.UseVisualStyleBackColor = true;
      // 
      // gbCoordinateOrder
      // 
      this.gbCoordinateOrder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbCoordinateOrder.Controls.Add(this.rbEastNorth);
      this.gbCoordinateOrder.Controls.Add(this.rbNorthEast);
      this.gbCoordinateOrder.Location = new System.Drawing.Point(158, 3);
      this.gbCoordinateOrder.Name = "gbCoordinateOrder";
      this.gbCoordinateOrder.Size = new System.Drawing.Size(180, 71);
      this.gbCoordinateOrder.TabIndex = 2;
      this.gbCoordinateOrder.TabStop = false;
      this.gbCoordinateOrder.Text = "Coordinate Order";
      // 
      // rbEastNorth
      // 
      this.rbEastNorth.AutoSize = true;
      this.rbEastNorth.Location = new System.Drawing.Point(6, 42);
      this.rbEastNorth.Name = "rbEastNorth";
      this.rbEastNorth.Size = new System.Drawing.Size(75, 17);
      this.rbEastNorth.TabIndex = 1;
      this.rbEastNorth.Text = "East-North";
      this.rbEastNorth.UseVisualStyleBackColor = true;
      // 
      // rbNorthEast
      // 
      this.rbNorthEast.AutoSize = true;
      this.rbNorthEast.Checked = true;
      this.rbNorthEast.Location = new System.Drawing.Point(6, 19);
      this.rbNorthEast.Name = "rbNorthEast";
      this.rbNorthEast.Size = new System.Drawing.Size(75, 17);
      this.rbNorthEast.TabIndex = 0;
      this.rbNorthEast.TabStop = true;
      this.rbNorthEast.Text = "North-East";
      this.rbNorthEast.UseVisualStyleBackColor = true;
      // 
      // gbScaleFactor
      // 
      this.gbScaleFactor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gbScaleFactor.Controls.Add(this.txtScaleFactor);
      this.gbScaleFactor.Controls.Add(this.lblScaleFactor);
      this.gbScaleFactor.Location = new System.Drawing.Point(344, 80);
      this.gbScaleFactor.Name = "gbScaleFactor";
      this.gbScaleFactor.Size = new System.Drawing.Size(273, 72);
      this.gbScaleFactor.TabIndex = 6;
      this.gbScaleFactor.TabStop = false;
      this.gbScaleFactor.Text = "Scale Factor";
      // 
      // txtScaleFactor
      // 
      this.txtScaleFactor.Location = new System.Drawing.Point(82, 18);
      this.txtScaleFactor.Name = "txtScaleFactor";
      this.txtScaleFactor.Size = new System.Drawing.Size(128, 20);
      this.txtScaleFactor.TabIndex = 1;
      this.txtScaleFactor.Text = "1.0000";
      this.txtScaleFactor.Leave += new System.EventHandler(this.txtScaleFactor_Leave);
      this.txtScaleFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScaleFactor_KeyPress);
      // 
      // lblScaleFactor
      // 
      this.lblScaleFactor.AutoSize = true;
      this.lblScaleFactor.Location = new System.Drawing.Point(6, 21);
      this.lblScaleFactor.Name = "lblScaleFactor";
      this.lblScaleFactor.Size = new System.Drawing.Size(70, 13);
      this.lblScaleFactor.TabIndex = 0;
      this.lblScaleFactor.Text = "Scale Factor:";
      // 
      // ConvertStarNetDATtoFBK
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(652, 403);
      this.Controls.Add(this.gbStarNetSettings);
      this.Controls.Add(this.btnViewFBKDataTable);
      this.Controls.Add(this.btnViewDATDataTable);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btnDATFileLocation);
      this.Controls.Add(this.txtDATFilePathName);
      this.Controls.Add(this.lblDestinationFile);
      this.Controls.Add(this.btnFBKFileLocation);
      this.Controls.Add(this.txtFBKFilePathName);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(660, 430);
      this.Name = "ConvertStarNetDATtoFBK";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Convert Star*Net DAT to FBK";
      this.Load += new System.EventHandler(this.ConvertStarNetDATtoFBK_Load);
      this.gbStarNetSettings.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.gbAdjustmentType.ResumeLayout(false);
      this.gbAdjustmentType.PerformLayout();
      this.gbUnits.ResumeLayout(false);
      this.gbUnits.PerformLayout();
      this.gbDistVertDataType.ResumeLayout(false);
      this.gbDistVertDataType.PerformLayout();
      this.gbAngleDataStationOrder.ResumeLayout(false);
      this.gbAngleDataStationOrder.PerformLayout();
      this.gbCoordinateOrder.ResumeLayout(false);
      this.gbCoordinateOrder.PerformLayout();
      this.gbScaleFactor.ResumeLayout(false);
      this.gbScaleFactor.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
