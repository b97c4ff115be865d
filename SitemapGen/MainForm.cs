/*
 * Implements the main window of a sitemap generator. The user picks a local web site root, and the
 * folder is scanned into a tree of DirNode and FileNode objects held by a SiteInfo. That tree is
 * shown in a multi-column view, where files are checked for inclusion and given priority, change
 * frequency and last-modified values. Edits from context menus, the extension lists and the text
 * boxes go straight into SiteInfo and the nodes, then refresh the tree and call Change to enable
 * Save. Save writes the XML files through Xml, and Upload sends them by FTP through Web, logging
 * each step to the log tab. siteInfo exists only after the Load event, so no handler that touches
 * it may run earlier.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


namespace SitemapGen
{
	/// <summary>
	/// Form that owns every control and also hosts the program entry point; the site state lives in
	/// siteInfo, plus the static date format on SiteInfo and the static extension flag on GenNode.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set once in Main to the form that Application.Run drives.
		/// </summary>
		private static MainForm mainForm;


		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// File-type icon list; ShowDirectoryTree keeps only its first image and clears the rest
		/// before each rebuild.
		/// </summary>
		private System.Windows.Forms.ImageList fileTypeIcon;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable args;
		private System.Data.DataColumn colValue;
		private System.Data.DataColumn colName;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.TextBox tbxUrl;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblUrl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tbxServer;
		private System.Windows.Forms.TextBox tbxUser;
		private System.Windows.Forms.TextBox tbxPassword;
		/// <summary>
		/// Priority menu: items 0 and 1 choose nothing or the default, item 2 is a separator, and
		/// items 3 to 13 carry the value as their text, which priority_Click passes on unchanged.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmnPriority;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.ContextMenu cmuTree;
		/// <summary>
		/// Change-frequency menu laid out like the priority menu: nothing, default, a separator,
		/// then one item per frequency word handled by changeFrequenz_Click.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmuChangeFrequenz;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.Label lblIncludeExtension;
		private System.Windows.Forms.TextBox tbxLocalDir;
		private System.Windows.Forms.Label lblLocalDir;
		private System.Windows.Forms.Panel panelInclude;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Panel panelExclude;
		private System.Windows.Forms.MenuItem mniHide;
		/// <summary>
		/// Last-modify menu; its last three items apply only to a folder that has a map file and
		/// are made visible by cmuLastModify_Popup.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmuLastModify;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuOptions;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mniDate;
		private System.Windows.Forms.MenuItem mniDateTime;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mniDateTimeZone;
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Folder-only menu for the Maps column, used to rename a map or remove one or all maps.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmnSitemap;
		private System.Windows.Forms.CheckBox cbxHideExtension;
		private System.Windows.Forms.MenuItem mniSetName;
		private System.Windows.Forms.MenuItem mniDelete;
		private System.Windows.Forms.MenuItem mniDeleteAll;
		private System.Windows.Forms.MenuItem menuItem30;
		private System.Windows.Forms.MenuItem mniLastModifyNowMapfile;
		private System.Windows.Forms.MenuItem mniLastModifyNothingMapfile;
		private System.Windows.Forms.MenuItem mniLastModifyNow;
		private System.Windows.Forms.GroupBox gbxDefault;
		private System.Windows.Forms.Label lblPriority;
		private System.Windows.Forms.Label lblChangeFerquency;
		private System.Windows.Forms.Label lblLastModify;
		private System.Windows.Forms.ComboBox cbxChangeFrequency;
		private System.Windows.Forms.ComboBox cbxPriority;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem31;
		private System.Windows.Forms.MenuItem mniChangeFrequencyDefault;
		private System.Windows.Forms.MenuItem mniPriorityDefault;
		private System.Windows.Forms.MenuItem mniPriorityNothing;
		private System.Windows.Forms.MenuItem mniLastModifyDefault;
		private System.Windows.Forms.DateTimePicker dtpLastModify;
		private System.Windows.Forms.MenuItem mniLastModifyNothing;
		private System.Windows.Forms.MenuItem mniLastModifySep1;
		private System.Windows.Forms.MenuItem mniLastModifySep2;
		private System.Windows.Forms.ToolBarButton btnOpen;
		private System.Windows.Forms.ToolBarButton btnSave;
		private System.Windows.Forms.ToolBarButton btnExit;
		private System.Windows.Forms.ToolBarButton sep1;
		private System.Windows.Forms.ToolBarButton btnAllDirsFiles;
		private System.Windows.Forms.ToolBarButton btnSelectedDirsFiles;
		private System.Windows.Forms.ToolBarButton btnUnselectedDirsFiles;
		private System.Windows.Forms.ToolBarButton btnUpload;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpTree;
		private System.Windows.Forms.TabPage tpFTPLog;
		/// <summary>
		/// Extension hide list; a checked extension is hidden in the tree and stored in
		/// siteInfo.Hides.
		/// </summary>
		private CheckedListBoxEx lbxHide;
		/// <summary>
		/// Include list for the selected folder, whose three-state checks are set by
		/// FillLbxInclude.
		/// </summary>
		private CheckedListBoxEx lbxInclude;
		private System.Windows.Forms.ToolBarButton sep2;
		private System.Windows.Forms.MenuItem mniShowAll;
		private System.Windows.Forms.MenuItem mniShowSeleced;
		private System.Windows.Forms.MenuItem mniShowUnselected;
		private System.Windows.Forms.ListBox lbxLog;
		private MultiColumnTree.Tree treeView;
		private System.Windows.Forms.MenuItem mnuExtras;
		private System.Windows.Forms.MenuItem mniUpload;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mniOpen;
		private System.Windows.Forms.MenuItem mniSave;
		private System.Windows.Forms.MenuItem mniExit;
		private System.Windows.Forms.ContextMenu contextMenu1;

		/// <summary>
		/// Model of the opened site; created in MainForm_Load, then refilled by Open through
		/// RootPath and ScanDirectory on the same object.
		/// </summary>
		private SitemapGen.SiteInfo siteInfo;

		/// <summary>
		/// While true, lbxInclude_ItemCheck and the check branch of treeView_CheckChanged do
		/// nothing, so check changes made by the code are not taken for user edits.
		/// </summary>
		private bool disableEvent;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbxRemoteDir;
		private System.Windows.Forms.MenuItem mnuHelp;

		/// <summary>
		/// After the designer setup, binds the five tree columns to node properties by name and
		/// gives each column its context menu.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			
			// The three arrays are matched by index: index 0 is the tree column and index 4 the
			// Maps column, whose caption is later set through Caption(4, ...).
			treeView.Bindings=new string[]{"View","Priority","ChangeFrequenz","LastModifyStr","XmlFile"};
			treeView.Captions=new string[]{"Tree","Priority","Change Freq." ,"Last Modify","Maps"};
			// Files get no menu in the Maps column (null); folders get cmnSitemap there.
			treeView.FileContextMenues=new ContextMenu[]{this.cmuTree,this.cmnPriority,this.cmuChangeFrequenz,this.cmuLastModify,null};
			treeView.FolderContextMenues=new ContextMenu[]{this.cmuTree,this.cmnPriority,this.cmuChangeFrequenz,this.cmuLastModify,this.cmnSitemap};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class runs in
			// both cases.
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
		/// Designer-built layout; the event wiring here is the only link between controls and the
		/// handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.fileTypeIcon = new System.Windows.Forms.ImageList(this.components);
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mniOpen = new System.Windows.Forms.MenuItem();
			this.mniSave = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mniExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mniShowAll = new System.Windows.Forms.MenuItem();
			this.mniShowSeleced = new System.Windows.Forms.MenuItem();
			this.mniShowUnselected = new System.Windows.Forms.MenuItem();
			this.mnuExtras = new System.Windows.Forms.MenuItem();
			this.mniUpload = new System.Windows.Forms.MenuItem();
			this.mnuOptions = new System.Windows.Forms.MenuItem();
			this.mniDate = new System.Windows.Forms.MenuItem();
			this.mniDateTime = new System.Windows.Forms.MenuItem();
			this.mniDateTimeZone = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tbxUrl = new System.Windows.Forms.TextBox();
			this.lblUrl = new System.Windows.Forms.Label();
			this.args = new System.Data.DataTable();
			this.colName = new System.Data.DataColumn();
			this.colValue = new System.Data.DataColumn();
			this.dataSet = new System.Data.DataSet();
			this.panelInclude = new System.Windows.Forms.Panel();
			this.lblIncludeExtension = new System.Windows.Forms.Label();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tbxLocalDir = new System.Windows.Forms.TextBox();
			this.tbxRemoteDir = new System.Windows.Forms.TextBox();
			this.panelMain = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpTree = new System.Windows.Forms.TabPage();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.tpFTPLog = new System.Windows.Forms.TabPage();
			this.lbxLog = new System.Windows.Forms.ListBox();
			this.gbxDefault = new System.Windows.Forms.GroupBox();
			this.cbxPriority = new System.Windows.Forms.ComboBox();
			this.cbxChangeFrequency = new System.Windows.Forms.ComboBox();
			this.dtpLastModify = new System.Windows.Forms.DateTimePicker();
			this.lblLastModify = new System.Windows.Forms.Label();
			this.lblChangeFerquency = new System.Windows.Forms.Label();
			this.lblPriority = new System.Windows.Forms.Label();
			this.panelExclude = new System.Windows.Forms.Panel();
			this.cbxHideExtension = new System.Windows.Forms.CheckBox();
			this.lblLocalDir = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbxPassword = new System.Windows.Forms.TextBox();
			this.tbxUser = new System.Windows.Forms.TextBox();
			this.tbxServer = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblServer = new System.Windows.Forms.Label();
			this.cmuTree = new System.Windows.Forms.ContextMenu();
			this.mniHide = new System.Windows.Forms.MenuItem();
			this.cmnPriority = new System.Windows.Forms.ContextMenu();
			this.mniPriorityNothing = new System.Windows.Forms.MenuItem();
			this.mniPriorityDefault = new System.Windows.Forms.MenuItem();
			this.menuItem31 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.cmuChangeFrequenz = new System.Windows.Forms.ContextMenu();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mniChangeFrequencyDefault = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.cmuLastModify = new System.Windows.Forms.ContextMenu();
			this.mniLastModifyNothing = new System.Windows.Forms.MenuItem();
			this.mniLastModifyDefault = new System.Windows.Forms.MenuItem();
			this.mniLastModifySep1 = new System.Windows.Forms.MenuItem();
			this.mniLastModifyNow = new System.Windows.Forms.MenuItem();
			this.mniLastModifySep2 = new System.Windows.Forms.MenuItem();
			this.mniLastModifyNothingMapfile = new System.Windows.Forms.MenuItem();
			this.mniLastModifyNowMapfile = new System.Windows.Forms.MenuItem();
			this.cmnSitemap = new System.Windows.Forms.ContextMenu();
			this.mniSetName = new System.Windows.Forms.MenuItem();
			this.menuItem30 = new System.Windows.Forms.MenuItem();
			this.mniDelete = new System.Windows.Forms.MenuItem();
			this.mniDeleteAll = new System.Windows.Forms.MenuItem();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.btnOpen = new System.Windows.Forms.ToolBarButton();
			this.btnSave = new System.Windows.Forms.ToolBarButton();
			this.btnExit = new System.Windows.Forms.ToolBarButton();
			this.sep1 = new System.Windows.Forms.ToolBarButton();
			this.btnAllDirsFiles = new System.Windows.Forms.ToolBarButton();
			this.btnSelectedDirsFiles = new System.Windows.Forms.ToolBarButton();
			this.btnUnselectedDirsFiles = new System.Windows.Forms.ToolBarButton();
			this.btnUpload = new System.Windows.Forms.ToolBarButton();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.sep2 = new System.Windows.Forms.ToolBarButton();
			this.treeView = new MultiColumnTree.Tree();
			this.lbxHide = new CheckedListBoxEx();
			this.lbxInclude = new CheckedListBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.args)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			this.panelInclude.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpTree.SuspendLayout();
			this.tpFTPLog.SuspendLayout();
			this.gbxDefault.SuspendLayout();
			this.panelExclude.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileTypeIcon
			// 
			this.fileTypeIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fileTypeIcon.ImageStream")));
			this.fileTypeIcon.TransparentColor = System.Drawing.Color.Transparent;
			this.fileTypeIcon.Images.SetKeyName(0, "");
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 490);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(832, 22);
			this.statusBar.TabIndex = 1;
			this.statusBar.Text = "Open directory ...";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.menuItem2,
																					 this.mnuExtras,
																					 this.mnuOptions,
																					 this.menuItem4});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mniOpen,
																					this.mniSave,
																					this.menuItem1,
																					this.mniExit});
			this.mnuFile.Text = "File";
			// 
			// mniOpen
			// 
			this.mniOpen.Index = 0;
			this.mniOpen.Text = "Open";
			this.mniOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mniSave
			// 
			this.mniSave.Index = 1;
			this.mniSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mniSave.Text = "Save";
			this.mniSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// mniExit
			// 
			this.mniExit.Index = 3;
			this.mniExit.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mniExit.Text = "Exit";
			this.mniExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mniShowAll,
																					  this.mniShowSeleced,
																					  this.mniShowUnselected});
			this.menuItem2.Text = "View";
			// 
			// mniShowAll
			// 
			this.mniShowAll.Index = 0;
			this.mniShowAll.Text = "Show all";
			this.mniShowAll.Click += new System.EventHandler(this.mniShowAll_Click);
			// 
			// mniShowSeleced
			// 
			this.mniShowSeleced.Index = 1;
			this.mniShowSeleced.Text = "Show selected";
			this.mniShowSeleced.Click += new System.EventHandler(this.mniShowSeleced_Click);
			// 
			// mniShowUnselected
			// 
			this.mniShowUnselected.Index = 2;
			this.mniShowUnselected.Text = "Show unselected";
			this.mniShowUnselected.Click += new System.EventHandler(this.mniShowUnselected_Click);
			// 
			// mnuExtras
			// 
			this.mnuExtras.Index = 2;
			this.mnuExtras.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mniUpload});
			this.mnuExtras.Text = "Extras";
			// 
			// mniUpload
			// 
			this.mniUpload.Index = 0;
			this.mniUpload.Text = "Upload";
			this.mniUpload.Click += new System.EventHandler(this.mniUpload_Click);
			// 
			// mnuOptions
			// 
			this.mnuOptions.Index = 3;
			this.mnuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mniDate,
																					   this.mniDateTime,
																					   this.mniDateTimeZone});
			this.mnuOptions.Text = "Options";
			// 
			// mniDate
			// 
			this.mniDate.Enabled = false;
			this.mniDate.Index = 0;
			this.mniDate.ShowShortcut = false;
			this.mniDate.Text = "Date";
			this.mniDate.Click += new System.EventHandler(this.mniDate_Click);
			// 
			// mniDateTime
			// 
			this.mniDateTime.Enabled = false;
			this.mniDateTime.Index = 1;
			this.mniDateTime.ShowShortcut = false;
			this.mniDateTime.Text = "Date - Time";
			this.mniDateTime.Click += new System.EventHandler(this.mniDateTime_Click);
			// 
			// mniDateTimeZone
			// 
			this.mniDateTimeZone.Enabled = false;
			this.mniDateTimeZone.Index = 2;
			this.mniDateTimeZone.Text = "Date - Time - Zone";
			this.mniDateTimeZone.Click += new System.EventHandler(this.mniDateTimeZone_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuHelp,
																					  this.mnuAbout});
			this.menuItem4.Text = "Help";
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 0;
			this.mnuHelp.Text = "Help";
			this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 1;
			this.mnuAbout.Text = "About SitmapGen";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			// 
			// tbxUrl
			// 
			this.tbxUrl.Location = new System.Drawing.Point(104, 120);
			this.tbxUrl.Name = "tbxUrl";
			this.tbxUrl.Size = new System.Drawing.Size(192, 20);
			this.tbxUrl.TabIndex = 100;
			this.tbxUrl.TabStop = false;
			this.toolTip.SetToolTip(this.tbxUrl, "URL of the Web Site.");
			this.tbxUrl.TextChanged += new System.EventHandler(this.tbxUrl_TextChanged);
			// 
			// lblUrl
			// 
			this.lblUrl.AutoSize = true;
			this.lblUrl.Location = new System.Drawing.Point(24, 120);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size(56, 13);
			this.lblUrl.TabIndex = 5;
			this.lblUrl.Text = "Base URL";
			this.lblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// args
			// 
			this.args.Columns.AddRange(new System.Data.DataColumn[] {
																		this.colName,
																		this.colValue});
			this.args.TableName = "args";
			// 
			// colName
			// 
			this.colName.Caption = "NAME";
			this.colName.ColumnMapping = System.Data.MappingType.Attribute;
			this.colName.ColumnName = "Name";
			// 
			// colValue
			// 
			this.colValue.Caption = "VALUE";
			this.colValue.ColumnMapping = System.Data.MappingType.Attribute;
			this.colValue.ColumnName = "Value";
			// 
			// dataSet
			// 
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Locale = new System.Globalization.CultureInfo("de-DE");
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
																		 this.args});
			// 
			// panelInclude
			// 
			this.panelInclude.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.panelInclude.Controls.Add(this.lbxInclude);
			this.panelInclude.Controls.Add(this.lblIncludeExtension);
			this.panelInclude.Location = new System.Drawing.Point(706, 237);
			this.panelInclude.Name = "panelInclude";
			this.panelInclude.Size = new System.Drawing.Size(112, 271);
			this.panelInclude.TabIndex = 20;
			// 
			// lblIncludeExtension
			// 
			this.lblIncludeExtension.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblIncludeExtension.Location = new System.Drawing.Point(0, 0);
			this.lblIncludeExtension.Name = "lblIncludeExtension";
			this.lblIncludeExtension.Size = new System.Drawing.Size(112, 23);
			this.lblIncludeExtension.TabIndex = 13;
			this.lblIncludeExtension.Text = "Include Extension";
			this.lblIncludeExtension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = "Wähle das Root Verzeichnis der WebSite.";
			this.folderBrowserDialog.SelectedPath = "C:\\";
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// tbxLocalDir
			// 
			this.tbxLocalDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxLocalDir.Location = new System.Drawing.Point(104, 144);
			this.tbxLocalDir.Name = "tbxLocalDir";
			this.tbxLocalDir.ReadOnly = true;
			this.helpProvider.SetShowHelp(this.tbxLocalDir, false);
			this.tbxLocalDir.Size = new System.Drawing.Size(584, 20);
			this.tbxLocalDir.TabIndex = 26;
			this.toolTip.SetToolTip(this.tbxLocalDir, "Full root path on local drive.");
			// 
			// tbxRemoteDir
			// 
			this.tbxRemoteDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxRemoteDir.Location = new System.Drawing.Point(416, 120);
			this.tbxRemoteDir.Name = "tbxRemoteDir";
			this.tbxRemoteDir.Size = new System.Drawing.Size(272, 20);
			this.tbxRemoteDir.TabIndex = 103;
			this.tbxRemoteDir.TabStop = false;
			this.toolTip.SetToolTip(this.tbxRemoteDir, "Subdirectory for upload (without / before).");
			this.tbxRemoteDir.TextChanged += new System.EventHandler(this.tbxRemoteDir_TextChanged);
			// 
			// panelMain
			// 
			this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMain.Controls.Add(this.tbxRemoteDir);
			this.panelMain.Controls.Add(this.label2);
			this.panelMain.Controls.Add(this.tabControl);
			this.panelMain.Controls.Add(this.gbxDefault);
			this.panelMain.Controls.Add(this.panelExclude);
			this.panelMain.Controls.Add(this.lblLocalDir);
			this.panelMain.Controls.Add(this.groupBox1);
			this.panelMain.Controls.Add(this.panelInclude);
			this.panelMain.Controls.Add(this.tbxLocalDir);
			this.panelMain.Controls.Add(this.tbxUrl);
			this.panelMain.Controls.Add(this.lblUrl);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 36);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(832, 454);
			this.panelMain.TabIndex = 22;
			this.panelMain.Resize += new System.EventHandler(this.panelMain_Resize);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(312, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 13);
			this.label2.TabIndex = 102;
			this.label2.Text = "Remote Directory";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl
			// 
			this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tpTree);
			this.tabControl.Controls.Add(this.tpFTPLog);
			this.tabControl.Location = new System.Drawing.Point(16, 184);
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(674, 254);
			this.tabControl.TabIndex = 101;
			// 
			// tpTree
			// 
			this.tpTree.Controls.Add(this.treeView);
			this.tpTree.Location = new System.Drawing.Point(23, 4);
			this.tpTree.Name = "tpTree";
			this.tpTree.Size = new System.Drawing.Size(647, 246);
			this.tpTree.TabIndex = 0;
			this.tpTree.Text = "Local Directory Tree";
			// 
			// contextMenu1
			// 
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// tpFTPLog
			// 
			this.tpFTPLog.Controls.Add(this.lbxLog);
			this.tpFTPLog.Location = new System.Drawing.Point(23, 4);
			this.tpFTPLog.Name = "tpFTPLog";
			this.tpFTPLog.Size = new System.Drawing.Size(647, 246);
			this.tpFTPLog.TabIndex = 1;
			this.tpFTPLog.Text = "FTP Upload Log";
			// 
			// lbxLog
			// 
			this.lbxLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbxLog.Location = new System.Drawing.Point(0, 0);
			this.lbxLog.Name = "lbxLog";
			this.lbxLog.Size = new System.Drawing.Size(647, 246);
			this.lbxLog.TabIndex = 0;
			// 
			// gbxDefault
			// 
			this.gbxDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbxDefault.Controls.Add(this.cbxPriority);
			this.gbxDefault.Controls.Add(this.cbxChangeFrequency);
			this.gbxDefault.Controls.Add(this.dtpLastModify);
			this.gbxDefault.Controls.Add(this.lblLastModify);
			this.gbxDefault.Controls.Add(this.lblChangeFerquency);
			this.gbxDefault.Controls.Add(this.lblPriority);
			this.gbxDefault.Location = new System.Drawing.Point(474, 8);
			this.gbxDefault.Name = "gbxDefault";
			this.gbxDefault.Size = new System.Drawing.Size(216, 96);
			this.gbxDefault.TabIndex = 29;
			this.gbxDefault.TabStop = false;
			this.gbxDefault.Text = "Default";
			// 
			// cbxPriority
			// 
			this.cbxPriority.Items.AddRange(new object[] {
															 "0.0",
															 "0.1",
															 "0.2",
															 "0.3",
															 "0.4",
															 "0.5",
															 "0.6",
															 "0.7",
															 "0.8",
															 "0.9",
															 "1.0"});
			this.cbxPriority.Location = new System.Drawing.Point(120, 16);
			this.cbxPriority.MaxDropDownItems = 12;
			this.cbxPriority.Name = "cbxPriority";
			this.cbxPriority.Size = new System.Drawing.Size(88, 21);
			this.cbxPriority.TabIndex = 6;
			this.cbxPriority.Text = "0.5";
			// 
			// cbxChangeFrequency
			// 
			this.cbxChangeFrequency.Items.AddRange(new object[] {
																	"nothing",
																	"allways",
																	"hourly",
																	"daily",
																	"weekly",
																	"monthly",
																	"yearly",
																	"never"});
			this.cbxChangeFrequency.Location = new System.Drawing.Point(120, 40);
			this.cbxChangeFrequency.MaxDropDownItems = 9;
			this.cbxChangeFrequency.Name = "cbxChangeFrequency";
			this.cbxChangeFrequency.Size = new System.Drawing.Size(88, 21);
			this.cbxChangeFrequency.TabIndex = 5;
			this.cbxChangeFrequency.Text = "nothing";
			// 
			// dtpLastModify
			// 
			this.dtpLastModify.CustomFormat = "dd.MM.yyyy    HH:mm";
			this.dtpLastModify.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpLastModify.Location = new System.Drawing.Point(88, 64);
			this.dtpLastModify.Name = "dtpLastModify";
			this.dtpLastModify.Size = new System.Drawing.Size(120, 20);
			this.dtpLastModify.TabIndex = 4;
			this.dtpLastModify.Value = new System.DateTime(2005, 11, 1, 0, 0, 0, 0);
			// 
			// lblLastModify
			// 
			this.lblLastModify.AutoSize = true;
			this.lblLastModify.Location = new System.Drawing.Point(16, 64);
			this.lblLastModify.Name = "lblLastModify";
			this.lblLastModify.Size = new System.Drawing.Size(70, 13);
			this.lblLastModify.TabIndex = 2;
			this.lblLastModify.Text = "Last Modified";
			this.lblLastModify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblChangeFerquency
			// 
			this.lblChangeFerquency.AutoSize = true;
			this.lblChangeFerquency.Location = new System.Drawing.Point(16, 40);
			this.lblChangeFerquency.Name = "lblChangeFerquency";
			this.lblChangeFerquency.Size = new System.Drawing.Size(97, 13);
			this.lblChangeFerquency.TabIndex = 1;
			this.lblChangeFerquency.Text = "Change Frequency";
			this.lblChangeFerquency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPriority
			// 
			this.lblPriority.AutoSize = true;
			this.lblPriority.Location = new System.Drawing.Point(16, 16);
			this.lblPriority.Name = "lblPriority";
			this.lblPriority.Size = new System.Drawing.Size(38, 13);
			this.lblPriority.TabIndex = 0;
			this.lblPriority.Text = "Priority";
			this.lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelExclude
			// 
			this.panelExclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelExclude.Controls.Add(this.lbxHide);
			this.panelExclude.Controls.Add(this.cbxHideExtension);
			this.panelExclude.Location = new System.Drawing.Point(706, 8);
			this.panelExclude.Name = "panelExclude";
			this.panelExclude.Size = new System.Drawing.Size(112, 296);
			this.panelExclude.TabIndex = 28;
			// 
			// cbxHideExtension
			// 
			this.cbxHideExtension.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbxHideExtension.Location = new System.Drawing.Point(0, 0);
			this.cbxHideExtension.Name = "cbxHideExtension";
			this.cbxHideExtension.Size = new System.Drawing.Size(112, 24);
			this.cbxHideExtension.TabIndex = 34;
			this.cbxHideExtension.Text = "Hide Extensions";
			this.cbxHideExtension.CheckedChanged += new System.EventHandler(this.cbxHideExtension_CheckedChanged);
			// 
			// lblLocalDir
			// 
			this.lblLocalDir.AutoSize = true;
			this.lblLocalDir.Location = new System.Drawing.Point(24, 144);
			this.lblLocalDir.Name = "lblLocalDir";
			this.lblLocalDir.Size = new System.Drawing.Size(78, 13);
			this.lblLocalDir.TabIndex = 27;
			this.lblLocalDir.Text = "Local Directory";
			this.lblLocalDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbxPassword);
			this.groupBox1.Controls.Add(this.tbxUser);
			this.groupBox1.Controls.Add(this.tbxServer);
			this.groupBox1.Controls.Add(this.lblUser);
			this.groupBox1.Controls.Add(this.lblServer);
			this.groupBox1.Location = new System.Drawing.Point(24, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(442, 96);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "FTP Upload";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 101;
			this.label1.Text = "Password";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxPassword
			// 
			this.tbxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxPassword.Location = new System.Drawing.Point(104, 64);
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.PasswordChar = '*';
			this.tbxPassword.Size = new System.Drawing.Size(330, 20);
			this.tbxPassword.TabIndex = 5;
			this.tbxPassword.TextChanged += new System.EventHandler(this.tbxPassword_TextChanged);
			// 
			// tbxUser
			// 
			this.tbxUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxUser.Location = new System.Drawing.Point(104, 40);
			this.tbxUser.Name = "tbxUser";
			this.tbxUser.Size = new System.Drawing.Size(330, 20);
			this.tbxUser.TabIndex = 3;
			this.tbxUser.TextChanged += new System.EventHandler(this.tbxUser_TextChanged);
			// 
			// tbxServer
			// 
			this.tbxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxServer.Location = new System.Drawing.Point(104, 16);
			this.tbxServer.Name = "tbxServer";
			this.tbxServer.Size = new System.Drawing.Size(330, 20);
			this.tbxServer.TabIndex = 1;
			this.tbxServer.TextChanged += new System.EventHandler(this.tbxServer_TextChanged);
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(16, 40);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(29, 13);
			this.lblUser.TabIndex = 1;
			this.lblUser.Text = "User";
			this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblServer
			// 
			this.lblServer.AutoSize = true;
			this.lblServer.Location = new System.Drawing.Point(16, 16);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(38, 13);
			this.lblServer.TabIndex = 0;
			this.lblServer.Text = "Server";
			this.lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmuTree
			// 
			this.cmuTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mniHide});
			// 
			// mniHide
			// 
			this.mniHide.Index = 0;
			this.mniHide.Text = "Hide";
			this.mniHide.Click += new System.EventHandler(this.mniHide_Click);
			// 
			// cmnPriority
			// 
			this.cmnPriority.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mniPriorityNothing,
																						this.mniPriorityDefault,
																						this.menuItem31,
																						this.menuItem3,
																						this.menuItem5,
																						this.menuItem6,
																						this.menuItem7,
																						this.menuItem8,
																						this.menuItem9,
																						this.menuItem10,
																						this.menuItem11,
																						this.menuItem12,
																						this.menuItem13,
																						this.menuItem14});
			// 
			// mniPriorityNothing
			// 
			this.mniPriorityNothing.Index = 0;
			this.mniPriorityNothing.Text = "nothing";
			this.mniPriorityNothing.Click += new System.EventHandler(this.mniPriorityNothing_Click);
			// 
			// mniPriorityDefault
			// 
			this.mniPriorityDefault.Index = 1;
			this.mniPriorityDefault.Text = "default";
			this.mniPriorityDefault.Click += new System.EventHandler(this.mniPriorityDefault_Click);
			// 
			// menuItem31
			// 
			this.menuItem31.Index = 2;
			this.menuItem31.Text = "-";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "0.0";
			this.menuItem3.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "0.1";
			this.menuItem5.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "0.2";
			this.menuItem6.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "0.3";
			this.menuItem7.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 7;
			this.menuItem8.Text = "0.4";
			this.menuItem8.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 8;
			this.menuItem9.Text = "0.5";
			this.menuItem9.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 9;
			this.menuItem10.Text = "0.6";
			this.menuItem10.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 10;
			this.menuItem11.Text = "0.7";
			this.menuItem11.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 11;
			this.menuItem12.Text = "0.8";
			this.menuItem12.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 12;
			this.menuItem13.Text = "0.9";
			this.menuItem13.Click += new System.EventHandler(this.priority_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 13;
			this.menuItem14.Text = "1.0";
			this.menuItem14.Click += new System.EventHandler(this.priority_Click);
			// 
			// cmuChangeFrequenz
			// 
			this.cmuChangeFrequenz.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem15,
																							  this.mniChangeFrequencyDefault,
																							  this.menuItem25,
																							  this.menuItem16,
																							  this.menuItem17,
																							  this.menuItem18,
																							  this.menuItem19,
																							  this.menuItem20,
																							  this.menuItem21,
																							  this.menuItem22});
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 0;
			this.menuItem15.Text = "nothing";
			this.menuItem15.Click += new System.EventHandler(this.changeFrequenzNothing_Click);
			// 
			// mniChangeFrequencyDefault
			// 
			this.mniChangeFrequencyDefault.Index = 1;
			this.mniChangeFrequencyDefault.Text = "default";
			this.mniChangeFrequencyDefault.Click += new System.EventHandler(this.mniChangeFrequencyDefault_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 2;
			this.menuItem25.Text = "-";
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 3;
			this.menuItem16.Text = "allways";
			this.menuItem16.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 4;
			this.menuItem17.Text = "hourly";
			this.menuItem17.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 5;
			this.menuItem18.Text = "daily";
			this.menuItem18.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 6;
			this.menuItem19.Text = "weekly";
			this.menuItem19.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 7;
			this.menuItem20.Text = "monthly";
			this.menuItem20.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 8;
			this.menuItem21.Text = "yearly";
			this.menuItem21.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 9;
			this.menuItem22.Text = "never";
			this.menuItem22.Click += new System.EventHandler(this.changeFrequenz_Click);
			// 
			// cmuLastModify
			// 
			this.cmuLastModify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mniLastModifyNothing,
																						  this.mniLastModifyDefault,
																						  this.mniLastModifySep1,
																						  this.mniLastModifyNow,
																						  this.mniLastModifySep2,
																						  this.mniLastModifyNothingMapfile,
																						  this.mniLastModifyNowMapfile});
			this.cmuLastModify.Popup += new System.EventHandler(this.cmuLastModify_Popup);
			// 
			// mniLastModifyNothing
			// 
			this.mniLastModifyNothing.Index = 0;
			this.mniLastModifyNothing.Text = "nothing";
			this.mniLastModifyNothing.Click += new System.EventHandler(this.mniLastModifyNothing_Click);
			// 
			// mniLastModifyDefault
			// 
			this.mniLastModifyDefault.Index = 1;
			this.mniLastModifyDefault.Text = "default";
			this.mniLastModifyDefault.Click += new System.EventHandler(this.mniLastModifyDefault_Click);
			// 
			// mniLastModifySep1
			// 
			this.mniLastModifySep1.Index = 2;
			this.mniLastModifySep1.Text = "-";
			// 
			// mniLastModifyNow
			// 
			this.mniLastModifyNow.Index = 3;
			this.mniLastModifyNow.Text = "Now";
			this.mniLastModifyNow.Click += new System.EventHandler(this.mniLastModifyNow_Click);
			// 
			// mniLastModifySep2
			// 
			this.mniLastModifySep2.Index = 4;
			this.mniLastModifySep2.Text = "-";
			// 
			// mniLastModifyNothingMapfile
			// 
			this.mniLastModifyNothingMapfile.Index = 5;
			this.mniLastModifyNothingMapfile.Text = "nothing Mapfile";
			this.mniLastModifyNothingMapfile.Click += new System.EventHandler(this.mniLastModifyNothingMapfile_Click);
			// 
			// mniLastModifyNowMapfile
			// 
			this.mniLastModifyNowMapfile.Index = 6;
			this.mniLastModifyNowMapfile.Text = "Now Mapfile";
			this.mniLastModifyNowMapfile.Click += new System.EventHandler(this.mniLastModifyNowMapfile_Click);
			// 
			// cmnSitemap
			// 
			this.cmnSitemap.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mniSetName,
																					   this.menuItem30,
																					   this.mniDelete,
																					   this.mniDeleteAll});
			// 
			// mniSetName
			// 
			this.mniSetName.Index = 0;
			this.mniSetName.Text = "Set Name";
			this.mniSetName.Click += new System.EventHandler(this.mniSetName_Click);
			// 
			// menuItem30
			// 
			this.menuItem30.Index = 1;
			this.menuItem30.Text = "-";
			// 
			// mniDelete
			// 
			this.mniDelete.Index = 2;
			this.mniDelete.Text = "Delete";
			this.mniDelete.Click += new System.EventHandler(this.mniDelete_Click);
			// 
			// mniDeleteAll
			// 
			this.mniDeleteAll.Index = 3;
			this.mniDeleteAll.Text = "Delete All";
			this.mniDeleteAll.Click += new System.EventHandler(this.mniDeleteAll_Click);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "F:\\VS.NET\\SitemapGen\\help\\SitemapGen.chm";
			// 
			// btnOpen
			// 
			this.btnOpen.ImageIndex = 0;
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.ToolTipText = "Open local root directory of the homepage.";
			// 
			// btnSave
			// 
			this.btnSave.ImageIndex = 1;
			this.btnSave.Name = "btnSave";
			this.btnSave.ToolTipText = "Save all XML files in the local directory.";
			// 
			// btnExit
			// 
			this.btnExit.ImageIndex = 2;
			this.btnExit.Name = "btnExit";
			this.btnExit.ToolTipText = "Exit the program without save.";
			// 
			// sep1
			// 
			this.sep1.Name = "sep1";
			this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnAllDirsFiles
			// 
			this.btnAllDirsFiles.ImageIndex = 5;
			this.btnAllDirsFiles.Name = "btnAllDirsFiles";
			this.btnAllDirsFiles.ToolTipText = "Show all folders and files.";
			// 
			// btnSelectedDirsFiles
			// 
			this.btnSelectedDirsFiles.ImageIndex = 6;
			this.btnSelectedDirsFiles.Name = "btnSelectedDirsFiles";
			this.btnSelectedDirsFiles.ToolTipText = "Show selected folders and files.";
			// 
			// btnUnselectedDirsFiles
			// 
			this.btnUnselectedDirsFiles.ImageIndex = 7;
			this.btnUnselectedDirsFiles.Name = "btnUnselectedDirsFiles";
			this.btnUnselectedDirsFiles.ToolTipText = "Show unselected folders and files.";
			// 
			// btnUpload
			// 
			this.btnUpload.ImageIndex = 3;
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.ToolTipText = "Upload all SITEMAP files.";
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btnOpen,
																					   this.btnSave,
																					   this.btnExit,
																					   this.sep1,
																					   this.btnAllDirsFiles,
																					   this.btnSelectedDirsFiles,
																					   this.btnUnselectedDirsFiles,
																					   this.sep2,
																					   this.btnUpload});
			this.toolBar.ButtonSize = new System.Drawing.Size(32, 32);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(832, 36);
			this.toolBar.TabIndex = 2;
			this.toolBar.Wrappable = false;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// sep2
			// 
			this.sep2.Name = "sep2";
			this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// treeView
			// 
			this.treeView.BackColor = System.Drawing.SystemColors.Control;
			this.treeView.Bindings = new string[0];
			this.treeView.Captions = new string[0];
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.FileContextMenues = new System.Windows.Forms.ContextMenu[] {
																						 this.contextMenu1};
			this.treeView.FolderContextMenues = new System.Windows.Forms.ContextMenu[0];
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(647, 246);
			this.treeView.TabIndex = 0;
			this.treeView.CheckedChanged += new MultiColumnTree.Tree.CheckChangedHandler(this.treeView_CheckChanged);
			this.treeView.ColumnChanged += new MultiColumnTree.Tree.ColumnChangedHandler(this.treeView_ColumnChanged);
			this.treeView.Selected += new MultiColumnTree.Tree.SelectedHandler(this.treeView_Selected);
			// 
			// lbxHide
			// 
			this.lbxHide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbxHide.CheckOnClick = true;
			this.lbxHide.Location = new System.Drawing.Point(0, 24);
			this.lbxHide.Name = "lbxHide";
			this.lbxHide.PositionChecked = 0;
			this.lbxHide.PositionIndeterminate = 1;
			this.lbxHide.PositionUnchecked = 1;
			this.lbxHide.Size = new System.Drawing.Size(112, 274);
			this.lbxHide.TabIndex = 1;
			this.toolTip.SetToolTip(this.lbxHide, "Hide extensions in the directory tree");
			this.lbxHide.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbxHide_ItemCheck);
			// 
			// lbxInclude
			// 
			this.lbxInclude.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbxInclude.CheckOnClick = true;
			this.lbxInclude.ImeMode = System.Windows.Forms.ImeMode.On;
			this.lbxInclude.Location = new System.Drawing.Point(0, 23);
			this.lbxInclude.Name = "lbxInclude";
			this.lbxInclude.PositionChecked = 0;
			this.lbxInclude.PositionIndeterminate = 0;
			this.lbxInclude.PositionUnchecked = 1;
			this.lbxInclude.Size = new System.Drawing.Size(112, 244);
			this.lbxInclude.TabIndex = 1;
			this.toolTip.SetToolTip(this.lbxInclude, "Included exctensions in the current directory.");
			this.lbxInclude.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbxInclude_ItemCheck);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(832, 512);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(650, 550);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SitemapGen 1.1.1 (3/2012)";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.args)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			this.panelInclude.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tpTree.ResumeLayout(false);
			this.tpFTPLog.ResumeLayout(false);
			this.gbxDefault.ResumeLayout(false);
			this.gbxDefault.PerformLayout();
			this.panelExclude.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The instance is kept in the static field before the message loop starts.
			mainForm=new MainForm();
			Application.Run(mainForm);
		}

		/// <summary>
		/// Writes the sitemap index, the per-folder sitemaps and the WriteSitemapGen output from
		/// siteInfo, in that order; any exception propagates to Save.
		/// </summary>
		void WriteXml()
		{
			Xml xml=new Xml(siteInfo);
			xml.WriteSitemapIndex(siteInfo);
			xml.WriteSitemaps(siteInfo);
			xml.WriteSitemapGen(siteInfo);
		}

		/// <summary>
		/// Returns the chosen folder, or an empty string on cancel, which Open treats as nothing
		/// opened.
		/// </summary>
		string OpenDirectory()
		{
			DialogResult res= folderBrowserDialog.ShowDialog();
			if(res==DialogResult.OK)
			{
				return folderBrowserDialog.SelectedPath;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Rebuilds the visible tree from siteInfo.LocalRootNode, refills the hide list from
		/// LocalDrive.Extensions with the current HideSet membership, and updates the map count
		/// caption.
		/// </summary>
		void ShowDirectoryTree()
		{
			// Set for the whole rebuild so handlers that test it ignore the changes made here.
			disableEvent=true;
			
			this.treeView.RootNode.Nodes.Clear();
			// Image 0 is taken before Clear and put back at index 0; every other image is dropped.
			Image iconDir=fileTypeIcon.Images[0];
			this.fileTypeIcon.Images .Clear();
			this.fileTypeIcon.Images.Add(iconDir);
			this.PopulateLocalTree (this.treeView.RootNode.Nodes ,siteInfo.LocalRootNode,this.fileTypeIcon);
			// Folder check states derive from their files, so this must follow the tree build.
			siteInfo.LocalRootNode.SetCheckInParents();
			
			this.treeView.ShowTree();
			
			this.lbxHide.Items.Clear();
			foreach(string pat in LocalDrive.Extensions)
			{
				if(siteInfo.HideSet.Contains(pat))
					this.lbxHide.Items .Add(pat,true);

				else
					this.lbxHide.Items .Add(pat,false);
			}
			// Column 4 caption counts folders that carry a map file, e.g. "3 Maps".
			treeView.Caption(4,siteInfo.LocalRootNode.XmlFileList().Count.ToString()+" Maps");
			disableEvent=false;
		}

		/// <summary>
		/// Lists each extension found under dirNode, leaving out extensions checked in lbxHide
		/// while Hide Extensions is on; null just clears the list. Callers set disableEvent around
		/// it so the check-state calls do not write back into siteInfo.
		/// </summary>
		void FillLbxInclude(DirNode dirNode)
		{
			this.lbxInclude.Items .Clear ();
			if(dirNode==null)
				return;
			foreach(string pat in dirNode.AllExtension())
			{
				if(cbxHideExtension.Checked)
				{
					if(lbxHide.CheckedItems.Contains(pat)==false)
						this.lbxInclude.Items .Add (pat,false);
				}
				else
					this.lbxInclude.Items .Add (pat,false);
			}
			{			
				// An extension in CheckedExtension becomes Checked when AllChecked holds and
				// Indeterminate when only some files are checked; e.g. three .html files with two
				// checked give Indeterminate, and an extension absent from the list stays
				// unchecked.
				ArrayList al= dirNode.CheckedExtension();
				// BeginUpdate and EndUpdate batch the repaint of the check-state pass.
				this.lbxInclude.BeginUpdate();
				int i;
				for(i=0;i<lbxInclude.Items .Count ;i++)
				{
					if(al.Contains(lbxInclude.Items [i]))
					{
						if(dirNode.AllChecked(lbxInclude.Items [i].ToString()))
						{
							lbxInclude.SetItemCheckState(i,CheckState.Checked);
						}
						else
						{
							lbxInclude.SetItemCheckState(i,CheckState.Indeterminate );
						}
					}
					else
						lbxInclude.SetItemChecked(i,false);
				}
				lbxInclude.EndUpdate();
			}
		}

		/// <summary>
		/// Checks, under dirNode, every file whose extension is in siteInfo.IncludeSet, then
		/// recomputes folder states from the root.
		/// </summary>
		void CheckIncludes(DirNode dirNode)
		{
			foreach(string pat in siteInfo.IncludeSet)
			{
				dirNode.SetCheckInSubTree(true,pat);
			}
			siteInfo.LocalRootNode.SetCheckInParents();
		}

		/// <summary>
		/// Applies every extension in HideSet to the whole tree from the root.
		/// </summary>
		void CheckHide()
		{
			DirNode dirNode=siteInfo.LocalRootNode;
			foreach(string pat in siteInfo.HideSet)
			{
				dirNode.HideExtensionInSubTree(true,pat);
			}
		}


		/// <summary>
		/// Depth-first: adds a node for the folder, then its subfolders recursively, then its
		/// files, so within a folder the subfolders come before the files. File icons come from
		/// FileNode.ImageIndex; the image list parameter is only passed down.
		/// </summary>
		void PopulateLocalTree (TreeNodeCollection treeNodeCollection, DirNode directoryNode,ImageList fileTypeIcon )
		{
			MultiColumnTree.MCTNode treeNode= new MultiColumnTree.MCTNode(directoryNode);
			treeNodeCollection.Add (treeNode);
			foreach (DirNode directoryNode1 in directoryNode.Dirs )
			{
				PopulateLocalTree (treeNode.Nodes, directoryNode1, fileTypeIcon);
			}
			foreach(FileNode fileNode in directoryNode.Files )
			{
				MultiColumnTree.MCTNode treeNode1= new MultiColumnTree.MCTNode (fileNode);
				treeNode1.ImageIndex=fileNode.ImageIndex;
				treeNode1.SelectedImageIndex=fileNode.ImageIndex;
				treeNode.Nodes.Add (treeNode1);
			}
		}

		/// <summary>
		/// On cancel, RootPath and tbxLocalDir become empty and nothing else changes. Otherwise the
		/// folder is scanned, existing XML is read into siteInfo, the values are copied to the
		/// controls, and the tree and date menu are enabled.
		/// </summary>
		void Open()
		{
			siteInfo.RootPath= OpenDirectory();
			tbxLocalDir.Text =siteInfo.RootPath;
			if(siteInfo.RootPath!="")
			{
				statusBar.Text="Reading directory ....";
				try
				{
					siteInfo.ScanDirectory();
				}
				catch(Exception ex)
				{
					statusBar.Text="Too many directories.";
					MessageBox.Show (this, ex.Message,"Error scanning");
					// Clears the flag so later check events are not left muted after a failed
					// scan.
					disableEvent=false;
					return;
				}
				// A read failure is shown, but the tree still opens with what the scan produced.
				try
				{
					Xml xml=new Xml(siteInfo);
					xml.Read(siteInfo.RootPath,siteInfo);
				}
				catch(Exception ex)
				{
					MessageBox.Show (this, ex.Message,"Error XML file");
				}
				// Setting these texts fires their TextChanged handlers, which write the same
				// values back and call Change; the BtnSave(false) below turns Save off again
				// afterwards.
				tbxUrl.Text=siteInfo.Url;
				this.tbxRemoteDir .Text =siteInfo.RemotePath;
				this.treeView.Captions[0]="All folders and files";
				ShowDirectoryTree();
				mniDate.Checked=SiteInfo.DateFormat ==SiteInfo.DateFormatTypes.Date ;
				mniDateTime.Checked=SiteInfo.DateFormat ==SiteInfo.DateFormatTypes.DateTime ;
				mniDateTimeZone.Checked=SiteInfo.DateFormat ==SiteInfo.DateFormatTypes.DateTimeZone;
	
				mniDate.Enabled =true;
				mniDateTime.Enabled =true;
				mniDateTimeZone.Enabled =true;

				tbxServer.Text=siteInfo.Server;
				tbxUser.Text=siteInfo.Username;
				tbxPassword.Text=siteInfo.Password ;
				tbxUrl.Enabled =true;
				this.tbxRemoteDir .Enabled =true;
				this.treeView.Enabled=true;
				statusBar.Text="Reading directory done.";
				this.treeView.Focus();
				// A freshly opened site counts as saved, so Save is off and Upload on.
				BtnSave(false);
				BtnUpload(true);
				BtnNotify(true);
			}
		}

		/// <summary>
		/// On success Save turns off and Upload on; on failure the buttons keep their state and
		/// only the message is shown.
		/// </summary>
		void Save()
		{
			try
			{
				WriteXml();
				BtnSave(false);
				BtnUpload(true);
				BtnNotify(false);
			}
			catch (Exception ex)
			{		
				MessageBox.Show (this, ex.Message,"Error XML");
			}
		}

		void Exit()
		{
			Close();
		}

		/// <summary>
		/// Marks unsaved edits: Save on and Upload off, so files can only be uploaded after they
		/// are written.
		/// </summary>
		void Change()
		{
			BtnSave(true);
			BtnUpload(false);
			BtnNotify(false);
		}

		/// <summary>
		/// Connects and logs in with the current text box values, then uploads the index and the
		/// map files. Every log line from Web is added to lbxLog. On any failure the message is
		/// shown, the connection is closed and the buttons keep their state.
		/// </summary>
		void Upload()
		{
			if(siteInfo.LocalRootNode.XmlFileList().Count==0)
			{
				MessageBox.Show (this, "No sitemap file set.","Error Web");
				return;
			}
			Web web= new Web();
			web.WebLog +=new Web.WebLogType(web_WebLog);
			try
			{
				web.Connect (tbxServer.Text);
				web.Login (tbxUser.Text,tbxPassword.Text);
				string localPath=siteInfo.RootPath;
				string remotePath,localFilePath;
				// The index goes up only for two or more maps; for example, remote path "site"
				// with maps at "a.xml" and "sub/b.xml" gives site/sitemapindex.xml, site/a.xml and
				// site/sub/b.xml.
				if(siteInfo.LocalRootNode.XmlFileList().Count>1)
				{
					remotePath=siteInfo.RemotePath+"/sitemapindex.xml";
					localFilePath=localPath+"/sitemapindex.xml";
					web.Upload(remotePath,localFilePath);
				}
				foreach(DirNode dirNode in siteInfo.LocalRootNode.XmlFileList())
				{
					remotePath= siteInfo.RemotePath +"/"+dirNode.XmlFileRelPath;
					localFilePath = localPath + "/" + dirNode.XmlFileRelPath;
					web.Upload(remotePath,localFilePath);

				}
				web.Disconnect();
				BtnSave(false);
				BtnUpload(false);
				BtnNotify(true);
			}
			catch(Exception ex)
			{
				MessageBox.Show (this, ex.Message,"Error FTP upload");
				web.Disconnect();
			}
		}

		/// <summary>
		/// Passes Web.NotifyGoogle the index name when there are several maps, or the single map's
		/// relative path when there is one. With no maps it shows an error and returns, and any
		/// exception shows a fixed message instead of its text.
		/// </summary>
		void Notify()
		{
			Web web= new Web();
			web.WebLog +=new Web.WebLogType(web_WebLog);
			try
			{
				int count=siteInfo.LocalRootNode.XmlFileList().Count;
				if(count>1)
				{
					web.NotifyGoogle(tbxUrl.Text,"sitemapindex.xml");
				}
				else if(count==1)
				{
					DirNode dirNode=(DirNode)siteInfo.LocalRootNode.XmlFileList()[0];
					web.NotifyGoogle(tbxUrl.Text,dirNode.XmlFileRelPath);
				}
				else if(count==0)
				{
					MessageBox.Show (this, "No sitemap file set.","Error Web");
					return;
				}
				BtnSave(false);
				BtnUpload(false);
				BtnNotify(false);
			}
			catch(Exception)
			{
				MessageBox.Show (this, "Error notify Google","Error Web");
			}
		}

		/// <summary>
		/// Does nothing before a folder is opened; otherwise it clears hidden flags in the whole
		/// tree, sets the All filter and redraws.
		/// </summary>
		void ShowAllDirsFiles()
		{
			if(siteInfo.LocalRootNode!=null)
			{
				this.treeView.Caption(0,"All folders and files");
				siteInfo.LocalRootNode.SetHiddenInSubTree(false);
				this.treeView.Filter= MultiColumnTree.Tree.FilterType.All;
				treeView.ShowTree();
			}
		}

		/// <summary>
		/// Calls HideUnselectInSubTree on the root, switches the filter to checked nodes and
		/// redraws.
		/// </summary>
		void ShowSelectedDirsFiles()
		{
			if(siteInfo.LocalRootNode!=null)
			{
				this.treeView.Caption(0,"Selected folders and files");
				siteInfo.LocalRootNode.HideUnselectInSubTree(false);
				this.treeView.Filter= MultiColumnTree.Tree.FilterType.Checked;
				treeView.ShowTree();
			}
		}

		/// <summary>
		/// Calls HideSelectInSubTree on the root, switches the filter to unchecked nodes and
		/// redraws.
		/// </summary>
		void ShowUnselectedDirsFiles()
		{
			if(siteInfo.LocalRootNode!=null)
			{
				this.treeView.Caption(0,"Unselected folders and files");
				siteInfo.LocalRootNode.HideSelectInSubTree(false);
				this.treeView.Filter= MultiColumnTree.Tree.FilterType.Unchecked;
				treeView.ShowTree();
			}
		}

		/// <summary>
		/// All three view buttons are released first, and a clicked view button is pushed again, so
		/// at most one stays pushed; the other buttons leave them all released.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			btnAllDirsFiles.Pushed =false;
			btnSelectedDirsFiles.Pushed =false;
			btnUnselectedDirsFiles.Pushed =false;
			if(e.Button ==btnOpen)
			{
				Open();
			}
			else if(e.Button ==btnSave)
			{
				Save();
			}			
			else if(e.Button ==btnExit)
			{
				Exit();
			}
			else if(e.Button ==btnUpload)
			{
				Upload();
			}
			else if(e.Button ==this.btnAllDirsFiles )
			{
				ShowAllDirsFiles();
				e.Button.Pushed =true;
			}
			else if(e.Button ==btnSelectedDirsFiles)
			{
				ShowSelectedDirsFiles();
				e.Button.Pushed =true;
			}
			else if(e.Button ==btnUnselectedDirsFiles)
			{
				ShowUnselectedDirsFiles();
				e.Button.Pushed =true;
			}
			
		}
		
		private void mnuOpen_Click(object sender, System.EventArgs e)
		{
			Open();
		}
		
		private void mnuSave_Click(object sender, System.EventArgs e)
		{
			Save();
		}
		
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Exit();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData==(Keys.Control|Keys.X) && Control.FromHandle(msg.HWnd) is TextBoxBase)
				return false;	//Ctrl+X in a text field cuts, it does not exit
			// Other keys, and Ctrl+X outside a text box, go to the base handling, where menu
			// shortcuts such as Exit are matched.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void mniNotify_Click(object sender, System.EventArgs e)
		{
			Notify();
		}


		private void mniUpload_Click(object sender, System.EventArgs e)
		{
			Upload();
		}

		private void mnuHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help by file name only, not through helpProvider's HelpNamespace.
			Help.ShowHelp(this, "SitemapGen.chm");
		}
		

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			// A new modeless window each time, so repeated clicks open several.
			About form=new About();
			form.Show ();
		}


		/// <summary>
		/// The three date items behave as radio items; the format is static on SiteInfo, and
		/// UpdateTree redraws the tree with it.
		/// </summary>
		private void mniDate_Click(object sender, System.EventArgs e)
		{
			this.mniDate.Checked =true;
			this.mniDateTime.Checked =false;
			this.mniDateTimeZone.Checked =false;
			SiteInfo.DateFormat=SiteInfo.DateFormatTypes.Date;
			treeView.UpdateTree();
		}
		
		private void mniDateTime_Click(object sender, System.EventArgs e)
		{
			this.mniDate.Checked =false;
			this.mniDateTime.Checked =true;
			this.mniDateTimeZone.Checked =false;
			SiteInfo.DateFormat=SiteInfo.DateFormatTypes.DateTime;
			treeView.UpdateTree();
		}

		private void mniDateTimeZone_Click(object sender, System.EventArgs e)
		{
			this.mniDate.Checked =false;
			this.mniDateTime.Checked =false;
			this.mniDateTimeZone.Checked =true;
			SiteInfo.DateFormat=SiteInfo.DateFormatTypes.DateTimeZone;			
			treeView.UpdateTree();
		}


		/// <summary>
		/// A file is hidden alone, while a folder hides its whole subtree; ShowTree then redraws
		/// with the filter applied.
		/// </summary>
		private void mniHide_Click(object sender, System.EventArgs e)
		{
			DirNode dn=this.treeView.SelectedObject as DirNode;
			if(dn==null)
			{
				(this.treeView.SelectedObject as GenNode).Hidden =true;
			}
			else
				dn.SetHiddenInSubTree (true);
		
			treeView.ShowTree();
		}


		private void priority_Click(object sender, System.EventArgs e)
		{
			// The menu item's own text, such as "0.7", becomes the priority value.
			SetPriority (this.treeView.SelectedObject as DirNode ,((MenuItem)sender).Text);
		}

		private void mniPriorityNothing_Click(object sender, System.EventArgs e)
		{
			SetPriority(this.treeView.SelectedObject as DirNode ,"");
		}

		
		private void mniPriorityDefault_Click(object sender, System.EventArgs e)
		{
			SetPriority(this.treeView.SelectedObject as DirNode ,this.cbxPriority.Text);
		}
		
		/// <summary>
		/// A file changes at once; a folder first asks, applies the value to its whole subtree on
		/// OK and changes nothing on Cancel.
		/// </summary>
		void SetPriority(DirNode dn, string text)
		{
			if(dn==null)
			{
				(this.treeView.SelectedObject as GenNode).Priority=text;
				treeView.UpdateTree();
				return;
			}
			DialogResult res= MessageBox.Show(this,"Do you want to set 'priority' for all files in the subdirectory?","Do or not do.",MessageBoxButtons.OKCancel);
			if(res==DialogResult.OK)
			{
				dn.SetPriorityInSubTree (text);
				treeView.UpdateTree();
			}
		}

		private void changeFrequenz_Click(object sender, System.EventArgs e)
		{
			SetChangeFrequency(this.treeView.SelectedObject as DirNode,((MenuItem)sender).Text);
		}

		private void changeFrequenzNothing_Click(object sender, System.EventArgs e)
		{
			// Passes null for the nothing choice, where the priority path passes an empty string.
			SetChangeFrequency(this.treeView.SelectedObject as DirNode,null);
		}
		
		private void mniChangeFrequencyDefault_Click(object sender, System.EventArgs e)
		{
			SetChangeFrequency(this.treeView.SelectedObject as DirNode, this.cbxChangeFrequency.Text);
		}
		
		/// <summary>
		/// Same file-or-subtree rule as SetPriority, for the change frequency.
		/// </summary>
		void SetChangeFrequency(DirNode dn,string text)
		{
			if(dn==null)
			{
				(this.treeView.SelectedObject as GenNode).ChangeFrequenz=text;
				treeView.UpdateTree();
				return;
			}
			DialogResult res= MessageBox.Show(this,"Do you want to set 'change frequency' for all files in the subdirectory?","Do or not do.",MessageBoxButtons.OKCancel);
			if(res==DialogResult.OK)
			{
				dn.SetChangeFrequenzInSubTree (text);
				treeView.UpdateTree();
			}
		}

		private void mniLastModifyDefault_Click(object sender, System.EventArgs e)
		{
			// DateTime.ToString uses the current culture's format, so the stored text follows the
			// machine's locale.
			SetLastModify(this.treeView.SelectedObject as DirNode,this.dtpLastModify.Value.ToString() );
		}

		private void mniLastModifyNothing_Click(object sender, System.EventArgs e)
		{
			SetLastModify(this.treeView.SelectedObject as DirNode,"01.01.0001");
		}


		private void mniLastModifyNow_Click(object sender, System.EventArgs e)
		{
			SetLastModify(this.treeView.SelectedObject as DirNode,DateTime.Now.ToString());
		}
		
		/// <summary>
		/// Same file-or-subtree rule as SetPriority, for the last-modify text.
		/// </summary>
		void SetLastModify(DirNode dn,string text)
		{
			if(dn==null)
			{
				(this.treeView.SelectedObject as GenNode).LastModifyStr =text;
				treeView.UpdateTree();
				return;
			}
			DialogResult res= MessageBox.Show(this,"Do you want to set 'last modify' for all files in the subdirectory?","Do or not do.",MessageBoxButtons.OKCancel);
			if(res==DialogResult.OK)
			{
				dn.SetLastModifyInSubTree (text);
				treeView.UpdateTree();
			}
		}
		
		/// <summary>
		/// Hides the map-file items first and shows them only for a folder with a non-empty
		/// XmlFile, so files and folders without a map see the first four items only.
		/// </summary>
		private void cmuLastModify_Popup(object sender, System.EventArgs e)
		{
			this.mniLastModifySep2 .Visible =false;
			this.mniLastModifyNothingMapfile .Visible =false;
			this.mniLastModifyNowMapfile .Visible =false;


			GenNode gn=this.treeView.SelectedObject as GenNode;
			DirNode dn=gn as DirNode;
			if(dn!=null && dn.XmlFile !="")
			{
				this.mniLastModifySep2 .Visible =true;
				this.mniLastModifyNothingMapfile .Visible =true;
				this.mniLastModifyNowMapfile .Visible =true;
			}
		}
		
		/// <summary>
		/// Sets only the folder's own value, without the subtree prompt; the item is reachable only
		/// for a folder with a map.
		/// </summary>
		private void mniLastModifyNothingMapfile_Click(object sender, System.EventArgs e)
		{
			(this.treeView.SelectedObject as DirNode).LastModifyStr ="01.01.0001";
			treeView.UpdateTree();
		}
		
		private void mniLastModifyNowMapfile_Click(object sender, System.EventArgs e)
		{
			(this.treeView.SelectedObject as DirNode).LastModifyStr =DateTime.Now.ToString();
			treeView.UpdateTree();
		}
		
		private void mniSetName_Click(object sender, System.EventArgs e)
		{
			treeView.OpenTextBox();
		}
		
		/// <summary>
		/// Clearing XmlFile removes this folder's map; the caption is then recounted from the tree.
		/// </summary>
		private void mniDelete_Click(object sender, System.EventArgs e)
		{
			DirNode dn = treeView.SelectedObject as DirNode;
			dn.XmlFile ="";
			treeView.Caption(4,siteInfo.LocalRootNode.XmlFileList().Count.ToString()+" Maps");
			treeView.UpdateTree();
			Change();
		}

		/// <summary>
		/// Removes every map, then gives the root one named "sitemap", so the caption can be set to
		/// "1 Maps" without counting.
		/// </summary>
		private void mniDeleteAll_Click(object sender, System.EventArgs e)
		{
			siteInfo.LocalRootNode.ResetXmlFile();
			siteInfo.LocalRootNode.XmlFile="sitemap";
			treeView.Caption(4,"1 Maps");
			treeView.UpdateTree();
			Change();
		}

		/// <summary>
		/// Mirrors the toolbar: pushes the matching view button and releases the other two.
		/// </summary>
		private void mniShowAll_Click(object sender, System.EventArgs e)
		{
			btnAllDirsFiles.Pushed=true;
			btnSelectedDirsFiles.Pushed=false;
			btnUnselectedDirsFiles.Pushed=false;
			ShowAllDirsFiles();
		}

		private void mniShowSeleced_Click(object sender, System.EventArgs e)
		{
			btnAllDirsFiles.Pushed=false;
			btnSelectedDirsFiles.Pushed=true;
			btnUnselectedDirsFiles.Pushed=false;
			ShowSelectedDirsFiles();
		}

		private void mniShowUnselected_Click(object sender, System.EventArgs e)
		{
			btnAllDirsFiles.Pushed=false;
			btnSelectedDirsFiles.Pushed=false;
			btnUnselectedDirsFiles.Pushed=true;
			ShowUnselectedDirsFiles();
		}


		/// <summary>
		/// Save and Upload start off and the URL fields disabled until Open; siteInfo is created
		/// here.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			BtnSave(false);
			BtnUpload(false);
			BtnNotify(false);
			tbxUrl.Enabled =false;
			tbxRemoteDir .Enabled =false;
			siteInfo =new SiteInfo();
		}
		
		/// <summary>
		/// e.NewValue is the pending state, since ItemCheck fires before the item changes, and
		/// Indeterminate counts as unchecked. The state is recorded in siteInfo.Includes, applied
		/// to matching files below the selected folder when one is selected, and the tree is
		/// redrawn.
		/// </summary>
		private void lbxInclude_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(!disableEvent)
			{
				bool isChecked = e.NewValue==CheckState.Checked;
				string text=this.lbxInclude .Items [e.Index].ToString();
				this.siteInfo.Includes [text]=isChecked;
				DirNode dirNode=this.treeView.SelectedObject as DirNode;
				if(dirNode != null)
				{
					dirNode.SetCheckInSubTree (isChecked,text);  //all files of this extention will be set regard to the value of lbxInclude
				}
				siteInfo.LocalRootNode.SetCheckInParents ();//set directory nodes check state depending on count of checked files in each directorie
				
				treeView.UpdateTree();
			}
		}

		/// <summary>
		/// Each edit copies the text into siteInfo and marks the site as changed.
		/// </summary>
		private void tbxUrl_TextChanged(object sender, System.EventArgs e)
		{
			siteInfo.Url=tbxUrl.Text;
			Change();
		}

		private void tbxRemoteDir_TextChanged(object sender, System.EventArgs e)
		{
			siteInfo.RemotePath =tbxRemoteDir.Text;
			Change();
		}


		/// <summary>
		/// For a folder, asks whether to apply the new check to every file below it; OK applies it,
		/// while Cancel sets e.Cancel and changes no files. The include list is then refilled with
		/// events muted. A file simply takes the new value.
		/// </summary>
		private void treeView_CheckChanged(object sender, MultiColumnTree.EventArgs e)
		{
			if(!disableEvent)
			{
				MultiColumnTree.MCTNode node= (MultiColumnTree.MCTNode) sender;
				DirNode dirNode=node.Source  as DirNode ; 
				if(dirNode != null)
				{
					DialogResult res=MessageBox.Show(this,"Do you want to mark all files in the subdirectory?","Do or not do.",MessageBoxButtons.OKCancel);
					if(res==DialogResult.OK)
					{
						if(e.BoolValue)
							dirNode.SetCheckInSubTree(true,"");  //all files in the subtree of this directory node (dirNode) will be set regard to the value of the dirNode
						else
							dirNode.SetCheckInSubTree(false,""); 
					}
					else
					{
						e.Cancel =true;
					}

					disableEvent=true;
					FillLbxInclude(dirNode);
					disableEvent=false;
				}
				else
				{
					(node.Source  as FileNode).Checked=e.BoolValue ;
				}
			}
			// Runs even while disableEvent is set, so folder states, redraw and Change follow
			// every check event.
			siteInfo.LocalRootNode.SetCheckInParents ();
			treeView.UpdateTree();	
			Change();
		}
		
		
		/// <summary>
		/// Stores the hide state for the extension, applies it below the selected folder when one
		/// is selected, then redraws with ShowTree.
		/// </summary>
		private void lbxHide_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			bool isChecked = e.NewValue==CheckState.Checked;
			string text=this.lbxHide.Items [e.Index].ToString();
			DirNode dirNode=this.treeView.SelectedObject as DirNode;
			siteInfo.Hides [text]=isChecked;
			if(dirNode != null)
			{
				dirNode.HideExtensionInSubTree(isChecked,text);
			}
			treeView.ShowTree();
			Change();

		}


		/// <summary>
		/// The flag is static on GenNode and so affects every node; the include list is refilled
		/// because it filters by lbxHide while this box is checked.
		/// </summary>
		private void cbxHideExtension_CheckedChanged(object sender, System.EventArgs e)
		{
			GenNode.HideExtensions=this.cbxHideExtension .Checked;
			disableEvent=true;
			this.FillLbxInclude (this.treeView.SelectedObject as DirNode);
			disableEvent=false;
			treeView.ShowTree();
		}


		private void tbxServer_TextChanged(object sender, System.EventArgs e)
		{
			siteInfo.Server=tbxServer.Text;
			Change();
		}

		private void tbxUser_TextChanged(object sender, System.EventArgs e)
		{
			siteInfo.Username=tbxUser.Text;
			Change();
		}
		
		private void tbxPassword_TextChanged(object sender, System.EventArgs e)
		{
			siteInfo.Password=tbxPassword.Text;
			Change();
		}

		/// <summary>
		/// A column edit can add or remove a map, so the count caption is recomputed.
		/// </summary>
		private void treeView_ColumnChanged(object sender, MultiColumnTree.EventArgs e)
		{
			treeView.Caption(4,siteInfo.LocalRootNode.XmlFileList().Count.ToString()+" Maps");
			Change();
		}

		/// <summary>
		/// Splits the panel height between the exclude and include panels with 4-pixel gaps; e.g.
		/// height 454 gives each 215, exclude at 4 and include at 223.
		/// </summary>
		private void panelMain_Resize(object sender, System.EventArgs e)
		{
			Panel p= (Panel)sender;

			this.panelExclude.Top  = 4;
			this.panelExclude.Height =p.Height/2-12;
			this.panelInclude.Top =panelExclude.Bottom +4;
			this.panelInclude.Height =this.panelExclude.Height;
		}

		/// <summary>
		/// Appends each Web log message to the FTP log list.
		/// </summary>
		private void web_WebLog(object sender, WebEventArgs e)
		{
			this.lbxLog.Items.Add (e.Message);
		}

		/// <summary>
		/// Refills the include list for the clicked node; a file gives null, which clears the list.
		/// </summary>
		private void treeView_Selected(object sender, MultiColumnTree.EventArgs e)
		{
			MultiColumnTree.TreeLabel treeLabel= sender as MultiColumnTree.TreeLabel;
			DirNode dirNode= treeLabel.Source as DirNode;

			disableEvent=true;
			FillLbxInclude(dirNode);
			disableEvent=false;
		}

		/// <summary>
		/// Each Btn helper keeps a toolbar button and its menu item in the same enabled state.
		/// </summary>
		private void BtnOpen(bool on)
		{
			btnOpen.Enabled=on;
			mniOpen.Enabled =on;
		}

		private void BtnSave(bool on)
		{
			btnSave.Enabled=on;
			mniSave.Enabled =on;
		}

		private void BtnExit(bool on)
		{
			btnExit.Enabled=on;
			mniExit.Enabled =on;
		}
		
		private void BtnAllDirsFiles(bool on)
		{
		}

		private void BtnSelectedDirsFiles(bool on)
		{
		}
		private void BtnUnselectedDirsFiles(bool on)
		{
		}

		private void BtnUpload(bool on)
		{
			btnUpload.Enabled=on;
			mniUpload.Enabled =on;
		}

		private void BtnNotify(bool on)
		{
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
		}


	}
}
