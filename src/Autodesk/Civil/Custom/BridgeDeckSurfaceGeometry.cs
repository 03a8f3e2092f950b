/*
 * A Windows Forms dialog that lists the calculated points of one corridor in an HTML table. Only
 * points whose codes are checked and whose baseline station lies inside a station range are
 * listed. Choosing a corridor fills the point-code checklist and the baseline-alignment combo, and
 * choosing an alignment resets the station boxes to its full range, which typing or on-screen
 * picking can narrow. Create Report walks the matching baseline down to each calculated point,
 * turns qualifying points into coordinates, re-stations them against the reference alignment,
 * sorts them and passes them to WriteReport. WriteReport renders the rows through an HTML writer
 * into the report settings control's file and then asks that control to generate the report.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using System.Data;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil;
using System.Drawing;
using Autodesk.Civil.Custom.Controls;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.Civil.Custom
{
 public class BridgeDeckSurfaceGeometry : System.Windows.Forms.Form
 {
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private TableLayoutPanel tableLayoutPanel1;
  /// <summary>
  /// Raw station value stored by FormatStationEntry after it converts an entry successfully.
  /// </summary>
  private double RawStartStation = 0;
  private double RawEndStation = 0;
  private ComboBox cmbAlignmentAssocColumnDisplay;
  private Label label3;
  private GroupBox groupBox3;
  private CheckedListBox chkListPointCodes;
  private GroupBox groupBox2;
  private ComboBox cmbAlignmentFromCorridor;
  private Label label6;
  private Button btnPickEndStation;
  private Label label2;
  private TextBox txtEndStation;
  private Button btnPickStartStation;
  private Label label1;
  private TextBox txtStartStation;
  private GroupBox groupBox1;
  private Button btnSelectCorridor;
  private ListBox lstCorridors;
  private Panel panel1;
  private Button btnCreateReport;
  private Button btnDone;
  private Button btnUncheckAll;
  private Button btnCheckAll;
  private Autodesk.Civil.Custom.Utilities.CtrlWindowState ctrlWindowState1;
  private GroupBox groupBox6;
  
  /// <summary>
  /// Report settings control that holds the column rows, the temporary HTML file path, and the
  /// final report generation step.
  /// </summary>
  private Autodesk.Civil.Custom.Controls.ReportSettings m_rs;
  private Label txtReportDescription;
  public BridgeDeckSurfaceGeometry()
  {
   //
   // Required for Windows Form Designer support
   //
   InitializeComponent();
   // Registers the six report columns. The first argument is the key that WriteReport compares
   // against the same LocalizedStrings names to decide how each cell is rendered, so keys here and
   // there must stay identical.
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Station
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Station, true, true);
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Offset
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Offset, true, true);
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Northing
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Northing, true, true);
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Easting
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Easting, true, true);
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Elevation
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Elevation, true, true);
   m_rs.AddPropertyRow(LocalizedStrings.CorridorPointsReport_ReportColumn_Description
    , LocalizedStrings.CorridorPointsReport_ReportColumn_Description, true, true);
   
  }

  private void BridgeDeckSurfaceGeometry_Load(object sender, System.EventArgs e)
  {
   
   // Fills the reference-alignment combo with every non-null alignment name. The combo is sorted,
   // so its indexes do not follow the order returned here.
   foreach (string alignment in AlignmentUtilities.GetAlignments())
   {
    if (alignment != null)
     this.cmbAlignmentAssocColumnDisplay.Items.Add(alignment.ToString());
   }
   // Fills the corridor list with every non-null corridor name; selecting one drives
   // lstCorridors_SelectedIndexChanged.
   foreach (string corr in CorridorUtilities.GetCorridors())
   {
    if (corr != null)
     this.lstCorridors.Items.Add(corr.ToString());
   }

   //set button images
   this.btnPickStartStation.Image = new Icon(LocalizedStrings.station_pick,16,16).ToBitmap();
   // Both pick buttons get the same 16x16 icon image.
   this.btnPickEndStation.Image = new Icon(LocalizedStrings.station_pick,16,16).ToBitmap();

  }

  private void btnDone_Click(object sender, System.EventArgs e)
  {
   this.Close();
  }

  private void lstCorridors_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   string selectedItem = "";
   // SelectedItem is null when the selection is cleared, so ToString throws; the empty catch
   // leaves selectedItem empty and the handler then does nothing.
   try
   {
    selectedItem = lstCorridors.SelectedItem.ToString().Trim();
   }
   catch {}
   if (selectedItem != null && selectedItem != "")
   {
    try
    {
     // Cleared first so that switching corridors does not mix the codes of two corridors.
     this.chkListPointCodes.Items.Clear();
     //get the current document
     CivilDocument doc = CivilApplication.ActiveDocument;

     //ref the current working database
     Database wkDb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

     //lock the document
     Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
     // The corridor objects are opened for read inside this document lock and a transaction; the
     // commit only ends the transaction, as nothing is written.
     using(docLock)
     {
      //get the transaction manager
      TransactionManager tm = wkDb.TransactionManager;

      //start the transaction
      using (Transaction myT = tm.StartTransaction())
      {
       try
       {
        //run through each corridor
        foreach (ObjectId corrId in doc.CorridorCollection)
        {
         Corridor corr = (Corridor)myT.GetObject(corrId, OpenMode.ForRead);

         // Corridors are matched by name against the list selection; the first match supplies the
         // codes and the loop stops.
         if (lstCorridors.SelectedItem.ToString() == corr.Name)
         {
          //run through each point code
          foreach (string pointCode in CorridorUtilities.GetCorridorPointCodes(corr))
          {
           this.chkListPointCodes.Items.Add(pointCode);
          }
          break;
         }
        } 
       }
       catch {}
       myT.Commit();
      }//end of using transaction
      tm.Dispose();
     }//endof using Document Lock

     // The baseline-alignment combo is rebuilt in a second pass over the corridors, using the same
     // name match.
     this.cmbAlignmentFromCorridor.Items.Clear();
     using(docLock)
     {
      //get the transaction manager
      TransactionManager tm = wkDb.TransactionManager;

      //start the transaction
      using (Transaction myT = tm.StartTransaction())
      {
       try
       {
        
        //run through each Alignment
        foreach (ObjectId corrId in doc.CorridorCollection)
        {
         Corridor corr = (Corridor)myT.GetObject(corrId, OpenMode.ForRead);
         if (lstCorridors.SelectedItem.ToString() == corr.Name)
         {
          foreach(string alignments in CorridorUtilities.GetCorridorAlignments(corr))
          {
           this.cmbAlignmentFromCorridor.Items.Add(alignments.ToString());
          }
          // Selecting index 0 fires cmbAlignmentFromCorridor_SelectedIndexChanged, which resets
          // both station boxes. If the corridor yields no alignments, this assignment throws and
          // the catch below leaves the combo empty.
          this.cmbAlignmentFromCorridor.SelectedIndex = 0;

          //update the reference alignment column
          for (int i = 0; i < cmbAlignmentAssocColumnDisplay.Items.Count; i++)
          {
           string thisItem = cmbAlignmentAssocColumnDisplay.Items[i].ToString();
           if (this.cmbAlignmentFromCorridor.Text == thisItem)
           {
            this.cmbAlignmentAssocColumnDisplay.SelectedIndex = i;
            break;
           }
          }
          break;
         }
        } 
       }
       catch {}
       myT.Commit();
      }//end of using transaction
      tm.Dispose();
     }//endof using Document Lock
    }
    catch {}
   }
  }

  private void cmbAlignmentFromCorridor_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   // The station boxes are reset to the alignment's full range, written with station equations
   // applied.
   Alignment al = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentFromCorridor.Text);

   this.txtStartStation.Text = al.GetStationStringWithEquations(al.StartingStation);
   this.txtEndStation.Text = al.GetStationStringWithEquations(al.EndingStation);

  }

  private void btnSelectCorridor_Click(object sender, System.EventArgs e)
  {
   // If the picked object is not a Corridor, the cast throws and the message is shown. A picked
   // corridor whose name is not in the list changes nothing. Setting SelectedIndex fires
   // lstCorridors_SelectedIndexChanged, which reloads codes and alignments.
   object civilObject = SelectionUtilities.SelectObject("Select Corridor Object", "Corridor");
   try
   {
    Corridor corr = (Corridor)civilObject;
    for (int i = 0; i < lstCorridors.Items.Count; i++)
    {
     if (corr.Name == lstCorridors.Items[i].ToString())
     {
      this.lstCorridors.SelectedIndex = i;
      break;
     }
    }
   }
   catch
   {
    MessageBox.Show(LocalizedStrings.CorridorPointsReport_Msg_CorridorObjectNotSelected, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
   }
  }

  /// <summary>
  /// Pressing Enter formats the station the same way leaving the box does.
  /// </summary>
  private void txtStartStation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
  {
   if (e.KeyChar == (char)Keys.Enter)
    FormatStationEntry(sender, e);
  }

  private void txtStartStation_Leave(object sender, System.EventArgs e)
  {
   FormatStationEntry(sender, e);
  }

  private void txtEndStation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
  {
   if (e.KeyChar == (char)Keys.Enter)
    FormatStationEntry(sender, e);
  }

  private void txtEndStation_Leave(object sender, System.EventArgs e)
  {
   FormatStationEntry(sender, e);
  }

  private void FormatStationEntry(object sender, System.EventArgs e)
  {
   try
   {
    string alName = this.cmbAlignmentFromCorridor.Text;
    string startSta = txtStartStation.Text.Replace("+","").Trim();
    string endSta = txtEndStation.Text.Replace("+","").Trim();
    StationStringToRaw stsr;
    Alignment al = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentFromCorridor.Text);
    // The sender's control name decides which box was edited; both key and leave handlers pass the
    // TextBox itself.
    if (((System.Windows.Forms.TextBox)sender).Name == "txtStartStation")
    {
     stsr = new StationStringToRaw(startSta, al, al.StartingStation, System.Convert.ToDouble(endSta));
    }
    else
    {
     stsr = new StationStringToRaw(endSta, al, System.Convert.ToDouble(startSta), al.EndingStation);
    }
    // An empty EquatedStation means no conversion took place, so the box keeps the user's text.
    if (stsr.EquatedStation != "")
    {
     ((System.Windows.Forms.TextBox)sender).Text = stsr.EquatedStation;
     RawStartStation = stsr.RawStation;
    }
   }
   catch {}
  }

  private void btnCheckAll_Click(object sender, System.EventArgs e)
  {
   // Checks every code; btnUncheckAll_Click below mirrors this with Unchecked.
   for (int i = 0; i < this.chkListPointCodes.Items.Count; i++)
   {
    this.chkListPointCodes.SetItemCheckState(i, CheckState.Checked);
   }
  }

  private void btnUncheckAll_Click(object sender, System.EventArgs e)
  {
   for (int i = 0; i < this.chkListPointCodes.Items.Count; i++)
   {
    this.chkListPointCodes.SetItemCheckState(i, CheckState.Unchecked);
   }
  }

  private void btnPickStartStation_Click(object sender, System.EventArgs e)
  {
   // Picking needs a baseline alignment, so nothing happens while the combo is empty.
   if(cmbAlignmentFromCorridor.Text.ToString() != "")
   {
    Alignment al = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentFromCorridor.Text.ToString());
    double station = AlignmentUtilities.PickPointOnAlignment(al);
    // A result of -1 means no station was picked, and the start box falls back to the alignment
    // start.
    if (station != -1)
    {
     // Compares the pick with the end box after stripping '+'. For example, an end of "10+00.00"
     // gives 1000, so a pick at 1200 is rejected and the start box is reset to the alignment
     // start.
     if (station > (System.Convert.ToDouble(this.txtEndStation.Text.Replace("+","").Trim())))
     {
      MessageBox.Show(LocalizedStrings.CorridorPointsReport_Msg_StartStationAfterEndStation, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      this.txtStartStation.Text = al.GetStationStringWithEquations(al.StartingStation);
      return;
     }
     else
     {
      this.txtStartStation.Text = al.GetStationStringWithEquations(station);
     }
    }
    else
    {
     this.txtStartStation.Text = al.GetStationStringWithEquations(al.StartingStation);
    }
   }
  }

  private void btnPickEndStation_Click(object sender, System.EventArgs e)
  {
   if(cmbAlignmentFromCorridor.Text.ToString() != "")
   {
    Alignment al = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentFromCorridor.Text.ToString());
    double station = AlignmentUtilities.PickPointOnAlignment(al);
    if (station != -1)
    {
     // Mirror of the start-station check: a pick before the start box value is rejected and the
     // end box is reset to the alignment end.
     if ((System.Convert.ToDouble(this.txtStartStation.Text.Replace("+","").Trim())) > station)
     {
      MessageBox.Show(LocalizedStrings.CorridorPointsReport_Msg_EndStationbeforeStartStation, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      this.txtEndStation.Text = al.GetStationStringWithEquations(al.EndingStation);
      return;
     }
     else
     {
      this.txtEndStation.Text = al.GetStationStringWithEquations(station);
     }
    }
    else
    {
     this.txtEndStation.Text = al.GetStationStringWithEquations(al.EndingStation);
    }
   }
  }

  private void btnCreateReport_Click(object sender, System.EventArgs e)
  {
   // Collects one entry per qualifying point and code; it is sorted and written after the walk.
   List<PointSOEData> ptsSOEData = new List<PointSOEData>();

   //get the selected point codes
   string[] pointCodesArray = GeneralFunctions.RetrieveSelectedPointCode(chkListPointCodes);
   
   //no point codes specified
   if (pointCodesArray[0] == null)
   {
    // A null first entry from RetrieveSelectedPointCode is taken to mean that no code is checked.
    MessageBox.Show(LocalizedStrings.CorridorPointsReport_Msg_NoPointCodesSelected, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    return;
   }

   //get the corridor
   //get the current document
   CivilDocument doc = CivilApplication.ActiveDocument;
   Corridor corr = null;
   DataTable dtSectionPoints = new DataTable();
   string sEquatedStation = "0.00";
   // alCorr selects which corridor baseline to walk, and al is the reference alignment used for
   // the reported station and offset. If the reference combo is empty, al stays null, every
   // per-point try fails, and no rows are added.
   Alignment alCorr = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentFromCorridor.Text);

   Double startSta = Convert.ToDouble(this.txtStartStation.Text.Replace("+",""));
   Double endSta = Convert.ToDouble(this.txtEndStation.Text.Replace("+",""));

   ////get the alignment option
   Alignment al = null;
   if (this.cmbAlignmentAssocColumnDisplay.Text != "")
    al = AlignmentUtilities.RetrieveAlignmentObjectFromName(this.cmbAlignmentAssocColumnDisplay.Text);

   Autodesk.AutoCAD.DatabaseServices.Database wkDb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

   //lock the document

   using(Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
   {
    //get the transaction manager
    using (Transaction myT = wkDb.TransactionManager.StartTransaction())
    {
     try
     {
      //run through each corridor
      foreach (ObjectId corrId in doc.CorridorCollection)
      {
       Corridor thisCorr = (Corridor)myT.GetObject(corrId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

       // If nothing matches, corr stays null, and the next block fails straight into its outer
       // catch, so no report is written.
       if (lstCorridors.SelectedItem.ToString() == thisCorr.Name)
       {
        corr = thisCorr;
        break;
       }
      } 
     }
     catch {}
     try
     {
      foreach (Baseline bl in corr.Baselines)
      {
       Alignment alBaseline = (Alignment)myT.GetObject(bl.AlignmentId, OpenMode.ForRead);
       // Only the baseline whose alignment name equals the chosen corridor alignment is walked.
       if (alCorr.Name == alBaseline.Name)
       {
        foreach (BaselineRegion region in bl.BaselineRegions)
        {
         foreach (AppliedAssembly aa in region.AppliedAssemblies)
         {
          foreach (AppliedSubassembly sa in aa.GetAppliedSubassemblies())
          {
           foreach (CalculatedPoint pt in sa.Points)
           {
            // A point can carry several codes, and each selected code adds its own row, so one
            // point may appear more than once.
            for(int i = 0; i < pt.CorridorCodes.Count; i++)
            {
             if (IsPointCodeSelected(pointCodesArray, pt.CorridorCodes[i].Trim()) == true)
             {
              // X is the station along the baseline, Y the offset and Z an elevation difference
              // that is added to the baseline profile elevation.
              Point3d ptdelta = pt.StationOffsetElevationToBaseline;
              double regstart = Convert.ToDouble(this.txtStartStation.Text.Replace("+",""));
              double regend = Convert.ToDouble(this.txtEndStation.Text.Replace("+",""));
              // The range is inclusive and read from the boxes with '+' removed, so "10+00.00" to
              // "20+00.00" keeps points from 1000 through 2000.
              if ((regstart <= ptdelta.X) && (ptdelta.X <= regend))
              {
               PointSOEData ptSOE = new PointSOEData();
               ptSOE.SortByInternalStation = true;
               ptSOE.SortByDescription = false;
               double easting = 0.0;
               double northing = 0.0;
               // The baseline alignment converts station and offset to coordinates, and al then
               // re-stations those coordinates. The reported station and offset are therefore
               // relative to the reference alignment, not the baseline.
               northing = GetNorthingEastingFromStationOffset(alBaseline, ptdelta.X, ptdelta.Y, out easting);
               Profile prof = (Profile)myT.GetObject(bl.ProfileId,OpenMode.ForRead);

               //get the pointcode and its details
               string pCodeName = pt.CorridorCodes[i].Trim();

               ////get the station from the PT3d formation
               double staN = 0.0;
               double offsetN = 0.0;
               try
               {
                al.StationOffset(easting, northing, ref staN, ref offsetN);
                sEquatedStation = al.GetStationStringWithEquations(staN);
                // Station holds the equated station parsed back from its formatted string.
                // InternalStation keeps the raw value, which WriteReport reformats.
                ptSOE.Station = Convert.ToDouble(sEquatedStation.Replace("+",""));
                ptSOE.InternalStation = staN;
                ptSOE.Offset = Convert.ToDouble(GeneralFunctions.ConvertDistancetoCurrentAmbientSetting(offsetN));
                ptSOE.Northing = northing;
                ptSOE.Easting = easting;
                // For example, a profile elevation of 250.0 at X with Z of -0.3 gives 249.7.
                ptSOE.Elevation = GetPointCodeElevationFromProfile(prof, ptdelta.Z, ptdelta.X);
                ptSOE.FullDescription = pCodeName;
                ptsSOEData.Add(ptSOE);
               }
               catch
               {
               }
              }
             }
            }
           }
          }
         }
        }
       }
      }
      // Orders the points with PointSOEData's default comparison before writing.
      ptsSOEData.Sort();
      WriteReport(ptsSOEData, al);
     }
     catch
     {}
    }//end of using transaction
   }//endof using Document Lock

  }

  /// <summary>
  /// Writes the points as an HTML table into m_rs.TempHTMLFile, adding the corridor and reference
  /// alignment names above it, then triggers generation.
  /// </summary>
  private void WriteReport(List<PointSOEData> ptsSOEData, Alignment align)
  {
   // COM database used only for the drawing's ambient distance settings in the offset column.
   Autodesk.AECC.Interop.Land.IAeccDatabase aeccDb = Autodesk.Civil.Custom.Utilities.C3DCOM.AeccDb;

   //initialize the html writer
   HTMLReportWriter hr = new HTMLReportWriter(m_rs.TempHTMLFile);

   //begin the html file
   hr.HtmlBegin();
   hr.RenderHeader(LocalizedStrings.CorridorPointsReport_HTML_ReportTitle);

   hr.BodyBegin();
   hr.RenderH(LocalizedStrings.CorridorPointsReport_HTML_ReportTitle, 1, "center");
   hr.RenderUserSetting();
   hr.RenderDateInfo();
   hr.RenderLine("", true);
   hr.RenderLine(LocalizedStrings.CorridorPointsReport_HTML_CorridorName + " " + lstCorridors.SelectedItem.ToString(),false);
   hr.RenderLine("", true);
   hr.RenderLine(LocalizedStrings.CorridorPointsReport_HTML_RefAlignmentName + " " + cmbAlignmentAssocColumnDisplay.Text.ToString(),false);
   hr.RenderLine("", true);
   hr.RenderBr();

   //begin the table: border= 1, width=100%
   hr.TableBegin("1", "100%");

   //create a list of header names
   List<string> hdrs = new List<string>();

   // The settings map key to header label, and the same enumeration drives both the header and
   // every row, so cells stay aligned with their headers.
   Dictionary<string, string> dic = m_rs.GetReportSettings();
   foreach (KeyValuePair<string,string> kp in dic)
   {
    hdrs.Add(kp.Value);
   }

   //begin header and add cell names separated by | = TH
   hr.TrBegin();
   foreach(string hdr in hdrs)
   {
    hr.RenderTd(hdr, true, "center", null, null, null, null);
   }
   hr.TrEnd();//end header

   foreach(PointSOEData aPoint in ptsSOEData)
   {
    hr.TrBegin();
    foreach (KeyValuePair<string,string> kp in dic)
    {
     // A cell that throws is skipped, leaving that row one cell short.
     try
     {
      if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Station)
      {
       // Either branch renders InternalStation formatted with the reference alignment's station
       // equations.
       double sta = FormattingUtilities.RoundStation(aPoint.Station);
       string formattedStation = string.Empty;
       if(sta == aPoint.Station)
       {
        formattedStation = align.GetStationStringWithEquations(aPoint.InternalStation);
        hr.RenderTd(formattedStation, false, "right", null, null, null, null);
       }
       else
       {
        formattedStation =align.GetStationStringWithEquations(aPoint.InternalStation);
        hr.RenderTd(formattedStation, false, "right", null, null, null, null);
       }
      }
      if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Offset)
      {
       // The offset uses the drawing's ambient distance unit, precision, rounding and sign.
       IAeccSettingsDistance defaultAmbDistSetting = aeccDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
       string formattedOffset = FormattingUtilities.FormatDistance(
        aPoint.Offset, defaultAmbDistSetting.Unit.Value, defaultAmbDistSetting.Precision.Value,
        defaultAmbDistSetting.Rounding.Value, defaultAmbDistSetting.Sign.Value, false);
       hr.RenderTd(formattedOffset, false, "right", null, null, null, null);
      }
      else if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Northing)
      {
       hr.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(aPoint.Northing), false, "right", null, null, null, null);
      }
      else if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Easting)
      {
       hr.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(aPoint.Easting), false, "right", null, null, null, null);
      }
      else if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Elevation)
      {
       hr.RenderTd(FormattingUtilities.ConvertElevationToCurrentAmbientSetting(aPoint.Elevation), false, "right", null, null, null, null);
      }
      else if (kp.Key == LocalizedStrings.CorridorPointsReport_ReportColumn_Description)
      {
       hr.RenderTd(aPoint.FullDescription, false, "center", null, null, null, null);
      }
     }
     catch {}
    }//end of report cells
    hr.TrEnd();
   }//end of point codes

   hr.TableEnd();
   hr.RenderBr();

   hr.BodyEnd();

   hr.HtmlEnd();

   // Generation runs only after HtmlEnd, once the whole file has been written.
   m_rs.GenerateReport();
  }

  /// <summary>
  /// Linear search for an exact, case-sensitive match; null entries in the array never match.
  /// </summary>
  private bool IsPointCodeSelected(string[] selectedCodes, string pointCodeName)
  {
   bool status = false;
   foreach (string code in selectedCodes)
   {
    if (code == pointCodeName)
    {
     status = true;
     break;
    }
   }
   return status;
  }

  private double GetPointCodeElevationFromProfile(Profile prof, double ElevationDifference, double StationValue)
  {
   // The profile elevation at the station plus the point's elevation difference.
   return prof.ElevationAt(StationValue) + ElevationDifference;
  }

  private double GetNorthingEastingFromStationOffset(Alignment align, double Station, double Offset, out double Easting)
  {
   double northing = 0;
   Easting = 0;
   // PointLocation fills easting then northing; northing is returned and easting goes out through
   // the parameter.
   align.PointLocation(Station, Offset, ref Easting, ref northing);
   return northing;
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
   // Designer components are released only on an explicit dispose, not during finalization.
   if( disposing )
   {
    if (components != null) 
    {
     components.Dispose();
    }
   }
   base.Dispose( disposing );
  }

  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BridgeDeckSurfaceGeometry));
   this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
   this.groupBox3 = new System.Windows.Forms.GroupBox();
   this.cmbAlignmentAssocColumnDisplay = new System.Windows.Forms.ComboBox();
   this.label3 = new System.Windows.Forms.Label();
   this.btnUncheckAll = new System.Windows.Forms.Button();
   this.btnCheckAll = new System.Windows.Forms.Button();
   this.chkListPointCodes = new System.Windows.Forms.CheckedListBox();
   this.groupBox2 = new System.Windows.Forms.GroupBox();
   this.txtEndStation = new System.Windows.Forms.TextBox();
   this.txtStartStation = new System.Windows.Forms.TextBox();
   this.cmbAlignmentFromCorridor = new System.Windows.Forms.ComboBox();
   this.label6 = new System.Windows.Forms.Label();
   this.btnPickEndStation = new System.Windows.Forms.Button();
   this.label2 = new System.Windows.Forms.Label();
   this.btnPickStartStation = new System.Windows.Forms.Button();
   this.label1 = new System.Windows.Forms.Label();
   this.groupBox1 = new System.Windows.Forms.GroupBox();
   this.btnSelectCorridor = new System.Windows.Forms.Button();
   this.lstCorridors = new System.Windows.Forms.ListBox();
   this.panel1 = new System.Windows.Forms.Panel();
   this.btnCreateReport = new System.Windows.Forms.Button();
   this.btnDone = new System.Windows.Forms.Button();
   this.groupBox6 = new System.Windows.Forms.GroupBox();
   this.txtReportDescription = new System.Windows.Forms.Label();
   this.m_rs = new Autodesk.Civil.Custom.Controls.ReportSettings();
   this.ctrlWindowState1 = new Autodesk.Civil.Custom.Utilities.CtrlWindowState();
   this.tableLayoutPanel1.SuspendLayout();
   this.groupBox3.SuspendLayout();
   this.groupBox2.SuspendLayout();
   this.groupBox1.SuspendLayout();
   this.panel1.SuspendLayout();
   this.groupBox6.SuspendLayout();
   this.SuspendLayout();
   // 
   // tableLayoutPanel1
   // 
   resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
   this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
   this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 1);
   this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
   this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 4);
   this.tableLayoutPanel1.Controls.Add(this.groupBox6, 0, 0);
   this.tableLayoutPanel1.Controls.Add(this.m_rs, 0, 3);
   this.tableLayoutPanel1.Name = "tableLayoutPanel1";
   // 
   // groupBox3
   // 
   this.tableLayoutPanel1.SetColumnSpan(this.groupBox3, 2);
   this.groupBox3.Controls.Add(this.cmbAlignmentAssocColumnDisplay);
   this.groupBox3.Controls.Add(this.label3);
   this.groupBox3.Controls.Add(this.btnUncheckAll);
   this.groupBox3.Controls.Add(this.btnCheckAll);
   this.groupBox3.Controls.Add(this.chkListPointCodes);
   resources.ApplyResources(this.groupBox3, "groupBox3");
   this.groupBox3.Name = "groupBox3";
   this.groupBox3.TabStop = false;
   // 
   // cmbAlignmentAssocColumnDisplay
   // 
   this.cmbAlignmentAssocColumnDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.cmbAlignmentAssocColumnDisplay.FormattingEnabled = true;
   resources.ApplyResources(this.cmbAlignmentAssocColumnDisplay, "cmbAlignmentAssocColumnDisplay");
   this.cmbAlignmentAssocColumnDisplay.Name = "cmbAlignmentAssocColumnDisplay";
   this.cmbAlignmentAssocColumnDisplay.Sorted = true;
   // 
   // label3
   // 
   resources.ApplyResources(this.label3, "label3");
   this.label3.Name = "label3";
   // 
   // btnUncheckAll
   // 
   resources.ApplyResources(this.btnUncheckAll, "btnUncheckAll");
   this.btnUncheckAll.Name = "btnUncheckAll";
   this.btnUncheckAll.UseVisualStyleBackColor = true;
   this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
   // 
   // btnCheckAll
   // 
   resources.ApplyResources(this.btnCheckAll, "btnCheckAll");
   this.btnCheckAll.Name = "btnCheckAll";
   this.btnCheckAll.UseVisualStyleBackColor = true;
   this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
   // 
   // chkListPointCodes
   // 
   this.chkListPointCodes.CheckOnClick = true;
   this.chkListPointCodes.FormattingEnabled = true;
   resources.ApplyResources(this.chkListPointCodes, "chkListPointCodes");
   this.chkListPointCodes.MultiColumn = true;
   this.chkListPointCodes.Name = "chkListPointCodes";
   this.chkListPointCodes.Sorted = true;
   // 
   // groupBox2
   // 
   this.groupBox2.Controls.Add(this.txtEndStation);
   this.groupBox2.Controls.Add(this.txtStartStation);
   this.groupBox2.Controls.Add(this.cmbAlignmentFromCorridor);
   this.groupBox2.Controls.Add(this.label6);
   this.groupBox2.Controls.Add(this.btnPickEndStation);
   this.groupBox2.Controls.Add(this.label2);
   this.groupBox2.Controls.Add(this.btnPickStartStation);
   this.groupBox2.Controls.Add(this.label1);
   resources.ApplyResources(this.groupBox2, "groupBox2");
   this.groupBox2.Name = "groupBox2";
   this.groupBox2.TabStop = false;
   // 
   // txtEndStation
   // 
   resources.ApplyResources(this.txtEndStation, "txtEndStation");
   this.txtEndStation.Name = "txtEndStation";
   this.txtEndStation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEndStation_KeyPress);
   this.txtEndStation.Leave += new System.EventHandler(this.txtEndStation_Leave);
   // 
   // txtStartStation
   // 
   resources.ApplyResources(this.txtStartStation, "txtStartStation");
   this.txtStartStation.Name = "txtStartStation";
   this.txtStartStation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartStation_KeyPress);
   this.txtStartStation.Leave += new System.EventHandler(this.txtStartStation_Leave);
   // 
   // cmbAlignmentFromCorridor
   // 
   this.cmbAlignmentFromCorridor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.cmbAlignmentFromCorridor.FormattingEnabled = true;
   resources.ApplyResources(this.cmbAlignmentFromCorridor, "cmbAlignmentFromCorridor");
   this.cmbAlignmentFromCorridor.Name = "cmbAlignmentFromCorridor";
   this.cmbAlignmentFromCorridor.SelectedIndexChanged += new System.EventHandler(this.cmbAlignmentFromCorridor_SelectedIndexChanged);
   // 
   // label6
   // 
   resources.ApplyResources(this.label6, "label6");
   this.label6.Name = "label6";
   // 
   // btnPickEndStation
   // 
   resources.ApplyResources(this.btnPickEndStation, "btnPickEndStation");
   this.btnPickEndStation.Name = "btnPickEndStation";
   this.btnPickEndStation.UseVisualStyleBackColor = true;
   this.btnPickEndStation.Click += new System.EventHandler(this.btnPickEndStation_Click);
   // 
   // label2
   // 
   resources.ApplyResources(this.label2, "label2");
   this.label2.Name = "label2";
   // 
   // btnPickStartStation
   // 
   resources.ApplyResources(this.btnPickStartStation, "btnPickStartStation");
   this.btnPickStartStation.Name = "btnPickStartStation";
   this.btnPickStartStation.UseVisualStyleBackColor = true;
   this.btnPickStartStation.Click += new System.EventHandler(this.btnPickStartStation_Click);
   // 
   // label1
   // 
   resources.ApplyResources(this.label1, "label1");
   this.label1.Name = "label1";
   // 
   // groupBox1
   // 
   this.groupBox1.Controls.Add(this.btnSelectCorridor);
   this.groupBox1.Controls.Add(this.lstCorridors);
   resources.ApplyResources(this.groupBox1, "groupBox1");
   this.groupBox1.Name = "groupBox1";
   this.groupBox1.TabStop = false;
   // 
   // btnSelectCorridor
   // 
   resources.ApplyResources(this.btnSelectCorridor, "btnSelectCorridor");
   this.btnSelectCorridor.Name = "btnSelectCorridor";
   this.btnSelectCorridor.UseVisualStyleBackColor = true;
   this.btnSelectCorridor.Click += new System.EventHandler(this.btnSelectCorridor_Click);
   // 
   // lstCorridors
   // 
   this.lstCorridors.FormattingEnabled = true;
   resources.ApplyResources(this.lstCorridors, "lstCorridors");
   this.lstCorridors.Name = "lstCorridors";
   this.lstCorridors.SelectedIndexChanged += new System.EventHandler(this.lstCorridors_SelectedIndexChanged);
   // 
   // panel1
   // 
   this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
   this.panel1.Controls.Add(this.btnCreateReport);
   this.panel1.Controls.Add(this.btnDone);
   resources.ApplyResources(this.panel1, "panel1");
   this.panel1.Name = "panel1";
   // 
   // btnCreateReport
   // 
   resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
   this.btnCreateReport.Name = "btnCreateReport";
   this.btnCreateReport.UseVisualStyleBackColor = true;
   this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
   // 
   // btnDone
   // 
   resources.ApplyResources(this.btnDone, "btnDone");
   this.btnDone.Name = "btnDone";
   this.btnDone.UseVisualStyleBackColor = true;
   this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
   // 
   // groupBox6
   // 
   this.tableLayoutPanel1.SetColumnSpan(this.groupBox6, 2);
   this.groupBox6.Controls.Add(this.txtReportDescription);
   resources.ApplyResources(this.groupBox6, "groupBox6");
   this.groupBox6.Name = "groupBox6";
   this.groupBox6.TabStop = false;
   // 
   // txtReportDescription
   // 
   resources.ApplyResources(this.txtReportDescription, "txtReportDescription");
   this.txtReportDescription.Name = "txtReportDescription";
   // 
   // m_rs
   // 
   this.tableLayoutPanel1.SetColumnSpan(this.m_rs, 2);
   this.m_rs.Header = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Header")));
   resources.ApplyResources(this.m_rs, "m_rs");
   this.m_rs.Name = "m_rs";
   this.m_rs.Parent = this;
   this.m_rs.Rows = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Rows")));
   // 
   // ctrlWindowState1
   // 
   this.ctrlWindowState1.Parent = this;
   // 
   // BridgeDeckSurfaceGeometry
   // 
   resources.ApplyResources(this, "$this");
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.tableLayoutPanel1);
   this.MinimizeBox = false;
   this.Name = "BridgeDeckSurfaceGeometry";
   this.ShowIcon = false;
   this.Load += new System.EventHandler(this.BridgeDeckSurfaceGeometry_Load);
   this.tableLayoutPanel1.ResumeLayout(false);
   this.tableLayoutPanel1.PerformLayout();
   this.groupBox3.ResumeLayout(false);
   this.groupBox3.PerformLayout();
   this.groupBox2.ResumeLayout(false);
   this.groupBox2.PerformLayout();
   this.groupBox1.ResumeLayout(false);
   this.panel1.ResumeLayout(false);
   this.groupBox6.ResumeLayout(false);
   this.ResumeLayout(false);

  }
  #endregion
 }
}
