/*
 * Lets the user pick drawings, features, survey databases and data shortcut files for a project
 * summary report, and then starts the report. The folder tree is built from the logical drives.
 * Each folder holds a "*" placeholder until BeforeExpand, or GetDwgFiles on OK, reads it from disk
 * through FillChildNodes. m_sFolderPath is shared state: ticking a node sets it, and setFolderPath
 * uses it to open the tree down to that folder each time the tree's visibility changes. OK fills
 * the public lists, hides the form and calls CreateXml on the report given by setParent, so
 * setParent must be called before the user can press OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Exception = System.Exception;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using System.Security.Permissions;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// Dialog that lists local drives in a tri-state tree and returns the ticked .dwg and .dwt
    /// paths in Drawings after OK. Folder contents are read from disk only when a node is expanded
    /// or collected. Beside it, the features to report, the survey databases of the drawing's
    /// working folder, the data shortcut files of a folder of projects and the report's files; OK
    /// has the project summary report created.
    /// </summary>
    public class FolderSelection : Form
    {
        private System.Windows.Forms.Label m_lblFolders;
        private TriStateTreeView m_tv;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.ImageList m_imgList;
        private System.Windows.Forms.Button m_btnOK;
        /// <summary>
        /// The deepest folder node that setFolderPath matched; it is selected again at the end of
        /// that method.
        /// </summary>
        private TriStateTreeNode m_tnFolder;
        private System.Windows.Forms.Label m_lblFeatures;
        private TriStateTreeView m_tvFeatures;
        private System.Windows.Forms.Label m_lblDatabases;
        private System.Windows.Forms.CheckedListBox m_clbDatabases;
        private System.Windows.Forms.Label m_lblShortcuts;
        private System.Windows.Forms.TextBox m_txtShortcuts;
        private System.Windows.Forms.CheckedListBox m_clbShortcuts;
        private System.Windows.Forms.Label m_lblXmlFile;
        private System.Windows.Forms.TextBox m_txtXmlFile;
        private System.Windows.Forms.Label m_lblXsltFile;
        private System.Windows.Forms.TextBox m_txtXsltFile;
        private System.Windows.Forms.Label m_lblHtmlFile;
        private System.Windows.Forms.TextBox m_txtHtmlFile;
        private System.ComponentModel.IContainer components;

        private ProgressDlg m_dlgProgress;
        /// <summary>
        /// Set by setParent. OK calls CreateXml through this field without a null check.
        /// </summary>
        private ProjectSummaryReport m_parent;

        /// <summary>
        /// The folder the tree opens to. It is set by the second constructor, by FolderPath, or by
        /// ticking a node in the tree.
        /// </summary>
        private string m_sFolderPath = string.Empty;

        /// <summary>
        /// Builds the drive tree at once. Showing the form later builds it again through
        /// VisibleChanged and setFolderPath.
        /// </summary>
        public FolderSelection()
        {
            InitializeComponent();

            // localize string
            this.Text = LocalizedStrings.Str_SelectDrawings;
            m_lblFolders.Text = LocalizedStrings.Str_SelectFoldersAndFiles;
            m_btnCancel.Text = LocalizedStrings.Str_Cancel;
            m_btnOK.Text = LocalizedStrings.Str_OK;
            initializeFeatures();

            initializeFolderTreeView();
        }

        /// <summary>
        /// Leaves the drive tree empty until the tree becomes visible. At that point setFolderPath
        /// builds the tree and opens it down to sSelectedFolder.
        /// </summary>
        public FolderSelection(string sSelectedFolder)
        {
            InitializeComponent();

            // localize string
            this.Text = LocalizedStrings.Str_SelectDrawings;
            m_lblFolders.Text = LocalizedStrings.Str_SelectFoldersAndFiles;
            m_btnCancel.Text = LocalizedStrings.Str_Cancel;
            m_btnOK.Text = LocalizedStrings.Str_OK;
            initializeFeatures();

            m_sFolderPath = sSelectedFolder;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Image list keys 0 to 6 are used by the folder tree. The tree shows 1 and 2 as the
        /// unticked and ticked boxes, and its nodes are built with 3 for a folder, 4 for a drive, 5
        /// for a .dwg file and 6 for a .dwt file. The feature tree has no image list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSelection));
            this.m_lblFolders = new System.Windows.Forms.Label();
            this.m_imgList = new System.Windows.Forms.ImageList(this.components);
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_tv = new TriStateTreeView();
            this.m_lblFeatures = new System.Windows.Forms.Label();
            this.m_tvFeatures = new TriStateTreeView();
            this.m_lblDatabases = new System.Windows.Forms.Label();
            this.m_clbDatabases = new System.Windows.Forms.CheckedListBox();
            this.m_lblShortcuts = new System.Windows.Forms.Label();
            this.m_txtShortcuts = new System.Windows.Forms.TextBox();
            this.m_clbShortcuts = new System.Windows.Forms.CheckedListBox();
            this.m_lblXmlFile = new System.Windows.Forms.Label();
            this.m_txtXmlFile = new System.Windows.Forms.TextBox();
            this.m_lblXsltFile = new System.Windows.Forms.Label();
            this.m_txtXsltFile = new System.Windows.Forms.TextBox();
            this.m_lblHtmlFile = new System.Windows.Forms.Label();
            this.m_txtHtmlFile = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_lblFolders
            // 
            this.m_lblFolders.AutoSize = true;
            this.m_lblFolders.Location = new System.Drawing.Point(389, 13);
            this.m_lblFolders.Name = "m_lblFolders";
            this.m_lblFolders.Size = new System.Drawing.Size(65, 13);
            this.m_lblFolders.TabIndex = 2;
            this.m_lblFolders.Text = "m_lblFolders";
            // 
            // m_imgList
            // 
            this.m_imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imgList.ImageStream")));
            this.m_imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imgList.Images.SetKeyName(0, "ico_check_box_partial.ico");
            this.m_imgList.Images.SetKeyName(1, "ico_check_off.ico");
            this.m_imgList.Images.SetKeyName(2, "ico_check_on.ico");
            this.m_imgList.Images.SetKeyName(3, "png_windows_folder.png");
            this.m_imgList.Images.SetKeyName(4, "png_local_harddrive.png");
            this.m_imgList.Images.SetKeyName(5, "png_dwg_file.png");
            this.m_imgList.Images.SetKeyName(6, "png_dwt_file.png");
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(1024, 527);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(100, 23);
            this.m_btnCancel.TabIndex = 16;
            this.m_btnCancel.Text = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(918, 527);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(100, 23);
            this.m_btnOK.TabIndex = 15;
            this.m_btnOK.Text = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_tv
            // 
            this.m_tv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.m_tv.CheckBoxes = true;
            this.m_tv.CheckedImageIndex = 2;
            this.m_tv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.m_tv.ImageIndex = 3;
            this.m_tv.ImageList = this.m_imgList;
            this.m_tv.Indent = 20;
            this.m_tv.ItemHeight = 20;
            this.m_tv.Location = new System.Drawing.Point(392, 30);
            this.m_tv.Name = "m_tv";
            this.m_tv.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.m_tv.SelectedImageIndex = 3;
            this.m_tv.Size = new System.Drawing.Size(356, 491);
            this.m_tv.TabIndex = 3;
            this.m_tv.UncheckedImageIndex = 1;
            this.m_tv.UseCustomImages = true;
            this.m_tv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_tvFolders_AfterCheck);
            this.m_tv.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.triStateTreeView_BeforeExpand);
            this.m_tv.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.triStateTreeView_AfterExpand);
            this.m_tv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.m_tv_DrawNode);
            this.m_tv.VisibleChanged += new System.EventHandler(this.m_tv_VisibleChanged);
            // 
            // m_lblFeatures
            // 
            this.m_lblFeatures.AutoSize = true;
            this.m_lblFeatures.Location = new System.Drawing.Point(13, 13);
            this.m_lblFeatures.Name = "m_lblFeatures";
            this.m_lblFeatures.Size = new System.Drawing.Size(72, 13);
            this.m_lblFeatures.TabIndex = 0;
            this.m_lblFeatures.Text = "m_lblFeatures";
            // 
            // m_tvFeatures
            // 
            this.m_tvFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.m_tvFeatures.CheckBoxes = true;
            this.m_tvFeatures.Location = new System.Drawing.Point(16, 30);
            this.m_tvFeatures.Name = "m_tvFeatures";
            this.m_tvFeatures.Size = new System.Drawing.Size(356, 491);
            this.m_tvFeatures.TabIndex = 1;
            // 
            // m_lblDatabases
            // 
            this.m_lblDatabases.AutoSize = true;
            this.m_lblDatabases.Location = new System.Drawing.Point(765, 13);
            this.m_lblDatabases.Name = "m_lblDatabases";
            this.m_lblDatabases.Size = new System.Drawing.Size(82, 13);
            this.m_lblDatabases.TabIndex = 4;
            this.m_lblDatabases.Text = "m_lblDatabases";
            // 
            // m_clbDatabases
            // 
            this.m_clbDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_clbDatabases.CheckOnClick = true;
            this.m_clbDatabases.Location = new System.Drawing.Point(768, 30);
            this.m_clbDatabases.Name = "m_clbDatabases";
            this.m_clbDatabases.Size = new System.Drawing.Size(356, 139);
            this.m_clbDatabases.TabIndex = 5;
            // 
            // m_lblShortcuts
            // 
            this.m_lblShortcuts.AutoSize = true;
            this.m_lblShortcuts.Location = new System.Drawing.Point(765, 179);
            this.m_lblShortcuts.Name = "m_lblShortcuts";
            this.m_lblShortcuts.Size = new System.Drawing.Size(78, 13);
            this.m_lblShortcuts.TabIndex = 6;
            this.m_lblShortcuts.Text = "m_lblShortcuts";
            // 
            // m_txtShortcuts
            // 
            this.m_txtShortcuts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtShortcuts.Location = new System.Drawing.Point(768, 196);
            this.m_txtShortcuts.Name = "m_txtShortcuts";
            this.m_txtShortcuts.Size = new System.Drawing.Size(356, 20);
            this.m_txtShortcuts.TabIndex = 7;
            this.m_txtShortcuts.TextChanged += new System.EventHandler(this.m_txtShortcuts_TextChanged);
            // 
            // m_clbShortcuts
            // 
            this.m_clbShortcuts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_clbShortcuts.CheckOnClick = true;
            this.m_clbShortcuts.Location = new System.Drawing.Point(768, 222);
            this.m_clbShortcuts.Name = "m_clbShortcuts";
            this.m_clbShortcuts.Size = new System.Drawing.Size(356, 139);
            this.m_clbShortcuts.TabIndex = 8;
            // 
            // m_lblXmlFile
            // 
            this.m_lblXmlFile.AutoSize = true;
            this.m_lblXmlFile.Location = new System.Drawing.Point(765, 371);
            this.m_lblXmlFile.Name = "m_lblXmlFile";
            this.m_lblXmlFile.Size = new System.Drawing.Size(69, 13);
            this.m_lblXmlFile.TabIndex = 9;
            this.m_lblXmlFile.Text = "m_lblXmlFile";
            // 
            // m_txtXmlFile
            // 
            this.m_txtXmlFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtXmlFile.Location = new System.Drawing.Point(768, 388);
            this.m_txtXmlFile.Name = "m_txtXmlFile";
            this.m_txtXmlFile.Size = new System.Drawing.Size(356, 20);
            this.m_txtXmlFile.TabIndex = 10;
            // 
            // m_lblXsltFile
            // 
            this.m_lblXsltFile.AutoSize = true;
            this.m_lblXsltFile.Location = new System.Drawing.Point(765, 418);
            this.m_lblXsltFile.Name = "m_lblXsltFile";
            this.m_lblXsltFile.Size = new System.Drawing.Size(46, 13);
            this.m_lblXsltFile.TabIndex = 11;
            this.m_lblXsltFile.Text = "XSLT file";
            // 
            // m_txtXsltFile
            // 
            this.m_txtXsltFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtXsltFile.Location = new System.Drawing.Point(768, 435);
            this.m_txtXsltFile.Name = "m_txtXsltFile";
            this.m_txtXsltFile.Size = new System.Drawing.Size(356, 20);
            this.m_txtXsltFile.TabIndex = 12;
            // 
            // m_lblHtmlFile
            // 
            this.m_lblHtmlFile.AutoSize = true;
            this.m_lblHtmlFile.Location = new System.Drawing.Point(765, 465);
            this.m_lblHtmlFile.Name = "m_lblHtmlFile";
            this.m_lblHtmlFile.Size = new System.Drawing.Size(73, 13);
            this.m_lblHtmlFile.TabIndex = 13;
            this.m_lblHtmlFile.Text = "m_lblHtmlFile";
            // 
            // m_txtHtmlFile
            // 
            this.m_txtHtmlFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtHtmlFile.Location = new System.Drawing.Point(768, 482);
            this.m_txtHtmlFile.Name = "m_txtHtmlFile";
            this.m_txtHtmlFile.Size = new System.Drawing.Size(356, 20);
            this.m_txtHtmlFile.TabIndex = 14;
            // 
            // Form_FolderSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1140, 562);
            this.Controls.Add(this.m_txtHtmlFile);
            this.Controls.Add(this.m_lblHtmlFile);
            this.Controls.Add(this.m_txtXsltFile);
            this.Controls.Add(this.m_lblXsltFile);
            this.Controls.Add(this.m_txtXmlFile);
            this.Controls.Add(this.m_lblXmlFile);
            this.Controls.Add(this.m_clbShortcuts);
            this.Controls.Add(this.m_txtShortcuts);
            this.Controls.Add(this.m_lblShortcuts);
            this.Controls.Add(this.m_clbDatabases);
            this.Controls.Add(this.m_lblDatabases);
            this.Controls.Add(this.m_tvFeatures);
            this.Controls.Add(this.m_lblFeatures);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_tv);
            this.Controls.Add(this.m_lblFolders);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1156, 600);
            this.Name = "Form_FolderSelection";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Form_FolderSelection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Null until OK. After OK it holds the full paths of fully ticked .dwg and .dwt files. If
        /// the tree has no roots it stays null.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Drawings { get; private set; }
        /// <summary>
        /// Filled by initializeFolderTreeView with the names of the open documents other than the
        /// active one. FillChildNodes reads it, so it must be set before any folder is filled.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> OpenDrawings { get; set; }

        [System.ComponentModel.DefaultValue("")]
        public string FolderPath
        {
            get { return m_sFolderPath; }
            set { m_sFolderPath = value; }
        }

        /// <summary>
        /// Null until OK is pressed: the ticked and partly ticked features, each as its path of
        /// names joined by backslashes, such as "DRAWINGS\ALIGNMENTS\PROFILES".
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Features { get; private set; }

        /// <summary>
        /// Null until OK is pressed: the files of the ticked survey databases.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Databases { get; private set; }

        /// <summary>
        /// Null until OK is pressed: the ticked data shortcut files.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Shortcuts { get; private set; }

        public string XmlFile
        {
            get { return m_txtXmlFile.Text; }
        }

        public string XsltFile
        {
            get { return m_txtXsltFile.Text; }
        }

        public string HtmlFile
        {
            get { return m_txtHtmlFile.Text; }
        }

        /// <summary>
        /// Keeps the given dialog and gives it the report's progress caption.
        /// </summary>
        public void setProgressDlg(ref ProgressDlg dlgProgress)
        {
            m_dlgProgress = dlgProgress;
            m_dlgProgress.setCaption(LocalizedStrings.PROJECT_SUMMARY_REPORT_PROGRESS);
        }

        /// <summary>
        /// The report whose CreateXml OK calls.
        /// </summary>
        public void setParent(ProjectSummaryReport parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// The labels, the report's files (the XML and HTML in the temp folder, the page layout
        /// beside the plug-in: its CodeBase, since a host that copies the plug-in to load it gives
        /// another Location) and the feature tree, whose parents show their features partly
        /// ticked.
        /// </summary>
        private void initializeFeatures()
        {
            m_lblFeatures.Text = LocalizedStrings.ALL_PROJECT_FEATURES;
            m_lblDatabases.Text = LocalizedStrings.SURVEY_DATABASES;
            m_lblShortcuts.Text = LocalizedStrings.DATA_SHORTCUTS;
            m_lblXmlFile.Text = LocalizedStrings.FileDialog_Title_XML;
            m_lblHtmlFile.Text = LocalizedStrings.FileDialog_Title_Html;

            m_txtXmlFile.Text = Path.Combine(Path.GetTempPath(), "ProjectSummary.xml");
            m_txtHtmlFile.Text = Path.Combine(Path.GetTempPath(), "ProjectSummary.html");
            m_txtXsltFile.Text = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FolderSelection).Assembly.CodeBase).LocalPath), "ProjectSummary.xslt");

            // Paths differ by placement. The ALIGNMENTS node under SITES has the FullPath
            // "DRAWINGS\SITES\ALIGNMENTS", while the one added directly under DRAWINGS has
            // "DRAWINGS\ALIGNMENTS", so the two can be told apart in Features.
            addFeature(m_tvFeatures.Nodes, LocalizedStrings.SURVEY_DATABASES, LocalizedStrings.POINTS, LocalizedStrings.FIGURES, LocalizedStrings.NETWORKS);
            TreeNodeCollection drawings = addFeature(m_tvFeatures.Nodes, LocalizedStrings.DRAWINGS);
            addFeature(drawings, LocalizedStrings.SURVEY, LocalizedStrings.NETWORKS, LocalizedStrings.FIGURES);
            addFeature(drawings, LocalizedStrings.EXTERNAL_REFERENCES);
            addFeature(drawings, LocalizedStrings.POINTS);
            addFeature(drawings, LocalizedStrings.POINT_GROUPS);
            TreeNodeCollection sites = addFeature(drawings, LocalizedStrings.SITES, LocalizedStrings.PARCELS);
            addFeature(sites, LocalizedStrings.ALIGNMENTS, LocalizedStrings.PROFILES, LocalizedStrings.PROFILE_VIEWS, LocalizedStrings.SAMPLE_LINE_GROUPS);
            addFeature(sites, LocalizedStrings.FEATURE_LINES);
            addFeature(drawings, LocalizedStrings.SURFACES);
            addFeature(drawings, LocalizedStrings.CATCHMENTS);
            addFeature(drawings, LocalizedStrings.ALIGNMENTS, LocalizedStrings.PROFILES, LocalizedStrings.PROFILE_VIEWS, LocalizedStrings.SAMPLE_LINE_GROUPS);
            addFeature(drawings, LocalizedStrings.CORRIDORS);
            addFeature(drawings, LocalizedStrings.INTERSECTIONS);
            addFeature(drawings, LocalizedStrings.PIPE_NETWORKS);
            addFeature(drawings, LocalizedStrings.ASSEMBLIES, LocalizedStrings.SUBASSEMBLIES);
            addFeature(drawings, LocalizedStrings.VIEW_FRAME_GROUPS);
            addFeature(drawings, LocalizedStrings.POINT_CLOUDS);
            addFeature(m_tvFeatures.Nodes, LocalizedStrings.DATA_SHORTCUTS);
        }

        /// <summary>
        /// Adds a three-state feature node with a node for each sub-feature, and gives its nodes.
        /// </summary>
        private TreeNodeCollection addFeature(TreeNodeCollection nodes, string sFeature, params string[] subFeatures)
        {
            TriStateTreeNode tn = new TriStateTreeNode(sFeature, -1, -1, true);
            nodes.Add(tn);
            foreach (string sSubFeature in subFeatures)
            {
                tn.Nodes.Add(new TriStateTreeNode(sSubFeature, -1, -1));
            }
            return tn.Nodes;
        }

        #region Initialize TreeView

        /// <summary>
        /// Initialize Folder treeview
        /// </summary>
        public void initializeFolderTreeView()
        {
            m_tv.Nodes.Clear();

            // The survey databases of the active drawing's working folder, and the other open
            // drawings, which the tree leaves out (the active one is read in place).
            m_clbDatabases.Items.Clear();
            // The survey project paths are listed only when InitCivil3D returns true; otherwise
            // the list stays empty.
            if (C3DCOM.InitCivil3D())
            {
                foreach (Autodesk.AECC.Interop.Survey.AeccSurveyProject proj in C3DCOM.AeccSurveyDoc.Projects)
                {
                    m_clbDatabases.Items.Add(proj.Path);
                }
            }
            DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager;
            OpenDrawings = dm.Cast<Document>().Where(d => d != dm.MdiActiveDocument).Select(d => d.Name).ToList();

            System.String sSurveyFolder = System.String.Empty;

            // This holds for the empty string set just above, so each logical drive becomes a root
            // node.
            if (sSurveyFolder == System.String.Empty
                || sSurveyFolder == null
                || System.IO.Directory.Exists(sSurveyFolder) == false)
            {
                System.String[] drives = System.Environment.GetLogicalDrives();
                System.IO.DirectoryInfo dirInfoDrive;

                foreach (System.String drive in drives)
                {
                    dirInfoDrive = new System.IO.DirectoryInfo(drive);

                    TriStateTreeNode pNode;

                    // "C:\" becomes "C:" so that FullPath of children reads "C:\Folder" and
                    // setFolderPath can match the drive by its text ("/" becomes "").
                    pNode = new TriStateTreeNode(drive.TrimEnd(System.IO.Path.DirectorySeparatorChar), 4, 4, true);
                    m_tv.Nodes.Add(pNode);

                    // The placeholder gives the drive an expand button. BeforeExpand, GetDwgFiles
                    // and setFolderPath read the drive's real contents later.
                    pNode.Nodes.Add("*");
                }
            }
            m_tv.Refresh();
        }

        /// <summary>
        /// Get dwg
        /// </summary>
        /// <param name="tn"></param>
        private void GetDwgFiles(TriStateTreeNode tn)
        {

            // OK sets Drawings to null, so the first call after OK creates the list and every root
            // adds to that same list.
            if (Drawings == null)
                Drawings = new List<string>();

            // An unticked node is skipped together with its whole subtree. A partly ticked folder
            // is still walked, but a file is added only when it is fully ticked.
            if (tn.CheckState != System.Windows.Forms.CheckState.Unchecked)
            {
                if ((tn.Text.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) && tn.CheckState == System.Windows.Forms.CheckState.Checked)
                    || ((tn.Text.EndsWith(".dwt", StringComparison.OrdinalIgnoreCase) && tn.CheckState == System.Windows.Forms.CheckState.Checked)))
                {
                    // FullPath joins node texts with the directory separator, so the root "C:" and
                    // the nodes "Proj" and "a.dwg" give "C:\Proj\a.dwg".
                    Drawings.Add(tn.FullPath);
                }

                if (tn.FirstNode != null)
                {
                    // A "*" first child means the folder was never expanded. It is read from disk
                    // now, so a ticked folder also gives files the user never saw.
                    if (tn.FirstNode.Text == "*")
                    {
                        tn.Nodes.Clear();
                        FillChildNodes(tn);

                        if (tn.CheckState == System.Windows.Forms.CheckState.Checked)
                        {
                            // Setting the tick off and on again re-applies it after the new
                            // children were added, before the loop below reads their CheckState.
                            tn.Checked = false;
                            tn.Checked = true;
                        }
                    }

                    // A copy of the children is walked, since a folder that can't be read removes
                    // itself from them.
                    foreach (TreeNode childNode in tn.Nodes.Cast<TreeNode>().ToList())
                    {
                        if (childNode != null)
                            GetDwgFiles(childNode as TriStateTreeNode);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the subfolders of tnParent, then its .dwg and .dwt files. It returns true once all
        /// are added.
        /// </summary>
        private bool FillChildNodes(TriStateTreeNode tnParent)
        {
            bool bRes = false;

            try
            {
                // The separator is appended so that a drive node "C:" reads as "C:\", the drive
                // root, and not as the drive's current directory.
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(tnParent.FullPath + System.IO.Path.DirectorySeparatorChar);

                foreach (System.IO.DirectoryInfo dir in dirInfo.GetDirectories())
                {
                    // Names are compared in upper case, so "windows" and "WINDOWS" are skipped
                    // alike. Any name that contains "FOUND.", such as "FOUND.000", is also left
                    // out.
                    if ((dir.Name.ToUpper() == "$Recycle.Bin".ToUpper()) ||
                        (dir.Name.ToUpper() == "Recovery".ToUpper()) ||
                        (dir.Name.ToUpper() == "System Volume Information".ToUpper()) ||
                        (dir.Name.ToUpper() == "Boot".ToUpper()) ||
                        (dir.Name.ToUpper() == "MSOCache".ToUpper()) ||
                        (dir.Name.ToUpper() == "Windows".ToUpper()) ||
                        (dir.Name.ToUpper() == "Config.Msi".ToUpper()) ||
                        (dir.Name.ToUpper().Contains("found.".ToUpper())))
                    {

                    }
                    else
                    {
                        // Each kept subfolder gets the folder image and its own "*" placeholder,
                        // so it is read only when expanded or collected.
                        TriStateTreeNode nNode = new TriStateTreeNode(dir.Name, 3, 3, true);
                        tnParent.Nodes.Add(nNode);

                        nNode.Nodes.Add("*");
                    }
                }

                List<string> lFiles = new List<string>();
                // add drawing files
                System.IO.FileInfo[] dwgFiles = dirInfo.GetFiles("*.dwg", System.IO.SearchOption.TopDirectoryOnly);
                System.IO.FileInfo[] dwtFiles = dirInfo.GetFiles("*.dwt", System.IO.SearchOption.TopDirectoryOnly);
                foreach (System.IO.FileInfo dwgFile in dwgFiles)
                {
                    // A file is left out when its full name matches one of OpenDrawings exactly.
                    if (OpenDrawings.Contains(dwgFile.FullName)) { }
                    else
                    {
                        lFiles.Add(dwgFile.FullName);
                    }
                }
                foreach (System.IO.FileInfo dwtFile in dwtFiles)
                {
                    if (OpenDrawings.Contains(dwtFile.FullName)) { }
                    else
                    {
                        lFiles.Add(dwtFile.FullName);
                    }
                }
                // The full paths all share one folder, so sorting them orders the files by name,
                // with .dwg and .dwt files mixed together.
                lFiles.Sort();
                foreach (String sFile in lFiles)
                {
                    TriStateTreeNode nNode = null;

                    System.IO.FileInfo dwgFile = new System.IO.FileInfo(sFile);
                    // check for drawing
                    if (string.Equals(dwgFile.Extension, ".dwg", StringComparison.OrdinalIgnoreCase))
                    {
                        nNode = new TriStateTreeNode(dwgFile.Name, 5, 5);
                    }
                    // check for drawing template
                    if (string.Equals(dwgFile.Extension, ".dwt", StringComparison.OrdinalIgnoreCase))
                    {
                        nNode = new TriStateTreeNode(dwgFile.Name, 6, 6);
                    }
                    tnParent.Nodes.Add(nNode);
                }

                bRes = true;
            }
            catch
            {
                // On any failure, such as denied access, the node is removed from its parent, so
                // an unreadable folder disappears from the tree.
                tnParent.Remove();
            }

            return bRes;
        }

        /// <summary>
        /// Rebuilds the drive tree and opens it down to m_sFolderPath one folder at a time, filling
        /// and expanding each folder it matches.
        /// </summary>
        private void setFolderPath()
        {
            try
            {
                initializeFolderTreeView();

                string[] delimiterChars = { ":" };
                string[] delimiterChars2 = { "\\" };

                string[] pathParts = new string[0];
                // For example, "C:\Proj\Sub" splits on ":" into "C" and "\Proj\Sub". The second
                // part then splits on "\" into "", "Proj" and "Sub", and the empty name is skipped
                // below.
                pathParts = this.m_sFolderPath.Split(delimiterChars, StringSplitOptions.None);

                string[] folders = new string[0];
                if (pathParts.Length < 2)
                {
                    return;
                }
                else
                {
                    // A bare drive such as "C:" has no backslash, so the method returns here and
                    // leaves the tree collapsed.
                    if (!pathParts[1].Contains(@"\")) return;

                    folders = pathParts[1].Split(delimiterChars2, StringSplitOptions.None);
                }
                string drivePath = pathParts[0] + ":";
                TriStateTreeNode node = null;
                foreach (TreeNode tNode in this.m_tv.Nodes)
                {
                    if (tNode.Text == drivePath)
                    {
                        node = (TriStateTreeNode)tNode;
                        break;
                    }
                }
                if (node == null) return;

                m_tv.SelectedNode = node;
                if (m_tv.SelectedNode == null) return;

                // When Expand runs, BeforeExpand still finds the "*" first, so it clears the node
                // and fills it again; the children appear once.
                FillChildNodes(node);
                m_tv.SelectedNode.Expand();

                // A name with no match leaves node unchanged, so the names after it are looked for
                // among the same children.
                foreach (string folder in folders)
                {
                    if (folder != string.Empty)
                    {
                        foreach (TreeNode tNode in node.Nodes)
                        {
                            if (tNode.Text == folder)
                            {
                                m_tnFolder = (TriStateTreeNode)tNode;
                                m_tv.SelectedNode = m_tnFolder;
                                FillChildNodes(m_tnFolder);
                                m_tv.SelectedNode.Expand();
                                node = m_tnFolder;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown in a message box, and the selection step below still runs.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            m_tv.SelectedNode = m_tnFolder;
            m_tv.Focus();
        }

        /// <summary>
        /// Returns true when a demand for read access to sFolder succeeds, and false when the
        /// demand throws.
        /// </summary>
        private bool checkFolderReadPermission(string sFolder)
        {
            bool bRes = false;

            FileIOPermission fileIOPermitForRead = new FileIOPermission(FileIOPermissionAccess.Read, sFolder);

            try
            {
                fileIOPermitForRead.Demand();
                bRes = true;
            }
            catch
            {
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Probes write access by creating test.txt in the folder and deleting it again. Any
        /// exception gives false.
        /// </summary>
        private bool checkFolderReadWritePermission(string sFolder)
        {
            bool bRes = false;

            try
            {
                FileInfo tmpFile = new FileInfo(sFolder + @"\test.txt");
                if (tmpFile.FullName.ToLower() == "c:\\")
                {
                    bRes = true;
                }
                StreamWriter streamWriter = new StreamWriter(tmpFile.FullName);
                streamWriter.Close();
                tmpFile.Delete();

                bRes = true;
            }
            catch
            {
                bRes = false;
            }

            return bRes;
        }

        #endregion

        #region Events

        /// <summary>
        /// A fully ticked node is ticked again after its children are filled, so the tick is
        /// re-applied with the new children in place. Any exception is ignored.
        /// </summary>
        private void triStateTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                TriStateTreeNode node = (e.Node) as TriStateTreeNode;
                if (node.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    node.Checked = false;
                    node.Checked = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The placeholder is replaced by the folder's real contents. A node with no children
        /// throws on Nodes[0], and the catch ignores it.
        /// </summary>
        private void triStateTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (e.Node.Nodes[0].Text == "*")
                {
                    e.Node.Nodes.Clear();

                    FillChildNodes((e.Node) as TriStateTreeNode);
                }
            }
            catch { }
        }

        /// <summary>
        /// The order matters. The lists are filled from the controls first, then the form is
        /// hidden, and only then does the report read them through CreateXml.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // if user selected folders then add all drawings and project templates
            Drawings = null;
            foreach (TreeNode folder in m_tv.Nodes)
            {
                GetDwgFiles(folder as TriStateTreeNode);
            }
            Features = new List<string>();
            GetFeatures(m_tvFeatures.Nodes);
            Databases = m_clbDatabases.CheckedItems.Cast<string>().ToList();
            Shortcuts = m_clbShortcuts.CheckedItems.Cast<string>().ToList();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Hide();

            m_parent.CreateXml();
        }

        /// <summary>
        /// Adds the ticked and partly ticked nodes, and those of their children.
        /// </summary>
        private void GetFeatures(TreeNodeCollection nodes)
        {
            foreach (TriStateTreeNode tn in nodes)
            {
                if (tn.CheckState != System.Windows.Forms.CheckState.Unchecked)
                {
                    Features.Add(tn.FullPath);
                    GetFeatures(tn.Nodes);
                }
            }
        }

        /// <summary>
        /// Lists the data shortcut files of each project folder in the folder typed:
        /// PROJECT\_Shortcuts\KIND\NAME.xml. A folder that can't be read lists none.
        /// </summary>
        private void m_txtShortcuts_TextChanged(object sender, EventArgs e)
        {
            m_clbShortcuts.Items.Clear();
            try
            {
                foreach (DirectoryInfo project in new DirectoryInfo(m_txtShortcuts.Text).GetDirectories())
                {
                    foreach (DirectoryInfo kind in project.GetDirectories("_Shortcuts").SelectMany(d => d.GetDirectories()))
                    {
                        foreach (FileInfo file in kind.GetFiles("*.xml"))
                        {
                            m_clbShortcuts.Items.Add(file.FullName);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only hides the form. The result lists keep whatever values they had before.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void m_tvFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Unticking leaves m_sFolderPath unchanged. Extensions count in either case; for
            // "C:\Proj\a.dwg" the stored folder is "C:\Proj".
            if (e.Node.Checked)
            {
                // see if this is a dwg or dwt file and if so just return the directory name
                if (e.Node.FullPath.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase) || e.Node.FullPath.EndsWith(".dwt", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo drawingInfo = new FileInfo(e.Node.FullPath);
                    m_sFolderPath = drawingInfo.DirectoryName;
                }
                else
                    m_sFolderPath = new DirectoryInfo(e.Node.FullPath).FullName;
            }
        }

        /// <summary>
        /// Runs when the tree is shown or hidden, and rebuilds the tree each time. Any errors are
        /// ignored.
        /// </summary>
        private void m_tv_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                setFolderPath();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The tree draws node text itself. While the tree is not focused, the selected node is
        /// painted in the highlight colours so the selection stays visible; every other node is
        /// drawn by the default drawing.
        /// </summary>
        private void m_tv_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (this.m_tv.Focused == false && m_tv.SelectedNode != null && e.Node != null && e.Node.Equals(this.m_tv.SelectedNode))
                {
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
                    e.Graphics.DrawString(e.Node.Text, this.m_tv.Font, System.Drawing.SystemBrushes.HighlightText, e.Bounds);
                }
                else
                {
                    e.DrawDefault = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }

}
