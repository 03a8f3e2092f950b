/*
 * A Windows Forms dialog that builds an HTML report of the points in a Civil 3D survey database.
 * Load fills the database list from the survey document's projects and selects the current one.
 * Each selection opens that project and replaces the extra LandXML and user-defined property rows
 * in the ReportSettings control. Create Report reads every point, builds one cell per chosen
 * column in the control's settings order, and writes the HTML table along with tab-joined header
 * and row lines for the control. Done closes the project the dialog opened and reopens the one
 * that was current at load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.AECC.Interop.Survey;
using System.Collections.Generic;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil.Custom.Controls;

namespace Autodesk.Civil.Custom
{
	public class SurveyPointReport : Form
	{
		string WorkingFolder;
		private global::ProgressDlg _dlgProg = new global::ProgressDlg();
		IAeccSurveyDocument m_svDoc = null;
		AeccSurveyProject m_svProj = null;
		/// <summary>
		/// Grid rows added for the current project's extra properties, kept so the next selection
		/// can remove them before adding new ones.
		/// </summary>
		List<System.Windows.Forms.DataGridViewRow> m_dgvrUdpColl = new List<System.Windows.Forms.DataGridViewRow>();
		/// <summary>
		/// Names of those extra rows: LandXML properties first, then user-defined ones, each by
		/// display name or else by XML name.
		/// </summary>
		List<string> m_sUdpColNames = new List<string>();
		List<string> m_sUDP_Classes = new List<string>();
		string m_sUDP_Class = string.Empty;
		/// <summary>
		/// Name of the project that was current when the dialog loaded, restored by Done.
		/// </summary>
		string m_sSvProjCur = string.Empty;
		/// <summary>
		/// Property definitions fetched on selection; WriteReport looks up each point's properties
		/// here by XML name to get display name and type.
		/// </summary>
		List<SurveyPointXPropertyInfo> m_svptUdpColl = new List<SurveyPointXPropertyInfo>();
		List<SurveyPointXPropertyInfo> m_svptXmlColl = new List<SurveyPointXPropertyInfo>();
		List<string> m_svXmlProps = new List<string>();
		List<string> m_svUdpProps = new List<string>();
		/// <summary>
		/// Report lines passed to m_rs: the title, whatever RenderUserSetting adds, then the
		/// tab-joined column titles.
		/// </summary>
		List<string> m_header = new List<string>();

		[System.ComponentModel.DefaultValue(null)]
		public List<string> Header
		{
			get { return m_header; }
			set { m_header = value; }
		}
		List<string> m_rows = new List<string>();

		[System.ComponentModel.DefaultValue(null)]
		public List<string> Rows
		{
			get { return m_rows; }
			set { m_rows = value; }
		}
		
		/// <summary>
		/// True when a project was already current at load, so Done restores that project instead
		/// of just closing the opened one.
		/// </summary>
		bool m_bIsSdbOpen = false;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox txtSurveyDatabase;
		private System.Windows.Forms.ComboBox cmbSurveyDatabase;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCreateReport;
		private System.Windows.Forms.Button btnDone;
		private Autodesk.Civil.Custom.Controls.ReportSettings m_rs;
		private Autodesk.Civil.Custom.Utilities.CtrlWindowState ctrlWindowState1;
		private System.Windows.Forms.GroupBox groupBox6;
		private Label label2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public SurveyPointReport()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The same localized string is passed as both of the first two arguments; WriteReport
			// compares the settings keys with these strings to choose each cell's value. Point
			// Number, Northing, Easting, Elevation and Description pass true as the third
			// argument, and the rest pass false.
			m_rs.AddPropertyRow(LocalizedStrings.Str_PointNumber, LocalizedStrings.Str_PointNumber, true, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_PointName, LocalizedStrings.Str_PointName, false, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Northing, LocalizedStrings.Str_Northing, true, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Easting, LocalizedStrings.Str_Easting, true, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Elevation, LocalizedStrings.Str_Elevation, true, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Description, LocalizedStrings.Str_Description, true, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Latitude, LocalizedStrings.Str_Latitude, false, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Longitude, LocalizedStrings.Str_Longitude, false, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Network, LocalizedStrings.Str_Network, false, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Type, LocalizedStrings.Str_Type, false, true);
			m_rs.AddPropertyRow(LocalizedStrings.Str_Revision, LocalizedStrings.Str_Revision, false, true);

		}

		/// <summary>
		/// Rebuilds the extra property rows from the project's LandXML and user-defined property
		/// definitions. The old rows go first, so repeated selections don't pile up rows. The lists
		/// filled here are used again when the next selection removes its rows.
		/// </summary>
		private void SetSurveyXPropsRowsAndColumns()
		{	
			m_svXmlProps = new List<string>();
			m_svUdpProps = new List<string>();
			
			//Remove Previously Added Props
			ReportSettings.RemovePropertyRows(ref m_rs, ref m_dgvrUdpColl, ref m_sUdpColNames);

			m_svptXmlColl = C3DCOM.getSvPtLandXmlPropertyInfos();
			m_svptUdpColl = C3DCOM.getSvPtUserDefinedPropertyInfos();

			m_sUDP_Classes.Clear();
			m_sUDP_Classes.Add(LocalizedStrings.Str_SurveyLandXML);
			m_sUDP_Classes.Add(LocalizedStrings.Str_SurveyUserDefined);

			foreach (SurveyPointXPropertyInfo item in m_svptXmlColl)
			{
				// An entry with a null or empty display name falls back to its XML name, so every
				// definition still gets a row.
				if (item.DisplayName != null && item.DisplayName != string.Empty)
				{
					m_sUdpColNames.Add(item.DisplayName);
					m_svXmlProps.Add(item.DisplayName);
				}
				else
				{
					m_sUdpColNames.Add(item.XmlName);
					m_svXmlProps.Add(item.XmlName);
				}

			}

			foreach (SurveyPointXPropertyInfo item in m_svptUdpColl)
			{
				if (item.DisplayName != null && item.DisplayName != string.Empty)
				{
					m_sUdpColNames.Add(item.DisplayName);
					m_svUdpProps.Add(item.DisplayName);
				}
				else
				{
					m_sUdpColNames.Add(item.XmlName);
					m_svUdpProps.Add(item.XmlName);
				}
			}

			// The rows returned are stored so the next call to RemovePropertyRows can take them
			// out.
			m_dgvrUdpColl = ReportSettings.AddPropertyRows(ref m_rs, m_sUdpColNames, false, false, false);
		}

		/// <summary>
		/// Configures the shared progress dialog as a main/sub type parented and positioned on this
		/// form. The sub-task bar is hidden unless bShowSubTask is true. WriteReport sets the main
		/// range from 0 to the point count and steps it once per point.
		/// </summary>
		public void initProgressDlg(string sCaption = "", string sMainTask = "", int iMainTaskMin = 0,
			int iMainTaskMax = 0, bool bShowCancel = true,
			bool bShowSubTask = false, int iSubTaskMin = 0, int iSubTaskMax = 0)
		{
			this._dlgProg.setCaption(sCaption);
			this._dlgProg.setMainTaskText(sMainTask);
			this._dlgProg.showCancel(bShowCancel);
			if (bShowSubTask == false)
				this._dlgProg.hideSubTask();

			this._dlgProg.setProgressType(ProgressDlg.progressTypes.MAINSUB);
			this._dlgProg.setMinMain(iMainTaskMin);
			this._dlgProg.setMaxMain(iMainTaskMax);
			this._dlgProg.setMinSub(iSubTaskMin);
			this._dlgProg.setMaxSub(iSubTaskMax);
			this._dlgProg.setParent(this);
			this._dlgProg.setLocation(this);
		}

		/// <summary>
		/// Nothing is loaded when InitCivil3D fails, which leaves the list empty. The combo box is
		/// sorted, so names appear alphabetically and not in project order.
		/// </summary>
		private void SurveyPointReport_Load(object sender, EventArgs e)
		{
			if (C3DCOM.InitCivil3D())
			{            

				m_svDoc = C3DCOM.AeccSurveyDoc;
				m_svDoc.Projects.GetWorkingFolder();
				AeccSurveyProjects Projects = m_svDoc.Projects;

				for (int i = 0; i < Projects.Count; i++)
				{
					AeccSurveyProject Project = Projects[i];
					cmbSurveyDatabase.Items.Add(Project.Name);
				}

				if (Projects.Count > 0)
				{
					if (m_svDoc.CurrentProject != null)
					{
						m_sSvProjCur = m_svDoc.CurrentProject.Name;
						// Setting the selected item raises SelectedIndexChanged, which opens the
						// current project and loads its extra property rows.
						cmbSurveyDatabase.SelectedItem = m_svDoc.CurrentProject.Name;
						m_bIsSdbOpen = true;
					}
					else
					{
						cmbSurveyDatabase.SelectedIndex = -1;
						m_bIsSdbOpen = false;                
					}
				}
			}            
		}

		/// <summary>
		/// Restores project state before closing. If no project was current at load, the opened one
		/// is closed. If one was current and a different project is now open, that project is
		/// closed and the original reopened. If they match, nothing is closed.
		/// </summary>
		private void btnDone_Click(object sender, EventArgs e)
		{
			if (m_svProj != null)
			{
				if (m_bIsSdbOpen == false)
				{
					m_svProj.Close();
				}
				else
				{
					if (m_svProj.Name != m_sSvProjCur)
					{
						m_svProj.Close();
						m_svDoc.Projects.FindItem(m_sSvProjCur).Open();
					}
				}
			}
			this.Close();
		}

		/// <summary>
		/// Opens the chosen project and shows its path as the working folder, a backslash and the
		/// project name. Then it rebuilds the extra property rows to match this project's
		/// definitions.
		/// </summary>
		private void cmbSurveyDatabase_IndexChanged(object sender, EventArgs e)
		{
			m_svProj = m_svDoc.Projects.FindItem(cmbSurveyDatabase.SelectedItem);
			m_svProj.Open();
			WorkingFolder = m_svDoc.Projects.GetWorkingFolder();			
			txtSurveyDatabase.Text = WorkingFolder + "\\" + cmbSurveyDatabase.SelectedItem.ToString();

			//Set the Point properties in the report settings
			SetSurveyXPropsRowsAndColumns();
		}

		private void btnCreateReport_Click(object sender, EventArgs e)
		{
			WriteReport();
		}

		/// <summary>
		/// Writes the HTML report to the settings control's temporary file and then hands it the
		/// header and row lines. Each point's row follows the key order of GetReportSettings, which
		/// is also the column-title order, so cells line up with headers.
		/// </summary>
		private void WriteReport()
		{
			m_header = new List<string>();
			
			HTMLReportWriter w = new HTMLReportWriter(m_rs.TempHTMLFile);

			w.HtmlBegin();
			w.RenderHeader(LocalizedStrings.PointReport_Html_Title);

			m_header.Add(LocalizedStrings.PointReport_Html_Title);
			w.BodyBegin();
			w.RenderH(LocalizedStrings.PointReport_Html_Title, 1, "center");
			
			w.RenderUserSetting(ref m_header);
			w.RenderDateInfo();
			
			List<string> colTitle = new List<string>();
			Dictionary<string, string> sDictReportSettings = m_rs.GetReportSettings();

			foreach (KeyValuePair<string, string> pair in sDictReportSettings)
			{
				colTitle.Add(pair.Value);
			}

			string sHeaderLine = string.Empty;
			// Titles are tab-joined. For example, "Point Number" and "Northing" become "Point
			// Number", a tab, then "Northing".
			for (int i = 0; i < colTitle.Count; i++)
			{
				if (i == 0)
				{
					sHeaderLine = colTitle[i];
				}
				else
				{
					sHeaderLine = sHeaderLine + "\t" + colTitle[i];
				}
			}

			//Add Column Header Titles to be recorded in the Settings File
			m_header.Add(sHeaderLine);

			AeccSurveyProject surveyProj = null;
			List<String>[] colPtList = null;
			int[] intPointNumbers = null;
			int iListPointNumbers = 0;
			m_svDoc = C3DCOM.AeccSurveyDoc;
			AeccSurveyProjects Projects = m_svDoc.Projects;

			// Finds the project whose name matches the combo box text. On a match, surveyProj and
			// m_svProj refer to the same project.
			for (int i = 0; i < Projects.Count; i++)
			{
				surveyProj = Projects[i];
				if (cmbSurveyDatabase.Text == surveyProj.Name)
				{
					m_svProj = surveyProj;
					break;
				}
			}

			m_rows = new List<string>();

			if (m_svProj != null)
			{
				IAeccSurveyProjectSettings projSettings = surveyProj.GetProjectSettings();
				// One row slot per point number. iListPointNumbers advances only after a row is
				// finished, so an exception part-way leaves the remaining slots null.
				intPointNumbers = (int[])surveyProj.GetPointNumbers();
				try
				{
					colPtList = new List<string>[intPointNumbers.Length];

					initProgressDlg(LocalizedStrings.Str_SurveyPointsReport, LocalizedStrings.Str_GettingSurveyPoints, 0, intPointNumbers.Length, true, false, 0, 0);
					_dlgProg.start();

					foreach (int intPtNum in intPointNumbers)
					{

						// A cancelled run returns before the table is written and before
						// GenerateReport, so no report is produced.
						if (_dlgProg.IsCancelled)
						{
							_dlgProg.stop();
							return;
						}
						_dlgProg.incrementMain();

						PointNEData svPtNE = new PointNEData();

						IAeccSurveyPoint ptSv = m_svProj.GetPointByNumber(intPtNum);
						IAeccSurveyUserDefinedXProperties svptUdp = ptSv.UserDefinedXProperties;
						IAeccSurveyLandXMLXProperties svptLxml = ptSv.LandXMLXPropertiesRoot.GetItems();


						SurveyPointXPropertyInfo xprop;

						for (int i = 0; i < svptLxml.Count; i++)
						{
							IAeccSurveyXProperty svXProp = svptLxml.Item(i);
							xprop = new SurveyPointXPropertyInfo();
							xprop.XmlName = svXProp.Name;

							// Only names found in the fetched definitions get a display name and
							// type. Any other property is still added, under its XML name alone.
							foreach (SurveyPointXPropertyInfo knownProp in m_svptXmlColl)
							{
								if (xprop.XmlName == knownProp.XmlName)
								{
									xprop.DisplayName = knownProp.DisplayName;
									xprop.Type = SvXPropType.LandXml;
									break;
								}
							}

							// A value whose read or ToString throws becomes an empty string, so
							// one bad property doesn't stop the point.
							try
							{
								xprop.Value = svXProp.Value.ToString();
							}
							catch
							{
								xprop.Value = string.Empty;
							}

							svPtNE.SvXProps.Add(xprop);
						}
						

						for (int i = 0; i < svptUdp.Count; i++)
						{
							IAeccSurveyXProperty svXProp = svptUdp.Item(i);
							xprop = new SurveyPointXPropertyInfo();
							xprop.XmlName = svXProp.Name;

							foreach (SurveyPointXPropertyInfo knownProp in m_svptUdpColl)
							{
								if (xprop.XmlName == knownProp.XmlName)
								{
									xprop.DisplayName = knownProp.DisplayName;
									xprop.Type = SvXPropType.UserDefined;
									break;
								}
							}

							try
							{
								xprop.Value = svXProp.Value.ToString();
							}
							catch
							{
								xprop.Value = string.Empty;
							}
							svPtNE.SvXProps.Add(xprop);
						}

						colPtList[iListPointNumbers] = new List<String>();

						foreach (KeyValuePair<string, string> pair in sDictReportSettings)
						{
							if (pair.Key == LocalizedStrings.Str_PointNumber)
							{
								colPtList[iListPointNumbers].Add(ptSv.Number.ToString());
							}
							else if (pair.Key == LocalizedStrings.Str_PointName)
							{
								// Names that are blank or only whitespace give an empty cell.
								if (ptSv.Name.Trim() != "")
								{
									colPtList[iListPointNumbers].Add(ptSv.Name.ToString());
								}
								else
								{
									colPtList[iListPointNumbers].Add(string.Empty);
								}
							}
							else if (pair.Key == LocalizedStrings.Str_Northing)
							{
								// Coordinates are converted from metric to the project's display
								// units and then formatted with the ambient coordinate setting.
								colPtList[iListPointNumbers].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(projSettings.ConvertMetricToUi(ptSv.Northing)));
							}
							else if (pair.Key == LocalizedStrings.Str_Easting)
							{
								colPtList[iListPointNumbers].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(projSettings.ConvertMetricToUi(ptSv.Easting)));
							}
							else if (pair.Key == LocalizedStrings.Str_Elevation)
							{
								// An elevation equal to the NullElev marker gives an empty cell
								// and not a number.
								if (ptSv.Elevation != PointUtilities.NullElev)
								{
									colPtList[iListPointNumbers].Add(FormattingUtilities.ConvertElevationToCurrentAmbientSetting(projSettings.ConvertMetricToUi(ptSv.Elevation)));
								}
								else
								{
									colPtList[iListPointNumbers].Add(string.Empty);
								}
							}
							else if (pair.Key == LocalizedStrings.Str_Description)
							{
								colPtList[iListPointNumbers].Add(ptSv.Description.ToString());
							}
							else if (pair.Key == LocalizedStrings.Str_Latitude)
							{
								// If formatting fails, the cell holds a single space so the column
								// still has an entry.
								try
								{
									colPtList[iListPointNumbers].Add(FormattingUtilities.ConvertLatLongToCurrentPointSetting(ptSv.Latitude, true));
									continue;
								}
								catch
								{
									colPtList[iListPointNumbers].Add(" ");
									continue;
								}

							}
							else if (pair.Key == LocalizedStrings.Str_Longitude)
							{
								try
								{
									colPtList[iListPointNumbers].Add(FormattingUtilities.ConvertLatLongToCurrentPointSetting(ptSv.Longitude, false));
									continue;
								}
								catch
								{
									colPtList[iListPointNumbers].Add(" ");
									continue;
								}

							}
							else if (pair.Key == LocalizedStrings.Str_Network)
							{
								// Looks up the network name for the point's network id.
								colPtList[iListPointNumbers].Add(GetSurveyNetworkFromId(ptSv.NetworkId, m_svProj));
							}
							else if (pair.Key == LocalizedStrings.Str_Type)
							{
								// Maps each listed point type to its localized label.
								switch (ptSv.Type)
								{
									case AeccSurveyPointType.aeccSurveyPointTypeControlPoint :
										colPtList[iListPointNumbers].Add(LocalizedStrings.Str_ControlPoint);
										break;
									case AeccSurveyPointType.aeccSurveyPointTypeControlSetup :
										colPtList[iListPointNumbers].Add(LocalizedStrings.Str_ControlSetup);
										break;
									case AeccSurveyPointType.aeccSurveyPointTypeDirectionPassThrough :
										colPtList[iListPointNumbers].Add(LocalizedStrings.Str_DirectionPassThrough);
										break;
									case AeccSurveyPointType.aeccSurveyPointTypeInvalid:
										colPtList[iListPointNumbers].Add(LocalizedStrings.Str_Invalid);
										break;
									case AeccSurveyPointType.aeccSurveyPointTypeSideshot :
										colPtList[iListPointNumbers].Add(LocalizedStrings.Str_SideShot);
										break;
									default:
										break;
								}
							}
							else if (pair.Key == LocalizedStrings.Str_Revision)
							{
								colPtList[iListPointNumbers].Add(ptSv.Revision.ToString());
							}
							else
							{
								// The count taken before the search lets the check below tell
								// whether a matching property added a cell.
								int iCells = colPtList[iListPointNumbers].Count;
								foreach (SurveyPointXPropertyInfo xPropX in svPtNE.SvXProps)
								{
									// Extra properties are matched to the column by the name its row
									// was added under (the display name, else the XML name, with "_"
									// for spaces), and the first match wins. A point without the
									// property gets an empty cell, so later cells keep their column.
									if (pair.Key == (string.IsNullOrEmpty(xPropX.DisplayName) ? xPropX.XmlName : xPropX.DisplayName).Replace(" ", "_"))
									{
										colPtList[iListPointNumbers].Add(xPropX.Value);
										break;
									}
								}
								if (colPtList[iListPointNumbers].Count == iCells)
									colPtList[iListPointNumbers].Add(string.Empty);
							}

						}
						iListPointNumbers++;
					}
				}
				catch
				{
				}
			}

			// No matching project leaves colPtList null; an empty array lets the code below render
			// just the header row.
			if (colPtList == null)
				colPtList = new List<string>[0];
			
			string sRowLine = string.Empty;
			
			// Each point's cells are tab-joined into one line for m_rows. Null slots left by an
			// interrupted read are skipped here and in the table.
			for (int x = 0; x < colPtList.Length; x++)
			{
				List<string> list = colPtList[x];
				if (list == null)
					continue;
				for (int y = 0; y < list.Count; y++)
				{
					if (y == 0)
					{
						sRowLine = list[y];
					}
					else
					{
						sRowLine = sRowLine + "\t" + list[y];
					}
				}
				m_rows.Add(sRowLine);
				sRowLine = string.Empty;
			}

			w.RenderBr();

			// The table has border "1" and width "100%". Titles render centered with the header
			// flag set, and point cells render right-aligned.
			w.TableBegin("1", "100%");
			w.TrBegin();

			foreach (string str in colTitle)
			{
				w.RenderTd(str, true, "center", null, null, null, null);
			}
			
			w.TrEnd();

			for (int i = 0; i < colPtList.Length; i++)
			{   
				if (colPtList[i] == null)
					continue;
				w.TrBegin();
				foreach (string str in colPtList[i])
				{
					w.RenderTd(str, false, "right", null, null, null, null);
				}
				w.TrEnd();
			}
		  
			w.TableEnd();

			w.RenderBr();

			w.BodyEnd();
			w.HtmlEnd();

			// The control gets the header and rows only after the HTML file is complete, and
			// GenerateReport runs last.
			m_rs.Header = m_header;
			m_rs.Rows = m_rows;
            if (_dlgProg.IsCancelled == false)
                _dlgProg.stop();
            
			m_rs.GenerateReport();
		}

		/// <summary>
		/// Linear search for the first network whose ID matches. For example, NetworkId 3 against
		/// networks with IDs 1 and 2 returns "".
		/// </summary>
		private string GetSurveyNetworkFromId(int NetworkId, AeccSurveyProject proj)
		{
			string sNetName = "";
			foreach (AeccSurveyNetwork net in proj.Networks)
			{
				if (net.ID == NetworkId)
				{
					sNetName = net.Name;
					break;
				}
			}

			return sNetName;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyPointReport));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCreateReport = new System.Windows.Forms.Button();
			this.btnDone = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cmbSurveyDatabase = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtSurveyDatabase = new System.Windows.Forms.TextBox();
			this.m_rs = new Autodesk.Civil.Custom.Controls.ReportSettings();
			this.ctrlWindowState1 = new Autodesk.Civil.Custom.Utilities.CtrlWindowState();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox6, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_rs, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Controls.Add(this.label2);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Name = "panel2";
			// 
			// panel1
			// 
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
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.cmbSurveyDatabase);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.txtSurveyDatabase);
			this.panel3.Name = "panel3";
			// 
			// cmbSurveyDatabase
			// 
			resources.ApplyResources(this.cmbSurveyDatabase, "cmbSurveyDatabase");
			this.cmbSurveyDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSurveyDatabase.FormattingEnabled = true;
			this.cmbSurveyDatabase.Name = "cmbSurveyDatabase";
			this.cmbSurveyDatabase.Sorted = true;
			this.cmbSurveyDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbSurveyDatabase_IndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtSurveyDatabase
			// 
			resources.ApplyResources(this.txtSurveyDatabase, "txtSurveyDatabase");
			this.txtSurveyDatabase.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtSurveyDatabase.Name = "txtSurveyDatabase";
			this.txtSurveyDatabase.ReadOnly = true;
			// 
			// m_rs
			// 
			resources.ApplyResources(this.m_rs, "m_rs");
			this.m_rs.Header = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Header")));
			this.m_rs.Name = "m_rs";
			this.m_rs.Parent = this;
			this.m_rs.Rows = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Rows")));

			ctrlWindowState1.Parent = this;
			// 
			// SurveyPointReport
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimizeBox = false;
			this.Name = "SurveyPointReport";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.SurveyPointReport_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
