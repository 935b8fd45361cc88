namespace BossManager
{
    partial class UserInfoForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Беспредельщики", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Вертухаи", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Рецидивисты", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfoForm));
            this.photo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lstAchievement = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.lstInfo = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.linkUserPage = new System.Windows.Forms.LinkLabel();
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnMinus = new System.Windows.Forms.Button();
            this.lblActivity = new System.Windows.Forms.Label();
            this.lblMutual = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCombo3 = new System.Windows.Forms.Label();
            this.lblCombo2 = new System.Windows.Forms.Label();
            this.lblCombo1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupGuild = new System.Windows.Forms.GroupBox();
            this.btnShowGuild = new System.Windows.Forms.Button();
            this.linkGuildFounder = new System.Windows.Forms.LinkLabel();
            this.linkGuildLeader = new System.Windows.Forms.LinkLabel();
            this.lblGuildPopulations = new System.Windows.Forms.Label();
            this.lblGuildRank = new System.Windows.Forms.Label();
            this.lblGuildReq = new System.Windows.Forms.Label();
            this.lblGuildCreationDate = new System.Windows.Forms.Label();
            this.lblGuildName = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblFriendStatus = new System.Windows.Forms.Label();
            this.lblBLStatus = new System.Windows.Forms.Label();
            this.lstFriendsLists = new System.Windows.Forms.ListView();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.btmSaveListsChanges = new System.Windows.Forms.Button();
            this.lstBosses = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.label12 = new System.Windows.Forms.Label();
            this.txtUID = new System.Windows.Forms.TextBox();
            this.btnShowInfo = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblYesterdayDamage = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblFriendsDate = new System.Windows.Forms.Label();
            this.lblTotalDamage = new System.Windows.Forms.Label();
            this.lblFirstDate = new System.Windows.Forms.Label();
            this.lblTodayDamage = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.photo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupGuild.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // photo
            // 
            this.photo.Location = new System.Drawing.Point(12, 9);
            this.photo.Name = "photo";
            this.photo.Size = new System.Drawing.Size(100, 95);
            this.photo.TabIndex = 0;
            this.photo.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "достижения";
            // 
            // lstAchievement
            // 
            this.lstAchievement.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lstAchievement.FullRowSelect = true;
            this.lstAchievement.Location = new System.Drawing.Point(12, 227);
            this.lstAchievement.Name = "lstAchievement";
            this.lstAchievement.ShowItemToolTips = true;
            this.lstAchievement.Size = new System.Drawing.Size(377, 106);
            this.lstAchievement.TabIndex = 2;
            this.lstAchievement.UseCompatibleStateImageBehavior = false;
            this.lstAchievement.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 117;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "уровень";
            this.columnHeader2.Width = 132;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "очки";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lstInfo
            // 
            this.lstInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
            this.lstInfo.FullRowSelect = true;
            this.lstInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstInfo.Location = new System.Drawing.Point(118, 28);
            this.lstInfo.Name = "lstInfo";
            this.lstInfo.ShowItemToolTips = true;
            this.lstInfo.Size = new System.Drawing.Size(271, 199);
            this.lstInfo.TabIndex = 4;
            this.lstInfo.UseCompatibleStateImageBehavior = false;
            this.lstInfo.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Width = 132;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Width = 92;
            // 
            // linkUserPage
            // 
            this.linkUserPage.AutoSize = true;
            this.linkUserPage.Location = new System.Drawing.Point(12, 107);
            this.linkUserPage.Name = "linkUserPage";
            this.linkUserPage.Size = new System.Drawing.Size(98, 13);
            this.linkUserPage.TabIndex = 6;
            this.linkUserPage.TabStop = true;
            this.linkUserPage.Text = "открыть страницу";
            this.linkUserPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUserPage_LinkClicked);
            // 
            // btnPlus
            // 
            this.btnPlus.Location = new System.Drawing.Point(12, 123);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(35, 23);
            this.btnPlus.TabIndex = 7;
            this.btnPlus.Text = "+";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // btnMinus
            // 
            this.btnMinus.Location = new System.Drawing.Point(75, 123);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(35, 23);
            this.btnMinus.TabIndex = 8;
            this.btnMinus.Text = "-";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            // 
            // lblActivity
            // 
            this.lblActivity.AutoSize = true;
            this.lblActivity.Location = new System.Drawing.Point(118, 9);
            this.lblActivity.Name = "lblActivity";
            this.lblActivity.Size = new System.Drawing.Size(35, 13);
            this.lblActivity.TabIndex = 9;
            this.lblActivity.Text = "label2";
            // 
            // lblMutual
            // 
            this.lblMutual.AutoSize = true;
            this.lblMutual.Location = new System.Drawing.Point(63, 155);
            this.lblMutual.Name = "lblMutual";
            this.lblMutual.Size = new System.Drawing.Size(47, 13);
            this.lblMutual.TabIndex = 10;
            this.lblMutual.Text = "Общих: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblCombo3);
            this.groupBox1.Controls.Add(this.lblCombo2);
            this.groupBox1.Controls.Add(this.lblCombo1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(633, 359);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(171, 79);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "комбо";
            // 
            // lblCombo3
            // 
            this.lblCombo3.AutoSize = true;
            this.lblCombo3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCombo3.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblCombo3.Location = new System.Drawing.Point(65, 56);
            this.lblCombo3.Name = "lblCombo3";
            this.lblCombo3.Size = new System.Drawing.Size(51, 16);
            this.lblCombo3.TabIndex = 5;
            this.lblCombo3.Text = "label7";
            // 
            // lblCombo2
            // 
            this.lblCombo2.AutoSize = true;
            this.lblCombo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCombo2.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblCombo2.Location = new System.Drawing.Point(65, 37);
            this.lblCombo2.Name = "lblCombo2";
            this.lblCombo2.Size = new System.Drawing.Size(51, 16);
            this.lblCombo2.TabIndex = 4;
            this.lblCombo2.Text = "label6";
            // 
            // lblCombo1
            // 
            this.lblCombo1.AutoSize = true;
            this.lblCombo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCombo1.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblCombo1.Location = new System.Drawing.Point(65, 18);
            this.lblCombo1.Name = "lblCombo1";
            this.lblCombo1.Size = new System.Drawing.Size(51, 16);
            this.lblCombo1.TabIndex = 3;
            this.lblCombo1.Text = "label5";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(6, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Лютый:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(6, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Махно:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(6, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Сизый:";
            // 
            // groupGuild
            // 
            this.groupGuild.Controls.Add(this.btnShowGuild);
            this.groupGuild.Controls.Add(this.linkGuildFounder);
            this.groupGuild.Controls.Add(this.linkGuildLeader);
            this.groupGuild.Controls.Add(this.lblGuildPopulations);
            this.groupGuild.Controls.Add(this.lblGuildRank);
            this.groupGuild.Controls.Add(this.lblGuildReq);
            this.groupGuild.Controls.Add(this.lblGuildCreationDate);
            this.groupGuild.Controls.Add(this.lblGuildName);
            this.groupGuild.Controls.Add(this.label11);
            this.groupGuild.Controls.Add(this.label10);
            this.groupGuild.Controls.Add(this.label9);
            this.groupGuild.Controls.Add(this.label8);
            this.groupGuild.Controls.Add(this.label7);
            this.groupGuild.Controls.Add(this.label6);
            this.groupGuild.ForeColor = System.Drawing.Color.Blue;
            this.groupGuild.Location = new System.Drawing.Point(12, 339);
            this.groupGuild.Name = "groupGuild";
            this.groupGuild.Size = new System.Drawing.Size(377, 99);
            this.groupGuild.TabIndex = 12;
            this.groupGuild.TabStop = false;
            this.groupGuild.Text = "бригада";
            // 
            // btnShowGuild
            // 
            this.btnShowGuild.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnShowGuild.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnShowGuild.Location = new System.Drawing.Point(1, 16);
            this.btnShowGuild.Name = "btnShowGuild";
            this.btnShowGuild.Size = new System.Drawing.Size(71, 23);
            this.btnShowGuild.TabIndex = 16;
            this.btnShowGuild.Text = "Название:";
            this.btnShowGuild.UseVisualStyleBackColor = true;
            this.btnShowGuild.Click += new System.EventHandler(this.btnShowGuild_Click);
            // 
            // linkGuildFounder
            // 
            this.linkGuildFounder.AutoSize = true;
            this.linkGuildFounder.Location = new System.Drawing.Point(75, 57);
            this.linkGuildFounder.Name = "linkGuildFounder";
            this.linkGuildFounder.Size = new System.Drawing.Size(55, 13);
            this.linkGuildFounder.TabIndex = 15;
            this.linkGuildFounder.TabStop = true;
            this.linkGuildFounder.Text = "linkLabel2";
            this.linkGuildFounder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGuildFounder_LinkClicked);
            // 
            // linkGuildLeader
            // 
            this.linkGuildLeader.AutoSize = true;
            this.linkGuildLeader.Location = new System.Drawing.Point(75, 38);
            this.linkGuildLeader.Name = "linkGuildLeader";
            this.linkGuildLeader.Size = new System.Drawing.Size(55, 13);
            this.linkGuildLeader.TabIndex = 14;
            this.linkGuildLeader.TabStop = true;
            this.linkGuildLeader.Text = "linkLabel1";
            this.linkGuildLeader.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGuildLeader_LinkClicked);
            // 
            // lblGuildPopulations
            // 
            this.lblGuildPopulations.AutoSize = true;
            this.lblGuildPopulations.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildPopulations.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblGuildPopulations.Location = new System.Drawing.Point(264, 75);
            this.lblGuildPopulations.Name = "lblGuildPopulations";
            this.lblGuildPopulations.Size = new System.Drawing.Size(59, 16);
            this.lblGuildPopulations.TabIndex = 13;
            this.lblGuildPopulations.Text = "label18";
            // 
            // lblGuildRank
            // 
            this.lblGuildRank.AutoSize = true;
            this.lblGuildRank.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildRank.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblGuildRank.Location = new System.Drawing.Point(264, 56);
            this.lblGuildRank.Name = "lblGuildRank";
            this.lblGuildRank.Size = new System.Drawing.Size(59, 16);
            this.lblGuildRank.TabIndex = 12;
            this.lblGuildRank.Text = "label17";
            // 
            // lblGuildReq
            // 
            this.lblGuildReq.AutoSize = true;
            this.lblGuildReq.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildReq.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblGuildReq.Location = new System.Drawing.Point(264, 37);
            this.lblGuildReq.Name = "lblGuildReq";
            this.lblGuildReq.Size = new System.Drawing.Size(59, 16);
            this.lblGuildReq.TabIndex = 11;
            this.lblGuildReq.Text = "label16";
            // 
            // lblGuildCreationDate
            // 
            this.lblGuildCreationDate.AutoSize = true;
            this.lblGuildCreationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildCreationDate.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblGuildCreationDate.Location = new System.Drawing.Point(75, 76);
            this.lblGuildCreationDate.Name = "lblGuildCreationDate";
            this.lblGuildCreationDate.Size = new System.Drawing.Size(59, 16);
            this.lblGuildCreationDate.TabIndex = 10;
            this.lblGuildCreationDate.Text = "label15";
            // 
            // lblGuildName
            // 
            this.lblGuildName.AutoSize = true;
            this.lblGuildName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildName.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblGuildName.Location = new System.Drawing.Point(75, 19);
            this.lblGuildName.Name = "lblGuildName";
            this.lblGuildName.Size = new System.Drawing.Size(59, 16);
            this.lblGuildName.TabIndex = 8;
            this.lblGuildName.Text = "label13";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(216, 39);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "Набор:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(224, 58);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 5;
            this.label10.Text = "Ранг:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(163, 77);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = "Зеков в бригаде:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(6, 77);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Создана:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(6, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Основатель:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(6, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Лидер:";
            // 
            // lblFriendStatus
            // 
            this.lblFriendStatus.AutoSize = true;
            this.lblFriendStatus.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblFriendStatus.Location = new System.Drawing.Point(12, 170);
            this.lblFriendStatus.Name = "lblFriendStatus";
            this.lblFriendStatus.Size = new System.Drawing.Size(41, 13);
            this.lblFriendStatus.TabIndex = 13;
            this.lblFriendStatus.Text = "label12";
            // 
            // lblBLStatus
            // 
            this.lblBLStatus.AutoSize = true;
            this.lblBLStatus.BackColor = System.Drawing.Color.DarkRed;
            this.lblBLStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBLStatus.ForeColor = System.Drawing.Color.White;
            this.lblBLStatus.Location = new System.Drawing.Point(12, 190);
            this.lblBLStatus.Name = "lblBLStatus";
            this.lblBLStatus.Size = new System.Drawing.Size(18, 15);
            this.lblBLStatus.TabIndex = 14;
            this.lblBLStatus.Text = "   ";
            // 
            // lstFriendsLists
            // 
            this.lstFriendsLists.CheckBoxes = true;
            this.lstFriendsLists.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader24});
            this.lstFriendsLists.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstFriendsLists.FullRowSelect = true;
            this.lstFriendsLists.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstFriendsLists.Location = new System.Drawing.Point(633, 28);
            this.lstFriendsLists.Name = "lstFriendsLists";
            this.lstFriendsLists.ShowItemToolTips = true;
            this.lstFriendsLists.Size = new System.Drawing.Size(171, 199);
            this.lstFriendsLists.TabIndex = 47;
            this.lstFriendsLists.UseCompatibleStateImageBehavior = false;
            this.lstFriendsLists.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Width = 110;
            // 
            // btmSaveListsChanges
            // 
            this.btmSaveListsChanges.Location = new System.Drawing.Point(633, 226);
            this.btmSaveListsChanges.Name = "btmSaveListsChanges";
            this.btmSaveListsChanges.Size = new System.Drawing.Size(143, 23);
            this.btmSaveListsChanges.TabIndex = 48;
            this.btmSaveListsChanges.Text = "Сохранить изменения";
            this.btmSaveListsChanges.UseVisualStyleBackColor = true;
            this.btmSaveListsChanges.Click += new System.EventHandler(this.btmSaveListsChanges_Click);
            // 
            // lstBosses
            // 
            this.lstBosses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstBosses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.lstBosses.FullRowSelect = true;
            listViewGroup1.Header = "Беспредельщики";
            listViewGroup1.Name = "prisoners";
            listViewGroup2.Header = "Вертухаи";
            listViewGroup2.Name = "guardians";
            listViewGroup3.Header = "Рецидивисты";
            listViewGroup3.Name = "recidivists";
            this.lstBosses.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.lstBosses.Location = new System.Drawing.Point(395, 28);
            this.lstBosses.Name = "lstBosses";
            this.lstBosses.Size = new System.Drawing.Size(226, 410);
            this.lstBosses.TabIndex = 49;
            this.lstBosses.UseCompatibleStateImageBehavior = false;
            this.lstBosses.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Boss";
            this.columnHeader6.Width = 128;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "";
            this.columnHeader7.Width = 6;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Wins";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 52;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 443);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(21, 13);
            this.label12.TabIndex = 50;
            this.label12.Text = "ID:";
            // 
            // txtUID
            // 
            this.txtUID.Location = new System.Drawing.Point(36, 440);
            this.txtUID.Name = "txtUID";
            this.txtUID.Size = new System.Drawing.Size(117, 20);
            this.txtUID.TabIndex = 51;
            // 
            // btnShowInfo
            // 
            this.btnShowInfo.Location = new System.Drawing.Point(159, 438);
            this.btnShowInfo.Name = "btnShowInfo";
            this.btnShowInfo.Size = new System.Drawing.Size(75, 23);
            this.btnShowInfo.TabIndex = 52;
            this.btnShowInfo.Text = "Показать";
            this.btnShowInfo.UseVisualStyleBackColor = true;
            this.btnShowInfo.Click += new System.EventHandler(this.btnShowInfo_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 155);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(47, 13);
            this.label13.TabIndex = 53;
            this.label13.Text = "Общих: ";
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label81.Location = new System.Drawing.Point(4, 81);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(60, 13);
            this.label81.TabIndex = 80;
            this.label81.Text = "Данные с:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblYesterdayDamage);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.lblFriendsDate);
            this.groupBox3.Controls.Add(this.lblTotalDamage);
            this.groupBox3.Controls.Add(this.lblFirstDate);
            this.groupBox3.Controls.Add(this.lblTodayDamage);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label81);
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(633, 255);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(171, 99);
            this.groupBox3.TabIndex = 82;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Урон";
            // 
            // lblYesterdayDamage
            // 
            this.lblYesterdayDamage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblYesterdayDamage.ForeColor = System.Drawing.Color.DarkCyan;
            this.lblYesterdayDamage.Location = new System.Drawing.Point(65, 30);
            this.lblYesterdayDamage.Name = "lblYesterdayDamage";
            this.lblYesterdayDamage.Size = new System.Drawing.Size(100, 16);
            this.lblYesterdayDamage.TabIndex = 90;
            this.lblYesterdayDamage.Text = "-";
            this.lblYesterdayDamage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label17.Location = new System.Drawing.Point(4, 32);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 13);
            this.label17.TabIndex = 89;
            this.label17.Text = "Вчера:";
            // 
            // lblFriendsDate
            // 
            this.lblFriendsDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFriendsDate.Location = new System.Drawing.Point(73, 63);
            this.lblFriendsDate.Name = "lblFriendsDate";
            this.lblFriendsDate.Size = new System.Drawing.Size(92, 16);
            this.lblFriendsDate.TabIndex = 88;
            this.lblFriendsDate.Text = "-";
            this.lblFriendsDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTotalDamage
            // 
            this.lblTotalDamage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTotalDamage.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalDamage.Location = new System.Drawing.Point(65, 46);
            this.lblTotalDamage.Name = "lblTotalDamage";
            this.lblTotalDamage.Size = new System.Drawing.Size(100, 16);
            this.lblTotalDamage.TabIndex = 87;
            this.lblTotalDamage.Text = "-";
            this.lblTotalDamage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFirstDate
            // 
            this.lblFirstDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFirstDate.Location = new System.Drawing.Point(70, 79);
            this.lblFirstDate.Name = "lblFirstDate";
            this.lblFirstDate.Size = new System.Drawing.Size(95, 16);
            this.lblFirstDate.TabIndex = 86;
            this.lblFirstDate.Text = "-";
            this.lblFirstDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTodayDamage
            // 
            this.lblTodayDamage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTodayDamage.ForeColor = System.Drawing.Color.SeaGreen;
            this.lblTodayDamage.Location = new System.Drawing.Point(65, 14);
            this.lblTodayDamage.Name = "lblTodayDamage";
            this.lblTodayDamage.Size = new System.Drawing.Size(100, 16);
            this.lblTodayDamage.TabIndex = 85;
            this.lblTodayDamage.Text = "-";
            this.lblTodayDamage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label16.Location = new System.Drawing.Point(4, 65);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 13);
            this.label16.TabIndex = 84;
            this.label16.Text = "В друзьях:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(4, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 13);
            this.label15.TabIndex = 83;
            this.label15.Text = "Всего:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label14.Location = new System.Drawing.Point(4, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 82;
            this.label14.Text = "Сегодня:";
            // 
            // UserInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 465);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btnShowInfo);
            this.Controls.Add(this.txtUID);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lstBosses);
            this.Controls.Add(this.btmSaveListsChanges);
            this.Controls.Add(this.lstFriendsLists);
            this.Controls.Add(this.lblBLStatus);
            this.Controls.Add(this.lblFriendStatus);
            this.Controls.Add(this.groupGuild);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblMutual);
            this.Controls.Add(this.lblActivity);
            this.Controls.Add(this.btnMinus);
            this.Controls.Add(this.btnPlus);
            this.Controls.Add(this.linkUserPage);
            this.Controls.Add(this.lstInfo);
            this.Controls.Add(this.lstAchievement);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.photo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UserIndoForm";
            ((System.ComponentModel.ISupportInitialize)(this.photo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupGuild.ResumeLayout(false);
            this.groupGuild.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox photo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lstAchievement;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ListView lstInfo;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.LinkLabel linkUserPage;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.Button btnMinus;
        private System.Windows.Forms.Label lblActivity;
        private System.Windows.Forms.Label lblMutual;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblCombo3;
        private System.Windows.Forms.Label lblCombo2;
        private System.Windows.Forms.Label lblCombo1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupGuild;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblGuildPopulations;
        private System.Windows.Forms.Label lblGuildRank;
        private System.Windows.Forms.Label lblGuildReq;
        private System.Windows.Forms.Label lblGuildCreationDate;
        private System.Windows.Forms.Label lblGuildName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.LinkLabel linkGuildFounder;
        private System.Windows.Forms.LinkLabel linkGuildLeader;
        private System.Windows.Forms.Label lblFriendStatus;
        private System.Windows.Forms.Label lblBLStatus;
        private System.Windows.Forms.ListView lstFriendsLists;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.Button btmSaveListsChanges;
        private System.Windows.Forms.ListView lstBosses;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtUID;
        private System.Windows.Forms.Button btnShowInfo;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblTodayDamage;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lblFirstDate;
        private System.Windows.Forms.Label lblFriendsDate;
        private System.Windows.Forms.Label lblTotalDamage;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblYesterdayDamage;
        private System.Windows.Forms.Button btnShowGuild;
    }
}
