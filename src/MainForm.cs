/*
 * Holds the state of the program's main window. It declares static helpers that reach native
 * window functions, public arrays of VKAPI user and friend-list records, damage counters and
 * flags, WinForms timers, worker threads, and the controls that make up its tabs. The static
 * fields auth_key, id, userInfo and mainForm keep one copy for the whole process. Through
 * mainForm, other classes in the assembly can reach this instance and the controls marked
 * internal. The timers raise Tick on the form's own thread, while the Thread fields run work
 * elsewhere, so code on those threads that touches a control must go back through Invoke or
 * BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceModel.Web;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Media;
using System.Security.Cryptography;

using Common;

using VKAPI;

namespace BossManager
{
	public partial class MainForm : Form
	{
		
		// Methods
		public static uint RegisterWindowMessage(string String) { return User32.RegisterWindowMessage(String); }
	
		/// <summary>
		/// Passes its four arguments to User32.PostMessage and returns that bool unchanged. The
		/// uint message id from RegisterWindowMessage above fits the msg parameter here. Both
		/// helpers are public and static, so they can be called without a MainForm instance.
		/// </summary>
		public static bool PostMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam) { return User32.PostMessage(hwnd, msg, wParam, lParam); }
	
		/// <summary>
		/// Binds straight to user32.dll instead of going through User32. With CharSet.Auto and
		/// ExactSpelling left false, the marshaller looks for the Unicode entry point
		/// GetWindowLongW on Unicode Windows before trying the bare name. The index argument picks
		/// which stored window value is read, such as the negative GWL_ offsets defined by Windows.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet=CharSet.Auto)]
		public static extern long GetWindowLong(IntPtr hwnd, int index);

		// Fields
		protected bool action9Mode;
		/// <summary>
		/// These battle labels, like every control field below, are null until something constructs
		/// them and adds them to a parent's Controls collection.
		/// </summary>
		private Label lblBattleBoss;
		private Label lblBattleXP;
		private Label lblBattleTime;
	
		/// <summary>
		/// The element type is written as VKAPI.UserInfo because, inside namespace BossManager, the
		/// bare name UserInfo binds to BossManager.UserInfo before any using directive is
		/// consulted. Dropping the prefix would change the element type or fail to compile. These
		/// arrays are public and start null, so code must check for null before reading Length. Any
		/// class can replace them or change their elements.
		/// </summary>
		public VKAPI.UserInfo[] arrRequests;
		public VKAPI.UserInfo[] arrOutRequests;
		public VKAPI.UserInfo[] arrGiftUsersList;
		public VKAPI.UserInfo[] arrTempUsersList;
		public VKAPI.UserInfo[] arrFriends;
		public VKAPI.UserInfo[] arrFollowers;
		public VKAPI.UserInfo[] arrGroupMembers;
		public VKAPI.UserInfo[] arrUserFriends;
		public VKAPI.UserInfo[] arrFromFile;
		public VKAPI.UserInfo[] arrFromCourt;
		/// <summary>
		/// Holds VKAPI.FriendsList records, a different type from the user arrays around it. An
		/// array's length is fixed, so holding more entries means allocating a new array and
		/// reassigning the field.
		/// </summary>
		public VKAPI.FriendsList[] arrFriendsLists;
		public VKAPI.UserInfo[] arrMotherfucker;
	
		/// <summary>
		/// These are string lists declared next to arrays with similar names. Unlike the arrays,
		/// they can grow in place. List&lt;string&gt;.Contains uses ordinal, case-sensitive
		/// equality, so two ids that differ only in case or surrounding spaces count as different
		/// entries.
		/// </summary>
		public List<string> fromCourtList;
		public List<string> MotherfuckerList;
		/// <summary>
		/// These are static rather than instance fields, so there is one value per process, shared
		/// by every MainForm object and readable from any class in the assembly. They stay null
		/// until assigned, so any step that reads them has to run after the assignment.
		/// </summary>
		internal static string auth_key;
		internal static string id;
		/// <summary>
		/// Fully qualified to name this namespace's UserInfo, not the VKAPI type used by the arrays
		/// above. The compiler treats the two as unrelated, so a VKAPI.UserInfo cannot be stored
		/// here without a conversion.
		/// </summary>
		internal static BossManager.UserInfo userInfo;
		/// <summary>
		/// These are long so running sums do not wrap. An int tops out at 2,147,483,647, so adding
		/// 1,000,000 to a total of 2,147,000,000 would wrap to a negative number in an int, while a
		/// long holds 2,148,000,000 correctly.
		/// </summary>
		protected long fullDamage;
		protected long fullMyDamage;
		protected long currentMyDamage;
		/// <summary>
		/// Both flags default to false, so any test of them reads false until some code sets them.
		/// </summary>
		protected bool InDungeonProcess;
		protected bool startDungeonNode;
	
		/// <summary>
		/// The type is spelled out because System.Threading, imported above, also defines a Timer,
		/// and the bare name would be ambiguous. These timers raise Tick through the form's message
		/// loop on the UI thread, so a handler that blocks freezes the whole window. A timer fires
		/// only while Enabled is true, and its Interval is in milliseconds and must be positive.
		/// </summary>
		private System.Windows.Forms.Timer collectTimer;
		private System.Windows.Forms.Timer actionTimer;
		private System.Windows.Forms.Timer daylyTimer;
		private System.Windows.Forms.Timer resetLimitTimer;
		private System.Windows.Forms.Timer solveComboTimer;
		private System.Windows.Forms.Timer attackTimer;
		private System.Windows.Forms.Timer clearDamageTimer;
		private System.Windows.Forms.Timer chestRaceTimer;
		private System.Windows.Forms.Timer guildMissionTimer;
		private System.Windows.Forms.Timer guildPrepareMissionTimer;
		private System.Windows.Forms.Timer guildMissionEndTimer;
		private System.Windows.Forms.Timer eventClaimJobTimer;
		/// <summary>
		/// A Thread object can be started only once. Calling Start again after it finishes throws
		/// ThreadStateException, so each run needs a new Thread assigned to its field. Work on
		/// these threads must not touch controls directly, because WinForms controls may only be
		/// used from the thread that created them.
		/// </summary>
		private Thread trStartScan;
		private Thread trStartScanGift;
		private Thread trAddGood;
		private Thread trDeleteBad;
		private Thread trVote5;
		private Thread trReplyToVote;
		private Thread trExpectorate;
		private Thread trCollide;
		private Thread trSlotGamePlay;
		private Thread trRedMatchExchange;
		private Thread trPinkMatchExchange;
		private Thread trCraftBuyBooster;
		private Thread trCardPlay;
		private Thread trClock;
		private Thread trPayEnergyAction;
		private Thread trChestRace;
		private Thread trGuildMission;
		private Thread trEventJob;
		/// <summary>
		/// A single ToolTip component can show text for many controls, each one registered through
		/// SetToolTip.
		/// </summary>
		private ToolTip toolTip;
		/// <summary>
		/// Font objects wrap GDI handles and implement IDisposable. Whoever assigns a new Font to
		/// one of these fields also takes charge of disposing the one it replaces.
		/// </summary>
		private Font listView1BoldUnderline;
		private Font listView1Underline;
		private Font listView1Bold;
		/// <summary>
		/// Any comparer stored here must give consistent answers: if it says a comes before b, it
		/// must say b comes after a. Otherwise List&lt;T&gt;.Sort can throw
		/// InvalidOperationException or produce an order that changes between runs.
		/// </summary>
		private IComparer<GuildRequest> currentGuildRequestsCompare;
		private bool isAnotherGuildLoad;
		private bool isGuildRequestsLoad;
		private bool isVKLogin;
		private bool isComboLoad;
		private bool isCraftLoaded;
		/// <summary>
		/// A ListViewItem can belong to only one ListView at a time. Adding this item to a second
		/// list while it is still in another throws ArgumentException, so it must be removed or
		/// cloned first.
		/// </summary>
		private ListViewItem lvItemPoints;
		protected ChestRace chestRace;
		/// <summary>
		/// Gives other classes a route to a MainForm instance and its internal controls without
		/// passing the form around. It is null until assigned, and if more than one MainForm is
		/// created, the last assignment wins.
		/// </summary>
		public static MainForm mainForm;
		private bool bPackedCollect;
		private bool bPackedPD;
		/// <summary>
		/// This explicit false, like the one on bPackedTomb, matches the default value of a bool
		/// field, so it changes nothing at startup.
		/// </summary>
		private bool inRefresh = false;
		private bool stopBattle;
		/// <summary>
		/// Public so other classes can read the current boss state. BossInBattle starts null and
		/// BossHealRemaining starts at 0, so a 0 alone cannot tell "not set yet" apart from a real
		/// zero without also checking BossInBattle.
		/// </summary>
		public string BossInBattle;
		public int BossHealRemaining;
		/// <summary>
		/// Maps string keys to int values and starts null. The indexer throws KeyNotFoundException
		/// for a key that is not present, so lookups that may miss need TryGetValue or ContainsKey.
		/// Keys compare case-sensitively by default, so "a" and "A" are separate entries.
		/// </summary>
		private Dictionary<string, int> htHitCost;
		private bool stopCombo;
		private bool bPackedTomb = false;
		private string[] mutual;
		private string uidMutual;
		private bool stopScan;
		private bool stopGuildMission;
		private bool PrepareGuildMissionInLoop;
		private bool DoGuildMissionInLoop;
		private bool DoGuildMission;
		private bool DoCraftActivate;
		private DamageView dvForm;
		private bool questProcessstarted;
		private bool bLoadGuildMissionDataToControls;
		private bool bSaveGuildMissionDataToControls;

		/// <summary>
		/// The container owns the components added to it, and disposing the container disposes each
		/// of them. This lets non-control components such as timers or tooltips end with the form,
		/// provided they were added.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Only the selected TabPage is shown. Controls on the other pages still exist and can be
		/// read or changed from code.
		/// </summary>
		private TabControl tabControl1;
		private TabPage tabPage1;
		private ListView listView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private Button btRefresh;
		private Button btClearFList;
		private ListBox listBox1;
		private Button btStop;
		private Button btStartF;
		private ProgressBarEx1 progressXP;
		private ProgressBarEx1 progressTime;
		private Label lblTime;
		/// <summary>
		/// Internal, unlike most controls here, so other classes in the assembly can update it
		/// through the static mainForm reference. An update from a non-UI thread still has to be
		/// marshalled onto the form's thread.
		/// </summary>
		internal ProgressBarEx1 progressTimeout;
		private TabPage tabPage2;
		private ListView lstRes;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ListView lstRating;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private Button btnBuySpell1;
		private Button btnHitSpell1;
		private Button btnHitSpell2;
		private Button btnHitSpell3;
		private Button btnHitSpell7;
		private Button btnHitSpell4;
		private Button btnHitSpell6;
		private Button btnHitSpell5;
		private TabPage tabPage3;
		/// <summary>
		/// SelectedIndex is -1 when nothing is chosen, and SelectedItem is then null. Code reading
		/// these boxes must handle that case before casting or indexing.
		/// </summary>
		private ComboBox cbComboBossMode;
		private ComboBox cbComboComboMode;
		private Label label4;
		private Label label3;
		private ComboBox cbComboBoss;
		private Label label2;
		private Button btHisCombo6;
		private Button btHisCombo5;
		private Button btHisCombo4;
		private Button btHisCombo3;
		private Button btHisCombo2;
		private Button btHisCombo1;
		private ListBox lstComboList;
		private Label label5;
		private Button btClearCombo;
		private Button btHisCombo7;
		private Button btComboExec;
		private Label label6;
		private Button btComboSolve;
		private Label lblSiziyCombo;
		private Label lblMachnoCombo;
		private CheckBox chkAutoHit;
		/// <summary>
		/// Text is always a string. int.Parse throws FormatException on empty or non-numeric text,
		/// while int.TryParse returns false instead, so values typed into these boxes need one of
		/// those checks before use.
		/// </summary>
		private TextBox txtSolveCost;
		private TextBox txtComboCost;
		private Label label8;
		private Label label7;
		private LinkLabel linkLabel1;
		private Label lblMyDamage;
		private Label label9;
		private Button btnCollect;
		private CheckBox chkCollectMoney;
		private CheckBox chkCollectSigs;
		private CheckBox chkCollectToilet;
		private ComboBox cbCities;
		private Button btnHitSpell4x100;
		private Button btnHitSpell6x10;
		private Button btnHitSpell5x10;
		private Button btnHitSpell4x10;
		private Button btnHitSpell6x100;
		private Button btnHitSpell5x100;
		private Button btSave;
		private Label label11;
		private Button btLoad;
		private CheckBox chkNights;
		private CheckBox chkDoMissions;
		private ListView lstMissions;
		private ColumnHeader columnHeader9;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private Label lblCityName;
		private Button btnAction;
		private CheckBox chkShave;
		private ListView lstLog;
		private ColumnHeader columnLog;
		private Label label10;
		/// <summary>
		/// DateTimePicker.Value is a full DateTime even when the control shows only a time.
		/// Comparing just the time of day needs Value.TimeOfDay, otherwise the stored date part
		/// affects the result.
		/// </summary>
		private DateTimePicker dtPeriod;
		private CheckBox chkSolveInTime;
		private DateTimePicker dtStartSolve;
		private TabPage tabPage4;
		private RichTextBox richAsIs;
		private TabPage tabPage5;
		/// <summary>
		/// Internal so other classes can fill the list. A ListView redraws after each Add unless
		/// the additions sit between BeginUpdate and EndUpdate, which makes a real difference when
		/// many rows are loaded at once.
		/// </summary>
		internal ListView lstFriends;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader15;
		private ColumnHeader columnHeader16;
		private ColumnHeader columnHeader17;
		private ColumnHeader columnHeader18;
		private Button btnAddToWhiteList;
		private ListView lstWhiteList;
		private ColumnHeader columnHeader19;
		private CheckBox chkBeard;
		private CheckBox chkTalents;
		private CheckBox chkRating;
		private ComboBox cbPoison;
		private ComboBox cbDamage;
		/// <summary>
		/// NumericUpDown.Value is a decimal clamped to Minimum..Maximum, which default to 0 and
		/// 100. Using it as an int needs an explicit cast, such as (int)nBeard.Value turning 12
		/// into 12. Assigning a Value outside the range throws ArgumentOutOfRangeException.
		/// </summary>
		private NumericUpDown nBeard;
		private NumericUpDown nTalents;
		private NumericUpDown nRaiting;
		private CheckBox chkPoison;
		private CheckBox chkDamage;
		private Button btnStartScan;
		private Button btnStopScan;
		private ProgressBarEx1 prScan;
		private CheckBox chkCheckInstall;
		private Button btnRefreshFriendsList;
		private Label lblBad;
		private Label lblGood;
		private Button btnDelBad;
		private Button btnAddGood;
		private Button btnReport;
		private ComboBox cbRub;
		private CheckBox chkRub;
		private Button btnVote5;
		private Label label15;
		private Button btnSearchFriend;
		private TextBox txtFriend;
		private Button btnWhiteListImport;
		private CheckBox chkSendPresent;
		private CheckBox chkUsePresent;
		private CheckBox chkMutual;
		private TextBox txtMutual;
		private CheckBox chkWhiteList;
		/// <summary>
		/// A NotifyIcon shows in the tray only while Visible is true and an Icon is set. It stays
		/// there until it is hidden or disposed.
		/// </summary>
		internal NotifyIcon notifyIconBM;
		private GroupBox groupBox1;
		private CheckBox chkReplyToVote;
		private Label lblLutiyCombo;
		private Button btnSearchFriendNext;
		private TabPage tabPage6;
		private GroupBox groupBox2;
		private Button btnExpectorate;
		private Label label1;
		private TextBox txtUIDList;
		private ProgressBarEx1 progressBarExpectorate;
		private GroupBox groupBox3;
		private NumericUpDown nCollideCount;
		private Label label17;
		private TextBox txtCollideUID;
		private Label label16;
		private ProgressBarEx1 progressBarCollide;
		private Button btnCollide;
		private ListView lstFirstCracked;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader21;
		private ColumnHeader columnHeader22;
		private ColumnHeader columnHeader23;
		private Button btnResreshFirstCracked;
		private Label label18;
		private GroupBox groupBox4;
		private NumericUpDown nCrafrCount;
		private Label label19;
		private Button btnCraftBuyBooster;
		private ProgressBarEx1 prCraftBuyBooster;
		private CheckBox chkCollide;
		private CheckBox chkDeactivated;
		private TTextBox txtGroupID;
		private Label lblGroupUserId;
		private Label label21;
		private DateTimePicker dtResPeriod;
		private Label label22;
		private Label label20;
		private DateTimePicker dtResTime;
		private Label label23;
		private DateTimePicker dtAction;
		private Label label24;
		private NumericUpDown nMission;
		private CheckBox chkOnlyMission;
		private Label lblBL;
		private Label label25;
		private DateTimePicker dtLoadAttackListTime;
		private CheckBox chkAutoLoadAttackList;
		private Button btnLoadAttackList;
		private Button btnSaveAttackList;
		private Label lblClock;
		private GroupBox groupBox6;
		private ComboBox cbCardCombo;
		private Label label26;
		private Button btnCardPlay;
		private ProgressBarEx1 prCardPlay;
		private NumericUpDown nCardCount;
		private Label label27;
		private CheckBox chkCardPlay;
		private CheckBox chkAutoLogout;
		private ListView lstFriendsLists;
		private ColumnHeader columnHeader24;
		private Label label28;
		private CheckBox chkMutualsCount;
		private NumericUpDown nMutualsCount;
		private Button btnExportUserList;
		/// <summary>
		/// Internal, like lstFriends, so code outside the form can write the friend count shown
		/// here.
		/// </summary>
		internal Label lblFriendsCount;
		private Button btnStopCombo;
		private CheckBox chkBuyAction;
		private Label lblFullDamage;
		private Label label29;
		private Label lblMyFullDamage;
		private Label label30;
		private NumericUpDown nSpellCount;
		private ComboBox cbSpell;
		private Button btnBuySpell;
		private Button btnPuyEnergy;
		private TextBox txtGroupMember;
		private CheckBox chkGroupMember;
		private GroupBox groupBox7;
		private Label label33;
		private Button btnPuyEnergyAction;
		private ProgressBarEx1 prPayEnergyAction;
		private Label label34;
		private NumericUpDown nPayEnergy;
		private ComboBox cbBuffs;
		private Button btnUseBuff;
		private ComboBox cbAutoHit;
		private Button btnRetreatBattle;
		private GroupBox groupBox9;
		/// <summary>
		/// Radio buttons that share a parent container act as one group: checking one clears the
		/// others. If these three sit in the same container, at most one of them is checked at a
		/// time.
		/// </summary>
		private RadioButton radioDoMuddy3;
		private RadioButton radioDoMuddy2;
		private RadioButton radioDoMuddy1;
		private TabPage tabPage7;
		private ComboBox cbCraftZones;
		private Label label36;
		private ListView lstPlayerCraft;
		private ColumnHeader columnHeader27;
		private ListView lstSlotItems;
		private ColumnHeader columnHeader25;
		private ColumnHeader columnHeader26;
		private ColumnHeader columnHeader28;
		private Button btnDelCraftSlotItem;
		private Button btnAddCraftSlotItem;
		private Button btnSaveCraftSlots;
		private GroupBox groupBox10;
		private Button btnSaveCraftSlotProfile;
		private Button btnLoadCraftSlotProfile;
		private ComboBox cbCraftSlotsProfiles;
		private Button btnDelCraftSlotProfile;
		private Button btnLoadCraftSlots;
		private TButton btnAddToQueue;
		private Label lblCraftCoolnes;
		private TabPage tabPage8;
		private Button btnChestRaceRefresh;
		private Label label37;
		private ListView listChestRaceTask;
		private ColumnHeader columnHeader29;
		private ColumnHeader columnHeader30;
		private ListView listChestRaceOpponents;
		private ColumnHeader columnHeader31;
		private Label label38;
		private ColumnHeader columnHeader32;
		private ColumnHeader columnHeader33;
		private ColumnHeader columnHeader34;
		private Label lblCRLevel;
		private Label lblTodayWinsCount;
		private Label lblWinsCount;
		private Label lblChestAssignTime;
		private ColumnHeader columnHeader35;
		private Label lblChestAcceptTime;
		private Button btnChestRaceStart;
		private Button btnChestRaceClaim;
		private Button btnDoChestRace;
		private NumericUpDown nCheckedRacePeriod;
		private CheckBox chkDoChestRace;
		private Label label39;
		private Label lblChestRaceEndTime;
		private ListView lstChestRaceRejectCities;
		private ColumnHeader columnHeader36;
		private Label label40;
		private CheckBox chkDoNotCompleteCity;
		private Label label42;
		private NumericUpDown nMinEnergy;
		private Label label41;
		private Label label43;
		private NumericUpDown nOpponentProcente;
		private CheckBox chkChestRacePuyEnergy;
		private Label lblTimeBeforeProfit;
		private CheckBox chkStartRaceBeforeProfit;
		private Label lblNextCheck;
        private ComboBox cbPresentType;
        private Label label45;
        private Label label46;
        private Label label47;
        private NumericUpDown nInChestRacePeriod;
        private Label lblChestRaceStatus;
        private Label label48;
        private NumericUpDown nBattleRefreshPeriod;
        private Button btnPuyEnergy1;
        private TextBox txtStartFrom;
        private Label label49;
        private CheckBox chkAllAreBad;
        private CheckBox chkDoNotStartIfVote2;
        private ComboBox cbChestRaceHit;
        private CheckBox chkDoDamage;
        private CheckBox chkDoCollide;
        private CheckBox chkDoAskItems;
        private CheckBox chkSendItems;
        private CheckBox chkDoAskHelpInBattle;
        private CheckBox chkDoMissionAsNormal;
        private ComboBox cbScanType;
        private Label label44;
        private CheckBox chkChestRaceCollectProfit;
        private ComboBox cbChestRaceBoss;
        private CheckBox chkChestRaceStartBoss;
        private CheckBox chkDoMissionsOnlyGood;
        private TextBox txtSendItemsTo;
        private ComboBox cbListType;
        private Label label50;
        private CheckBox chkPCourt;
        private Label lblFirstCrackedLoadTime;
        private Label lblFirstCrackedLoadTimeTitle;
        private TabPage tabPage9;
        private ListView lstGuildList;
        private ColumnHeader columnHeader37;
        private ColumnHeader columnHeader38;
        private ColumnHeader columnHeader39;
        private ColumnHeader columnHeader40;
        private ColumnHeader columnHeader41;
        private Button btnRefreshGuildList;
        /// <summary>
        /// A nested TabControl. A control on a page that has never been shown may not have a window
        /// handle yet, and Control.Invoke on a control without a handle throws
        /// InvalidOperationException.
        /// </summary>
        private TabControl tabGuild;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private ListView lstGuilsSearchResult;
        private ColumnHeader columnHeader42;
        private ColumnHeader columnHeader43;
        private ColumnHeader columnHeader44;
        private ColumnHeader columnHeader45;
        private ColumnHeader columnHeader46;
        private Button btnGuildSearch;
        private TextBox txtGuildid;
        private ColumnHeader columnHeader47;
        private ColumnHeader columnHeader48;
        private ColumnHeader columnHeader49;
        private TextBox txtGroupForGuildCheck;
        private Label label51;
        private Button btnCheckGuldmembersInGroup;
        private Label lblCheckGuildMemberName;
        private ColumnHeader columnHeader50;
        private TabPage tabPage13;
        private Label label52;
        private ComboBox cbGuildMissionBoss;
        private CheckBox chkGuildMissionBoss;
        private DateTimePicker dtGuildMissionTime;
        private CheckBox chkGuildMissionTime;
        private ComboBox cbGuildMissionHit1;
        private CheckBox chkGuildMissionHit1;
        private CheckBox chkActiveteItems;
        private ComboBox cbGuildMissionItemsProfile1;
        private CheckBox chkGuildMissionItemsProfile1;
        private ComboBox cbGuildMissionHit2;
        private Label label54;
        private NumericUpDown nGuildMissionHit2;
        private CheckBox chkGuildMissionHit2;
        private ComboBox cbGuildMissionItemsProfile2;
        private CheckBox chkGuildMissionItemsProfile2;
        private TextBox txtGuildMissionMessageText;
        private CheckBox chkGuildMissionSendMessage;
        private ComboBox cbGuildMissionItemsProfile3;
        private CheckBox chkGuildMissionItemsProfile3;
        private Button btnExecGuildMission;
        private Label label53;
        private NumericUpDown nGuildMissionWait;
        private CheckBox chkGuldMissionWait;
        private Button btnGuildMissionStop;
        private Label label55;
        private ListView lstGuildRequests;
        private ColumnHeader columnHeader51;
        private ColumnHeader columnHeader52;
        private ColumnHeader columnHeader53;
        private ColumnHeader columnHeader54;
        private ColumnHeader columnHeader55;
        private ColumnHeader columnHeader56;
        private ColumnHeader columnHeader57;
        private ColumnHeader columnHeader58;
        private Label lblGuildMissionTimeToCraft;
        private CheckBox chkGuildCheck;
        private ColumnHeader columnHeader59;
        private ColumnHeader columnHeader60;
        private Label label58;
        private Label label59;
        private Button btnGuildCheckReport;
        private Label lblTotalDailyGuildDamage;
        private CheckBox chkRetreatBattle;
        private CheckBox chkAddRecidivistsToQueue;
        private Label label60;
        private NumericUpDown nRetreatBattleLevel;
        private CheckBox chkClearQueueBefore;
        private GroupBox groupBox11;
        private Button btnLoadAttackForMissionList;
        private Button btnSaveAttackForMissionList;
        private Label label61;
        private DateTimePicker dtPrepareGuildMissionTime;
        private CheckBox chkPrepareGuildMissionTime;
        private Button btnPrepareBossList;
        private ColumnHeader columnHeader61;
        /// <summary>
        /// Internal, so other classes read this day count directly. Its Value is still decimal and
        /// needs a cast before integer arithmetic.
        /// </summary>
        internal NumericUpDown nGuildCheckDays;
        private Button btnGuildMembers;
        private CheckBox chkNotInGuild;
        private CheckBox chkAddToTopQueue;
        private NumericUpDown nGuildMissionHit1;
        private Label label62;
        private Label label63;
        private Button btnDamageSettings;
        private Button btnDamageReport;
        private TabControl tabFriends;
        private TabPage tabPage14;
        private TabPage tabPage15;
        private TabPage tabPage16;
        /// <summary>
        /// This run of internal controls holds the damage display options and can be read by other
        /// classes in the assembly. Renaming any of them, or changing its type, affects those
        /// readers as well as the form.
        /// </summary>
        internal CheckBox chkShowDamage;
        private TabPage tabPage17;
        private Label label64;
        private GroupBox groupBox14;
        /// <summary>
        /// dtShowDate is paired with the radioShowDate and radioShowToday buttons just below.
        /// Whichever radio is checked decides whether a reader should use the picker's date or
        /// today.
        /// </summary>
        internal DateTimePicker dtShowDate;
        internal RadioButton radioShowDate;
        internal RadioButton radioShowToday;
        internal NumericUpDown nCutDays;
        private GroupBox groupBox13;
        /// <summary>
        /// These declarations do not keep dtTimeFrom earlier than dtTimeTo. Each DateTimePicker
        /// only enforces its own MinDate and MaxDate, so any order between the two has to be
        /// checked where they are read.
        /// </summary>
        internal DateTimePicker dtTimeTo;
        internal DateTimePicker dtTimeFrom;
        private Label label68;
        private Label label69;
        private Label label65;
        private GroupBox groupBox12;
        private Label label66;
        internal NumericUpDown nShowDays;
        private Label label67;
        internal CheckBox chkShowSum;
        internal CheckBox chkShowHistory;
        private CheckBox chkRefreshBeforeStartBoss;
        private Button btnSaveFriendsList;
        private Label label70;
        private Button btnDeleteActualUsersList;
        private ComboBox cbActualUsersList;
        private NumericUpDown nActualDamage;
        private Label label71;
        private Button btnScanForDamage;
        private GroupBox groupBox15;
        private NumericUpDown nCombo4;
        private CheckBox chkCombo10;
        private CheckBox chkCombo7;
        private CheckBox chkCombo4;
        private Label label74;
        private Label label73;
        private Label label72;
        private NumericUpDown nCombo5;
        private CheckBox chkCombo11;
        private CheckBox chkCombo8;
        private CheckBox chkCombo5;
        private NumericUpDown nCombo10;
        private NumericUpDown nCombo7;
        private CheckBox chkCombo12;
        private CheckBox chkCombo9;
        private CheckBox chkCombo6;
        private NumericUpDown nCombo11;
        private NumericUpDown nCombo8;
        private Label label76;
        private Label label75;
        private NumericUpDown nCombo12;
        private NumericUpDown nCombo9;
        private NumericUpDown nCombo6;
        private Label label77;
        private Label label78;
        /// <summary>
        /// radioComboCheckOne and radioComboCheckAll form a two-way choice when they share a
        /// container. Exactly one of them is checked once either has been set.
        /// </summary>
        private RadioButton radioComboCheckOne;
        private RadioButton radioComboCheckAll;
        private Label label80;
        private DateTimePicker dtScanDamageFrom;
        private Label label79;
        private DateTimePicker dtFirstDate;
        private Label label81;
        /// <summary>
        /// Another nested TabControl. Selecting a page raises SelectedIndexChanged, and each page
        /// keeps its controls and their values while hidden.
        /// </summary>
        private TabControl tabBoss;
        private TabPage tabPage18;
        private TabPage tabPage19;
        private CheckBox chkBossAddToTopQueue;
        private CheckBox chkBossClearQueueBefore;
        private Label lblScanList;
        private CheckBox chkDontSendRequests;
        private TabPage tabPage20;
        private Label label85;
        private ComboBox cbGiftList;
        private Label label86;
        private Label label88;
        private TextBox txtAddRequestGift;
        private Label label87;
        private Button btnStartScanGift;
        private ComboBox cbGiftValue;
        private Label label89;
        private ComboBox cbGiftType;
        private NumericUpDown nGift;
        private Button btnAddGoodGift;
        private CheckBox chkDontSendRequestsGift;
        private CheckBox chkShowFriendsFromList;
        private Label lblGoodGift;
        private Label lblBadGift;
        private Button btnStopScanGift;
        private ProgressBarEx1 prScanGift;
        private Button btnDelBadGift;
        private CheckBox chkDelGiftFriends;
        private GroupBox groupBox5;
        /// <summary>
        /// The three radioAcceptGifts buttons follow the same grouping rule. Their 0, 1 and 2
        /// suffixes are part of the names only; nothing in the declarations ties them to numeric
        /// values.
        /// </summary>
        private RadioButton radioAcceptGifts1;
        private RadioButton radioAcceptGifts0;
        private RadioButton radioAcceptGifts2;
        private Label lblNewGiftCount;
        private NumericUpDown nGuildMissionHit4;
        private Label label91;
        private ComboBox cbGuildMissionHit4;
        private CheckBox chkGuildMissionHit4;
        private ComboBox cbGuildMissionItemsProfile4;
        private CheckBox chkGuildMissionItemsProfile4;
        private Label label90;
        private CheckBox chkCheckGuildWall;
        private CheckBox chkCheckGuildWallInRaid;
        private Button btnHitSpell6x1000;
        private Button btnHitSpell5x1000;
        private Button btnHitSpell4x1000;
        private Button btnHitSpell6x500;
        private Button btnHitSpell5x500;
        private Button btnHitSpell4x500;
        private GroupBox groupBox8;
        private CheckBox chkDontCheckGuild;
        private Button btnTotalDamageReport;
        private CheckBox chkGuildBuffs;
        private ComboBox cbGuildBuffs;
        private CheckBox chkDamageR;
        private ComboBox cbDamageR;
        private ComboBox cbGuildProfile;
        private Label label12;
        private Label lblGuildProfileMode;
        private Button btnDeleteGuildMission;
        private Button btnCreateGuildMission;
        private DateTimePicker dtGuildCheckTo;
        private Label label57;
        private DateTimePicker dtGuildCheckFrom;
        private Label label56;
        private Label label13;
        private NumericUpDown nGuildPopulation;
        private LinkLabel lnkFromCourtGroup;
        private Label label14;
        /// <summary>
        /// These request controls are internal, so other classes can read the chosen friends type
        /// and list, and the typed request text. SelectedItem on either combo box is null when
        /// nothing is chosen.
        /// </summary>
        internal ComboBox cbFriendsType;
        internal TextBox txtAddRequest;
        internal ComboBox cbFriendListForAdd;
        private GroupBox groupBox16;
        private CheckBox chkDamageFromNothing;
        private CheckBox chkDamageFromAir;
        private ColumnHeader columnHeader11;
        private TabPage tabPage21;
        private ListView lstDungeon;
        private ColumnHeader columnHeader62;
        private ColumnHeader columnHeader63;
        private ListView lstDungeonNodes;
        private Label lblCurrentDungeon;
        private Label lblDangeon;
        private ColumnHeader columnHeader64;
        private ColumnHeader columnHeader65;
        private CheckBox chkComboGuildMode;
        private CheckBox chkAllowBigDamage;
        private ComboBox cbDefenseSpells;
        private Label label35;
        private Button btnBuyDefenseSpell;
        private NumericUpDown nDefenseSpell;
        private Button btnCutDamageInfo;
        private CheckBox chkNegativeMode;
        private Label lblUptime;
        private GroupBox groupBox17;
        private Label label83;
        private Button btnGreenMatchBuy;
        private Label label82;
        private NumericUpDown nGreenMatch;
        private Label label31;
        private NumericUpDown nRedMatch;
        private Label label92;
        private Button btnSlotGamePlay;
        private Label label84;
        private NumericUpDown nSlotGameCount;
        private NumericUpDown nSlotGameCost;
        private ProgressBarEx1 progressBarSlotGame;
        private Button btnRedMastchExchange;
        private Label label93;
        private Label lblGreenMatch;
        private Label lblRedMatch;
        private CheckBox chkPlaySlotGame;
        private CheckBox chkInfoFromDungeon;
        private ColumnHeader wins;
        private CheckBox chkCollectDailyBonus;
        private Button btnDamageDistrib;
        private CheckBox chkCheckBattleAlways;
        private NumericUpDown nErrorRequestTimeout;
        private Label label94;
        private CheckBox chkDontProcessQueueInDungeon;
        private CheckBox chkAutoChestRace7Buy;
        private NumericUpDown nPoints;
        private CheckBox chkPoints;
        private Label label95;
        private Button btnRestoreFriendsList;
        private Button btnCheckFriendsList;
        private CheckBox chkRestoreFriendsList;
        private NumericUpDown nR9;
        private NumericUpDown nR4;
        private CheckBox chkR9;
        private CheckBox chkR4;
        private CheckBox chkSimpleBattleView;
        private TButton btnExportXML;
        private LinkLabel linkMotherfuckers;
        private Label label96;
        private Label lblQuest;
        private Button btnQuest;
        private Label lblQuestTimer;
        private CheckBox chkDontCheck;
        private TabPage tabPage22;
        private CheckBox chkRestoreGuildMembers;
        private Label label97;
        private CheckBox chkRestoreUIDList;
        private TextBox txtRestoreUIDList;
        private Label label98;
        private CheckBox chkReply5VoteOnly;
        private RadioButton radioDontCheck1;
        private RadioButton radioDontCheck0;
        private GroupBox groupBox18;
        private Label lblAutoLogout;
        /// <summary>
        /// Internal so other classes can read the request time setting. It is decimal like every
        /// NumericUpDown Value here, and it is limited to the control's Minimum..Maximum range.
        /// </summary>
        internal NumericUpDown nRequestTime;
        private Label label99;
        private CheckBox chkAutoOpenGastroPrice;
        private CheckBox chkByeChestSets;
        private ListView listBuffs;
        private ColumnHeader columnHeader66;
        private ColumnHeader columnHeader67;
        private ColumnHeader columnHeader68;
        private CheckBox chkDoNotStartIfDamageNeed;
        private Label label102;
        private NumericUpDown nEventJob;
        private Label label101;
        private ComboBox cbEventJob;
        private Label label100;
        private Button btnEventJob;
        private ProgressBarEx1 prEventJob;
        private ListView listEventJob;
        private ColumnHeader columnHeader69;
        private ColumnHeader columnHeader70;
        private CheckBox chkAutoCheckEventJob;
        private CheckBox chkAutoAcceptEventGift;
        private Label lblEventInfo;
        private Label lblEventPoints;
        private Label lblEventExp;
        private Label lblEventLevel;
        private ColumnHeader columnHeader71;
        private CheckBox chkResetAutoLoadAttackList;
        private GroupBox groupBox21;
        private GroupBox groupBox19;
        private Button btnHitSpell4x5;
        private Button btnHitSpell5x5;
        private Button btnHitSpell6x5;
        private Button btnBuyBuff;
        private NumericUpDown nBuffCount;
        private CheckBox chkClaimChestRace;
        private Label lblEnergy;
        private Label label103;
        private ComboBox cbBossKey;
        private Button btnBuyKey;
        private NumericUpDown nKeyCount;
        private ListBox listBox2;
        private Label label105;
        private Label lblPinkMatch;
        private Button btnPinkMastchExchange;
        private Label label106;
        private NumericUpDown nPinkMatch;
        private Button btnReportToGroup;
        private Label label107;
        private TextBox txtSyncServer;
        private Label label108;
        private NumericUpDown nMinDamage;
        private TabPage tabPage23;
        private ListView lstSchedules;
        private ColumnHeader columnHeader75;
        private ColumnHeader columnHeader76;
        private ColumnHeader columnHeader77;
        private ColumnHeader columnHeader79;
        private ColumnHeader columnHeader80;
        private ColumnHeader columnHeader81;
        private Label lblDamageReportName;
        private TextBox txtDamageReportName;
        private CheckBox chkPublicBadOnly;
        private Button btnSyncGuildDamage;
        /// <summary>
        /// A further nested TabControl for event pages. Only its SelectedTab is visible at any
        /// moment.
        /// </summary>
        private TabControl tabEvents;
        private TabPage tabPage24;
        private CheckBox chkPublicInWall;
        private Label label110;
        private NumericUpDown nLinesPerReportPage;
        private CheckBox chkAutoSyncDamage;
        private Label lblCityPoints;
        private Label label111;
        private Button btnRefreshMission;
        private DateTimePicker dtResetLimitTime;
        private Label label112;
        private TabPage tabPage25;
        private TumbPVPSchema tumbPVPSchema;
        private ComboBox cbTombMaps;
        private Label lblAlarm;
        private Label label113;
        /// <summary>
        /// CheckedListBox raises ItemCheck before the check state changes. Inside that handler the
        /// new state is in e.NewValue, while CheckedItems still shows the old state.
        /// </summary>
        private CheckedListBox chkListItems;
        private Label label114;
        private Button btnExecTomb;
        private ListBox listItems;
        private Label label115;
        private CheckBox chkAutoTombPVP;
        private CheckBox chkChestRaceEnergy;
        private CheckBox checkBox1;
        private CheckBox chkNotInGuild2;
        private Label label116;
        private NumericUpDown nGuildLevel;
        private Button btnResetTumbAlart;
        private GroupBox groupBox20;
        private NumericUpDown nMyGun;
        private NumericUpDown nMyPoison;
        private Label label118;
        private Label label117;
        private Label lblActGun;
        private Label lblActPoison;
        private Label label122;
        private Label label121;
        private Label label120;
        private Label label119;
        private Button button1;
        private Label label125;
        private Label lblTombMAPCount;
        private Label label123;
        private CheckBox chkUseVKAPI;
        private ProgressBarEx1 prTombPVP;
        private Label label104;
        private NumericUpDown nTomb;
        private Label label32;
        private Button btnExecTombN;
        private TabPage tabPage26;
        private DungeonSchema dsEvent;
        private Label label124;
        private Label lblCollectionPVPDungeonCount;
        private Label label127;
        private Button btnRestorePVPCollectEnergy;
        private Label lblCampEnergy;
        private Label label129;
        private Button btnExecCollectionPVP;
        private Label lblCoffee;
        private Label label128;
        private GroupBox groupBox22;
        private Label label134;
        private Label lblCollectionPVPPoints100;
        private Label lblCollectionPVPPoints1;
        private Label lblCollectionPVPPoints;
        private Label label130;
        private Label lblCollectionPVPMyPlace;
        private CheckBox chkAutoCollectionPVP;
        private Button btnExecCollectN;
        private NumericUpDown nCollect;
        private Label label131;
        private ProgressBarEx1 prCollectionPVP;
        private CheckBox chkCollectionPVPUseCoffee;
        private Label label126;
        private TabPage tabPage27;
        private ComboBox cbPDDungeons;
        private CheckBox chkPDUseCoffee;
        private CheckBox chkAutoPD;
        private GroupBox groupBox23;
        private Label label132;
        private Label lblPDPoints100;
        private Label lblPDPoints1;
        private Label lblPDPoints;
        private Label label137;
        private Label lblPDMyPlace;
        private Label lblPDCoffee;
        private Label label140;
        private Button btnExecPD;
        private Label label141;
        private Label lblPDCount;
        private Label label143;
        private Button btnRestorePDEnergy;
        private Label lblPDEnergy;
        private Label label145;
        /// <summary>
        /// Column headers only label the columns. Each item's SubItems must be added in the same
        /// order the headers sit in the list's Columns collection, or values appear under the wrong
        /// heading.
        /// </summary>
        private ListView lstPDNodes;
        private ColumnHeader columnHeader72;
        private ColumnHeader columnHeader73;
        private ColumnHeader columnHeader74;
        private NumericUpDown nMinKarma;
        private RadioButton radioPD3;
        private RadioButton radioPD2;
        private RadioButton radioPD1;
        private Label lblPDRem;
        private Label label133;
        private Label lblKarma;
        private Label label135;
        private Label label136;
        private Button btnExecPDN;
        private NumericUpDown nPD;
        private Label label138;
        private ProgressBarEx1 prPD;
        private Label lblPDDungeon;
        private Label label139;
        private GroupBox groupBox24;
        private Label lblEnemy;
        private Label lblEnemyKarma;
        private Label label109;
        /// <summary>
        /// Like every other control field here, grBox1 and the labels after it are plain
        /// references. Its child labels show on screen only after being added to a parent that is
        /// itself on the form.
        /// </summary>
        private GroupBox grBox1;
        private Label lblComboCost2;
        private Label lblComboCost1;
        private Label label144;
        private Label label142;
		}
}
