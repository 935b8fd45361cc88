namespace BossManager
{
	partial class MainForm
	{
		/// <summary>
		/// The stretch between listView1 and txtSolveCost: the boss list, tabPage21 (camps), tabPage19
		/// (attack list), the rest of tabPage1, tabPage2 and tabPage3.
		/// </summary>
		private void InitializeComponentPart2()
		{
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(177, 498);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Босс";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "";
            this.columnHeader2.Width = 2;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "поб.";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 43;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "кл.";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 30;
            // 
            // tabPage21
            // 
            this.tabPage21.Controls.Add(this.chkDontProcessQueueInDungeon);
            this.tabPage21.Controls.Add(this.chkNegativeMode);
            this.tabPage21.Controls.Add(this.label35);
            this.tabPage21.Controls.Add(this.btnBuyDefenseSpell);
            this.tabPage21.Controls.Add(this.nDefenseSpell);
            this.tabPage21.Controls.Add(this.cbDefenseSpells);
            this.tabPage21.Controls.Add(this.lstDungeonNodes);
            this.tabPage21.Controls.Add(this.lblCurrentDungeon);
            this.tabPage21.Controls.Add(this.lblDangeon);
            this.tabPage21.Controls.Add(this.lstDungeon);
            this.tabPage21.Location = new System.Drawing.Point(4, 22);
            this.tabPage21.Name = "tabPage21";
            this.tabPage21.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage21.Size = new System.Drawing.Size(183, 504);
            this.tabPage21.TabIndex = 1;
            this.tabPage21.Text = "Лагеря";
            this.tabPage21.UseVisualStyleBackColor = true;
            // 
            // chkDontProcessQueueInDungeon
            // 
            this.chkDontProcessQueueInDungeon.Location = new System.Drawing.Point(3, 468);
            this.chkDontProcessQueueInDungeon.Name = "chkDontProcessQueueInDungeon";
            this.chkDontProcessQueueInDungeon.Size = new System.Drawing.Size(177, 30);
            this.chkDontProcessQueueInDungeon.TabIndex = 0;
            this.chkDontProcessQueueInDungeon.Text = "не нападать на боссов, пока идет лагерь";
            this.chkDontProcessQueueInDungeon.UseVisualStyleBackColor = true;
            // 
            // chkNegativeMode
            // 
            this.chkNegativeMode.AutoSize = true;
            this.chkNegativeMode.Location = new System.Drawing.Point(3, 449);
            this.chkNegativeMode.Name = "chkNegativeMode";
            this.chkNegativeMode.Size = new System.Drawing.Size(111, 17);
            this.chkNegativeMode.TabIndex = 1;
            this.chkNegativeMode.Text = "минусовать узлы";
            this.chkNegativeMode.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(3, 383);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(45, 13);
            this.label35.TabIndex = 5;
            this.label35.Text = "защита:";
            // 
            // btnBuyDefenseSpell
            // 
            this.btnBuyDefenseSpell.Location = new System.Drawing.Point(105, 422);
            this.btnBuyDefenseSpell.Name = "btnBuyDefenseSpell";
            this.btnBuyDefenseSpell.Size = new System.Drawing.Size(75, 23);
            this.btnBuyDefenseSpell.TabIndex = 2;
            this.btnBuyDefenseSpell.Text = "Купить";
            this.btnBuyDefenseSpell.UseVisualStyleBackColor = true;
            this.btnBuyDefenseSpell.Click += new System.EventHandler(this.btnBuyDefenseSpell_Click);
            // 
            // nDefenseSpell
            // 
            this.nDefenseSpell.Location = new System.Drawing.Point(3, 424);
            this.nDefenseSpell.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nDefenseSpell.Name = "nDefenseSpell";
            this.nDefenseSpell.Size = new System.Drawing.Size(60, 20);
            this.nDefenseSpell.TabIndex = 3;
            this.nDefenseSpell.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbDefenseSpells
            // 
            this.cbDefenseSpells.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefenseSpells.FormattingEnabled = true;
            this.cbDefenseSpells.Location = new System.Drawing.Point(3, 399);
            this.cbDefenseSpells.Name = "cbDefenseSpells";
            this.cbDefenseSpells.Size = new System.Drawing.Size(177, 21);
            this.cbDefenseSpells.TabIndex = 4;
            // 
            // lstDungeonNodes
            // 
            this.lstDungeonNodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstDungeonNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader64,
            this.columnHeader65});
            this.lstDungeonNodes.FullRowSelect = true;
            this.lstDungeonNodes.HideSelection = false;
            this.lstDungeonNodes.Location = new System.Drawing.Point(3, 157);
            this.lstDungeonNodes.Name = "lstDungeonNodes";
            this.lstDungeonNodes.Size = new System.Drawing.Size(177, 220);
            this.lstDungeonNodes.TabIndex = 6;
            this.lstDungeonNodes.ShowItemToolTips = true;
            this.lstDungeonNodes.UseCompatibleStateImageBehavior = false;
            this.lstDungeonNodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader64
            // 
            this.columnHeader64.Text = "узел";
            this.columnHeader64.Width = 105;
            // 
            // columnHeader65
            // 
            this.columnHeader65.Text = "осталось";
            this.columnHeader65.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader65.Width = 55;
            // 
            // lblCurrentDungeon
            // 
            this.lblCurrentDungeon.AutoSize = true;
            this.lblCurrentDungeon.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblCurrentDungeon.Location = new System.Drawing.Point(50, 5);
            this.lblCurrentDungeon.Name = "lblCurrentDungeon";
            this.lblCurrentDungeon.Size = new System.Drawing.Size(10, 13);
            this.lblCurrentDungeon.TabIndex = 7;
            this.lblCurrentDungeon.Text = "-";
            // 
            // lblDangeon
            // 
            this.lblDangeon.AutoSize = true;
            this.lblDangeon.Location = new System.Drawing.Point(3, 5);
            this.lblDangeon.Name = "lblDangeon";
            this.lblDangeon.Size = new System.Drawing.Size(44, 13);
            this.lblDangeon.TabIndex = 8;
            this.lblDangeon.Text = "Лагерь:";
            // 
            // lstDungeon
            // 
            this.lstDungeon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstDungeon.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader63,
            this.columnHeader62});
            this.lstDungeon.FullRowSelect = true;
            this.lstDungeon.HideSelection = false;
            this.lstDungeon.Location = new System.Drawing.Point(3, 22);
            this.lstDungeon.Name = "lstDungeon";
            this.lstDungeon.Size = new System.Drawing.Size(177, 130);
            this.lstDungeon.TabIndex = 9;
            this.lstDungeon.ShowItemToolTips = true;
            this.lstDungeon.UseCompatibleStateImageBehavior = false;
            this.lstDungeon.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader63
            // 
            this.columnHeader63.Text = "лагерь";
            this.columnHeader63.Width = 110;
            // 
            // columnHeader62
            // 
            this.columnHeader62.Text = "побед";
            this.columnHeader62.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader62.Width = 45;
            // 
            // tabPage19
            // 
            this.tabPage19.Controls.Add(this.chkResetAutoLoadAttackList);
            this.tabPage19.Controls.Add(this.chkBossAddToTopQueue);
            this.tabPage19.Controls.Add(this.chkBossClearQueueBefore);
            this.tabPage19.Controls.Add(this.dtLoadAttackListTime);
            this.tabPage19.Controls.Add(this.btnSaveAttackList);
            this.tabPage19.Controls.Add(this.chkAutoLoadAttackList);
            this.tabPage19.Controls.Add(this.btnLoadAttackList);
            this.tabPage19.Location = new System.Drawing.Point(4, 22);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage19.Size = new System.Drawing.Size(183, 504);
            this.tabPage19.TabIndex = 2;
            this.tabPage19.Text = "Список";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // chkResetAutoLoadAttackList
            // 
            this.chkResetAutoLoadAttackList.AutoSize = true;
            this.chkResetAutoLoadAttackList.Location = new System.Drawing.Point(24, 145);
            this.chkResetAutoLoadAttackList.Name = "chkResetAutoLoadAttackList";
            this.chkResetAutoLoadAttackList.Size = new System.Drawing.Size(108, 17);
            this.chkResetAutoLoadAttackList.TabIndex = 0;
            this.chkResetAutoLoadAttackList.Text = "только один раз";
            this.chkResetAutoLoadAttackList.UseVisualStyleBackColor = true;
            // 
            // chkBossAddToTopQueue
            // 
            this.chkBossAddToTopQueue.Location = new System.Drawing.Point(6, 67);
            this.chkBossAddToTopQueue.Name = "chkBossAddToTopQueue";
            this.chkBossAddToTopQueue.Size = new System.Drawing.Size(171, 30);
            this.chkBossAddToTopQueue.TabIndex = 1;
            this.chkBossAddToTopQueue.Text = "ставить в начало очереди";
            this.chkBossAddToTopQueue.UseVisualStyleBackColor = true;
            // 
            // chkBossClearQueueBefore
            // 
            this.chkBossClearQueueBefore.Location = new System.Drawing.Point(6, 35);
            this.chkBossClearQueueBefore.Name = "chkBossClearQueueBefore";
            this.chkBossClearQueueBefore.Size = new System.Drawing.Size(171, 30);
            this.chkBossClearQueueBefore.TabIndex = 2;
            this.chkBossClearQueueBefore.Text = "перед загрузкой очищать очередь";
            this.chkBossClearQueueBefore.UseVisualStyleBackColor = true;
            // 
            // dtLoadAttackListTime
            // 
            this.dtLoadAttackListTime.CustomFormat = "HH:mm";
            this.dtLoadAttackListTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtLoadAttackListTime.Location = new System.Drawing.Point(24, 121);
            this.dtLoadAttackListTime.Name = "dtLoadAttackListTime";
            this.dtLoadAttackListTime.ShowUpDown = true;
            this.dtLoadAttackListTime.Size = new System.Drawing.Size(54, 20);
            this.dtLoadAttackListTime.TabIndex = 3;
            // 
            // btnSaveAttackList
            // 
            this.btnSaveAttackList.Location = new System.Drawing.Point(6, 6);
            this.btnSaveAttackList.Name = "btnSaveAttackList";
            this.btnSaveAttackList.Size = new System.Drawing.Size(80, 23);
            this.btnSaveAttackList.TabIndex = 4;
            this.btnSaveAttackList.Text = "Сохранить";
            this.btnSaveAttackList.UseVisualStyleBackColor = true;
            this.btnSaveAttackList.Click += new System.EventHandler(this.btnSaveAttackList_Click);
            // 
            // chkAutoLoadAttackList
            // 
            this.chkAutoLoadAttackList.AutoSize = true;
            this.chkAutoLoadAttackList.Location = new System.Drawing.Point(6, 101);
            this.chkAutoLoadAttackList.Name = "chkAutoLoadAttackList";
            this.chkAutoLoadAttackList.Size = new System.Drawing.Size(166, 17);
            this.chkAutoLoadAttackList.TabIndex = 5;
            this.chkAutoLoadAttackList.Text = "загружать и начинать бой в:";
            this.chkAutoLoadAttackList.UseVisualStyleBackColor = true;
            // 
            // btnLoadAttackList
            // 
            this.btnLoadAttackList.Location = new System.Drawing.Point(92, 6);
            this.btnLoadAttackList.Name = "btnLoadAttackList";
            this.btnLoadAttackList.Size = new System.Drawing.Size(80, 23);
            this.btnLoadAttackList.TabIndex = 6;
            this.btnLoadAttackList.Text = "Загрузить";
            this.btnLoadAttackList.UseVisualStyleBackColor = true;
            this.btnLoadAttackList.Click += new System.EventHandler(this.btnLoadAttackList_Click);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(197, 91);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(70, 13);
            this.label48.TabIndex = 48;
            this.label48.Text = "период, сек:";
            // 
            // nBattleRefreshPeriod
            // 
            this.nBattleRefreshPeriod.Location = new System.Drawing.Point(197, 107);
            this.nBattleRefreshPeriod.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.nBattleRefreshPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nBattleRefreshPeriod.Name = "nBattleRefreshPeriod";
            this.nBattleRefreshPeriod.Size = new System.Drawing.Size(75, 20);
            this.nBattleRefreshPeriod.TabIndex = 47;
            this.nBattleRefreshPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnRetreatBattle
            // 
            this.btnRetreatBattle.Location = new System.Drawing.Point(364, 113);
            this.btnRetreatBattle.Name = "btnRetreatBattle";
            this.btnRetreatBattle.Size = new System.Drawing.Size(87, 23);
            this.btnRetreatBattle.TabIndex = 46;
            this.btnRetreatBattle.Text = "слить бой";
            this.btnRetreatBattle.UseVisualStyleBackColor = true;
            this.btnRetreatBattle.Click += new System.EventHandler(this.btnRetreatBattle_Click);
            // 
            // cbAutoHit
            // 
            this.cbAutoHit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoHit.FormattingEnabled = true;
            this.cbAutoHit.Items.AddRange(new object[] {
            "глаз",
            "ухо",
            "солнышко",
            "финка",
            "самопал",
            "яд",
            "пах"});
            this.cbAutoHit.Location = new System.Drawing.Point(346, 137);
            this.cbAutoHit.Name = "cbAutoHit";
            this.cbAutoHit.Size = new System.Drawing.Size(105, 21);
            this.cbAutoHit.TabIndex = 45;
            // 
            // btnUseBuff
            // 
            this.btnUseBuff.Location = new System.Drawing.Point(456, 326);
            this.btnUseBuff.Name = "btnUseBuff";
            this.btnUseBuff.Size = new System.Drawing.Size(80, 23);
            this.btnUseBuff.TabIndex = 44;
            this.btnUseBuff.Text = "Активировать";
            this.btnUseBuff.UseVisualStyleBackColor = true;
            this.btnUseBuff.Click += new System.EventHandler(this.btnUseBuff_Click);
            // 
            // cbBuffs
            // 
            this.cbBuffs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBuffs.FormattingEnabled = true;
            this.cbBuffs.Location = new System.Drawing.Point(274, 327);
            this.cbBuffs.Name = "cbBuffs";
            this.cbBuffs.Size = new System.Drawing.Size(180, 21);
            this.cbBuffs.TabIndex = 43;
            this.cbBuffs.SelectedIndexChanged += new System.EventHandler(this.cbBuffs_SelectedIndexChanged);
            // 
            // lblMyFullDamage
            // 
            this.lblMyFullDamage.Location = new System.Drawing.Point(560, 180);
            this.lblMyFullDamage.Name = "lblMyFullDamage";
            this.lblMyFullDamage.Size = new System.Drawing.Size(72, 13);
            this.lblMyFullDamage.TabIndex = 42;
            this.lblMyFullDamage.Text = "0";
            this.lblMyFullDamage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(440, 180);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(77, 13);
            this.label30.TabIndex = 38;
            this.label30.Text = "мой за сутки:";
            // 
            // lblFullDamage
            // 
            this.lblFullDamage.Location = new System.Drawing.Point(560, 162);
            this.lblFullDamage.Name = "lblFullDamage";
            this.lblFullDamage.Size = new System.Drawing.Size(72, 13);
            this.lblFullDamage.TabIndex = 37;
            this.lblFullDamage.Text = "0";
            this.lblFullDamage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(440, 162);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(82, 13);
            this.label29.TabIndex = 36;
            this.label29.Text = "урон за сутки:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(197, 131);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(51, 13);
            this.label25.TabIndex = 35;
            this.label25.Text = "очередь:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBuyKey);
            this.groupBox1.Controls.Add(this.nKeyCount);
            this.groupBox1.Controls.Add(this.cbBossKey);
            this.groupBox1.Location = new System.Drawing.Point(274, 281);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(186, 44);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "купить ключи";
            // 
            // btnBuyKey
            // 
            this.btnBuyKey.Location = new System.Drawing.Point(134, 15);
            this.btnBuyKey.Name = "btnBuyKey";
            this.btnBuyKey.Size = new System.Drawing.Size(49, 23);
            this.btnBuyKey.TabIndex = 2;
            this.btnBuyKey.Text = "Купить";
            this.btnBuyKey.UseVisualStyleBackColor = true;
            this.btnBuyKey.Click += new System.EventHandler(this.btnBuyKey_Click);
            // 
            // nKeyCount
            // 
            this.nKeyCount.Location = new System.Drawing.Point(95, 16);
            this.nKeyCount.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nKeyCount.Name = "nKeyCount";
            this.nKeyCount.Size = new System.Drawing.Size(38, 20);
            this.nKeyCount.TabIndex = 1;
            this.nKeyCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbBossKey
            // 
            this.cbBossKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBossKey.FormattingEnabled = true;
            this.cbBossKey.Items.AddRange(new object[] {
            "№1",
            "Сизый",
            "Махно",
            "№6",
            "№7",
            "№8",
            "Гастролер"});
            this.cbBossKey.Location = new System.Drawing.Point(3, 16);
            this.cbBossKey.Name = "cbBossKey";
            this.cbBossKey.Size = new System.Drawing.Size(90, 21);
            this.cbBossKey.TabIndex = 0;
            // 
            // btStartF
            // 
            this.btStartF.Location = new System.Drawing.Point(197, 2);
            this.btStartF.Name = "btStartF";
            this.btStartF.Size = new System.Drawing.Size(75, 23);
            this.btStartF.TabIndex = 33;
            this.btStartF.Text = "Старт";
            this.btStartF.UseVisualStyleBackColor = true;
            this.btStartF.Click += new System.EventHandler(this.btStartF_Click);
            // 
            // dtPeriod
            // 
            this.dtPeriod.CustomFormat = "HH:mm:ss";
            this.dtPeriod.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPeriod.Location = new System.Drawing.Point(197, 67);
            this.dtPeriod.Name = "dtPeriod";
            this.dtPeriod.ShowUpDown = true;
            this.dtPeriod.Size = new System.Drawing.Size(75, 20);
            this.dtPeriod.TabIndex = 32;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(197, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 13);
            this.label10.TabIndex = 31;
            this.label10.Text = "старт через:";
            // 
            // btnHitSpell6x100
            // 
            this.btnHitSpell6x100.Location = new System.Drawing.Point(410, 242);
            this.btnHitSpell6x100.Name = "btnHitSpell6x100";
            this.btnHitSpell6x100.Size = new System.Drawing.Size(38, 23);
            this.btnHitSpell6x100.TabIndex = 30;
            this.btnHitSpell6x100.Text = "х100";
            this.btnHitSpell6x100.UseVisualStyleBackColor = true;
            this.btnHitSpell6x100.Click += new System.EventHandler(this.btnHitSpell6x100_Click);
            // 
            // btnHitSpell5x100
            // 
            this.btnHitSpell5x100.Location = new System.Drawing.Point(410, 220);
            this.btnHitSpell5x100.Name = "btnHitSpell5x100";
            this.btnHitSpell5x100.Size = new System.Drawing.Size(38, 23);
            this.btnHitSpell5x100.TabIndex = 29;
            this.btnHitSpell5x100.Text = "х100";
            this.btnHitSpell5x100.UseVisualStyleBackColor = true;
            this.btnHitSpell5x100.Click += new System.EventHandler(this.btnHitSpell5x100_Click);
            // 
            // btnHitSpell4x100
            // 
            this.btnHitSpell4x100.Location = new System.Drawing.Point(410, 198);
            this.btnHitSpell4x100.Name = "btnHitSpell4x100";
            this.btnHitSpell4x100.Size = new System.Drawing.Size(38, 23);
            this.btnHitSpell4x100.TabIndex = 28;
            this.btnHitSpell4x100.Text = "х100";
            this.btnHitSpell4x100.UseVisualStyleBackColor = true;
            this.btnHitSpell4x100.Click += new System.EventHandler(this.btnHitSpell4x100_Click);
            // 
            // btnHitSpell6x10
            // 
            this.btnHitSpell6x10.Location = new System.Drawing.Point(410, 242);
            this.btnHitSpell6x10.Name = "btnHitSpell6x10";
            this.btnHitSpell6x10.Size = new System.Drawing.Size(32, 23);
            this.btnHitSpell6x10.TabIndex = 27;
            this.btnHitSpell6x10.Text = "х10";
            this.btnHitSpell6x10.UseVisualStyleBackColor = true;
            this.btnHitSpell6x10.Click += new System.EventHandler(this.btnHitSpell6x10_Click);
            // 
            // btnHitSpell5x10
            // 
            this.btnHitSpell5x10.Location = new System.Drawing.Point(410, 220);
            this.btnHitSpell5x10.Name = "btnHitSpell5x10";
            this.btnHitSpell5x10.Size = new System.Drawing.Size(32, 23);
            this.btnHitSpell5x10.TabIndex = 26;
            this.btnHitSpell5x10.Text = "х10";
            this.btnHitSpell5x10.UseVisualStyleBackColor = true;
            this.btnHitSpell5x10.Click += new System.EventHandler(this.btnHitSpell5x10_Click);
            // 
            // btnHitSpell4x10
            // 
            this.btnHitSpell4x10.Location = new System.Drawing.Point(410, 198);
            this.btnHitSpell4x10.Name = "btnHitSpell4x10";
            this.btnHitSpell4x10.Size = new System.Drawing.Size(32, 23);
            this.btnHitSpell4x10.TabIndex = 25;
            this.btnHitSpell4x10.Text = "х10";
            this.btnHitSpell4x10.UseVisualStyleBackColor = true;
            this.btnHitSpell4x10.Click += new System.EventHandler(this.btnHitSpell4x10_Click);
            // 
            // lblMyDamage
            // 
            this.lblMyDamage.AutoSize = true;
            this.lblMyDamage.Location = new System.Drawing.Point(334, 55);
            this.lblMyDamage.Name = "lblMyDamage";
            this.lblMyDamage.Size = new System.Drawing.Size(13, 13);
            this.lblMyDamage.TabIndex = 24;
            this.lblMyDamage.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(274, 55);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 23;
            this.label9.Text = "мой урон:";
            // 
            // chkAutoHit
            // 
            this.chkAutoHit.AutoSize = true;
            this.chkAutoHit.Location = new System.Drawing.Point(274, 139);
            this.chkAutoHit.Name = "chkAutoHit";
            this.chkAutoHit.Size = new System.Drawing.Size(69, 17);
            this.chkAutoHit.TabIndex = 22;
            this.chkAutoHit.Text = "автоудар";
            this.chkAutoHit.UseVisualStyleBackColor = true;
            // 
            // btnHitSpell6
            // 
            this.btnHitSpell6.Location = new System.Drawing.Point(274, 242);
            this.btnHitSpell6.Name = "btnHitSpell6";
            this.btnHitSpell6.Size = new System.Drawing.Size(105, 23);
            this.btnHitSpell6.TabIndex = 21;
            this.btnHitSpell6.Text = "яд";
            this.btnHitSpell6.UseVisualStyleBackColor = true;
            this.btnHitSpell6.Click += new System.EventHandler(this.btnHitSpell6_Click);
            // 
            // btnHitSpell5
            // 
            this.btnHitSpell5.Location = new System.Drawing.Point(274, 220);
            this.btnHitSpell5.Name = "btnHitSpell5";
            this.btnHitSpell5.Size = new System.Drawing.Size(105, 23);
            this.btnHitSpell5.TabIndex = 20;
            this.btnHitSpell5.Text = "самопал";
            this.btnHitSpell5.UseVisualStyleBackColor = true;
            this.btnHitSpell5.Click += new System.EventHandler(this.btnHitSpell5_Click);
            // 
            // btnHitSpell4
            // 
            this.btnHitSpell4.Location = new System.Drawing.Point(274, 198);
            this.btnHitSpell4.Name = "btnHitSpell4";
            this.btnHitSpell4.Size = new System.Drawing.Size(105, 23);
            this.btnHitSpell4.TabIndex = 19;
            this.btnHitSpell4.Text = "финка";
            this.btnHitSpell4.UseVisualStyleBackColor = true;
            this.btnHitSpell4.Click += new System.EventHandler(this.btnHitSpell4_Click);
            // 
            // btnHitSpell7
            // 
            this.btnHitSpell7.Location = new System.Drawing.Point(420, 90);
            this.btnHitSpell7.Name = "btnHitSpell7";
            this.btnHitSpell7.Size = new System.Drawing.Size(31, 23);
            this.btnHitSpell7.TabIndex = 18;
            this.btnHitSpell7.Text = "пах";
            this.btnHitSpell7.UseVisualStyleBackColor = true;
            this.btnHitSpell7.Click += new System.EventHandler(this.btnHitSpell7_Click);
            // 
            // btnHitSpell3
            // 
            this.btnHitSpell3.Location = new System.Drawing.Point(358, 90);
            this.btnHitSpell3.Name = "btnHitSpell3";
            this.btnHitSpell3.Size = new System.Drawing.Size(62, 23);
            this.btnHitSpell3.TabIndex = 17;
            this.btnHitSpell3.Text = "солнышко";
            this.btnHitSpell3.UseVisualStyleBackColor = true;
            this.btnHitSpell3.Click += new System.EventHandler(this.btnHitSpell3_Click);
            // 
            // btnHitSpell2
            // 
            this.btnHitSpell2.Location = new System.Drawing.Point(318, 90);
            this.btnHitSpell2.Name = "btnHitSpell2";
            this.btnHitSpell2.Size = new System.Drawing.Size(40, 23);
            this.btnHitSpell2.TabIndex = 16;
            this.btnHitSpell2.Text = "ухо";
            this.btnHitSpell2.UseVisualStyleBackColor = true;
            this.btnHitSpell2.Click += new System.EventHandler(this.btnHitSpell2_Click);
            // 
            // btnBuySpell1
            // 
            this.btnBuySpell1.Location = new System.Drawing.Point(274, 113);
            this.btnBuySpell1.Name = "btnBuySpell1";
            this.btnBuySpell1.Size = new System.Drawing.Size(90, 23);
            this.btnBuySpell1.TabIndex = 15;
            this.btnBuySpell1.Text = "восстановить";
            this.btnBuySpell1.UseVisualStyleBackColor = true;
            this.btnBuySpell1.Click += new System.EventHandler(this.btnBuySpell1_Click);
            // 
            // btnHitSpell1
            // 
            this.btnHitSpell1.Location = new System.Drawing.Point(274, 90);
            this.btnHitSpell1.Name = "btnHitSpell1";
            this.btnHitSpell1.Size = new System.Drawing.Size(44, 23);
            this.btnHitSpell1.TabIndex = 14;
            this.btnHitSpell1.Text = "глаз";
            this.btnHitSpell1.UseVisualStyleBackColor = true;
            this.btnHitSpell1.Click += new System.EventHandler(this.btnHitSpell1_Click);
            // 
            // lstRating
            // 
            this.lstRating.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstRating.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8});
            this.lstRating.FullRowSelect = true;
            this.lstRating.HideSelection = false;
            this.lstRating.Location = new System.Drawing.Point(455, 0);
            this.lstRating.Name = "lstRating";
            this.lstRating.Size = new System.Drawing.Size(181, 158);
            this.lstRating.TabIndex = 13;
            this.lstRating.UseCompatibleStateImageBehavior = false;
            this.lstRating.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "имя";
            this.columnHeader7.Width = 110;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "урон";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 50;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(463, 536);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 13);
            this.lblTime.TabIndex = 11;
            this.lblTime.Text = "";
            // 
            // btStop
            // 
            this.btStop.Location = new System.Drawing.Point(197, 25);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(75, 23);
            this.btStop.TabIndex = 3;
            this.btStop.Text = "Стоп";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btClearFList
            // 
            this.btClearFList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btClearFList.Location = new System.Drawing.Point(197, 507);
            this.btClearFList.Name = "btClearFList";
            this.btClearFList.Size = new System.Drawing.Size(75, 23);
            this.btClearFList.TabIndex = 2;
            this.btClearFList.Text = "Очистить";
            this.btClearFList.UseVisualStyleBackColor = true;
            this.btClearFList.Click += new System.EventHandler(this.btClearFList_Click);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(197, 147);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(75, 355);
            this.listBox1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnRefreshMission);
            this.tabPage2.Controls.Add(this.lblCityPoints);
            this.tabPage2.Controls.Add(this.label111);
            this.tabPage2.Controls.Add(this.chkByeChestSets);
            this.tabPage2.Controls.Add(this.chkReply5VoteOnly);
            this.tabPage2.Controls.Add(this.chkCollectDailyBonus);
            this.tabPage2.Controls.Add(this.chkPlaySlotGame);
            this.tabPage2.Controls.Add(this.cbPresentType);
            this.tabPage2.Controls.Add(this.label45);
            this.tabPage2.Controls.Add(this.groupBox9);
            this.tabPage2.Controls.Add(this.btnPuyEnergy);
            this.tabPage2.Controls.Add(this.chkBuyAction);
            this.tabPage2.Controls.Add(this.chkCardPlay);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.nMission);
            this.tabPage2.Controls.Add(this.chkOnlyMission);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.dtAction);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.dtResTime);
            this.tabPage2.Controls.Add(this.dtResPeriod);
            this.tabPage2.Controls.Add(this.chkCollide);
            this.tabPage2.Controls.Add(this.chkReplyToVote);
            this.tabPage2.Controls.Add(this.chkUsePresent);
            this.tabPage2.Controls.Add(this.chkSendPresent);
            this.tabPage2.Controls.Add(this.chkShave);
            this.tabPage2.Controls.Add(this.btnAction);
            this.tabPage2.Controls.Add(this.lblCityName);
            this.tabPage2.Controls.Add(this.lstMissions);
            this.tabPage2.Controls.Add(this.chkNights);
            this.tabPage2.Controls.Add(this.chkDoMissions);
            this.tabPage2.Controls.Add(this.cbCities);
            this.tabPage2.Controls.Add(this.chkCollectToilet);
            this.tabPage2.Controls.Add(this.btnCollect);
            this.tabPage2.Controls.Add(this.chkCollectMoney);
            this.tabPage2.Controls.Add(this.chkCollectSigs);
            this.tabPage2.Controls.Add(this.lstRes);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(642, 553);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Ресурсы";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnRefreshMission
            // 
            this.btnRefreshMission.Location = new System.Drawing.Point(421, 2);
            this.btnRefreshMission.Name = "btnRefreshMission";
            this.btnRefreshMission.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshMission.TabIndex = 42;
            this.btnRefreshMission.Text = "Обновить";
            this.btnRefreshMission.UseVisualStyleBackColor = true;
            this.btnRefreshMission.Click += new System.EventHandler(this.btnRefreshMission_Click);
            // 
            // lblCityPoints
            // 
            this.lblCityPoints.AutoSize = true;
            this.lblCityPoints.Location = new System.Drawing.Point(560, 30);
            this.lblCityPoints.Name = "lblCityPoints";
            this.lblCityPoints.Size = new System.Drawing.Size(0, 13);
            this.lblCityPoints.TabIndex = 41;
            this.lblCityPoints.Text = "";
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(500, 30);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(56, 13);
            this.label111.TabIndex = 40;
            this.label111.Text = "симпатия:";
            // 
            // chkByeChestSets
            // 
            this.chkByeChestSets.AutoSize = true;
            this.chkByeChestSets.Location = new System.Drawing.Point(3, 319);
            this.chkByeChestSets.Name = "chkByeChestSets";
            this.chkByeChestSets.Size = new System.Drawing.Size(121, 17);
            this.chkByeChestSets.TabIndex = 39;
            this.chkByeChestSets.Text = "сливать на наколки";
            this.chkByeChestSets.UseVisualStyleBackColor = true;
            // 
            // chkReply5VoteOnly
            // 
            this.chkReply5VoteOnly.AutoSize = true;
            this.chkReply5VoteOnly.Location = new System.Drawing.Point(21, 376);
            this.chkReply5VoteOnly.Name = "chkReply5VoteOnly";
            this.chkReply5VoteOnly.Size = new System.Drawing.Size(117, 17);
            this.chkReply5VoteOnly.TabIndex = 38;
            this.chkReply5VoteOnly.Text = "только на пятерки";
            this.chkReply5VoteOnly.UseVisualStyleBackColor = true;
            // 
            // chkCollectDailyBonus
            // 
            this.chkCollectDailyBonus.AutoSize = true;
            this.chkCollectDailyBonus.Location = new System.Drawing.Point(3, 338);
            this.chkCollectDailyBonus.Name = "chkCollectDailyBonus";
            this.chkCollectDailyBonus.Size = new System.Drawing.Size(146, 17);
            this.chkCollectDailyBonus.TabIndex = 37;
            this.chkCollectDailyBonus.Text = "забирать дневной бонус";
            this.chkCollectDailyBonus.UseVisualStyleBackColor = true;
            // 
            // chkPlaySlotGame
            // 
            this.chkPlaySlotGame.AutoSize = true;
            this.chkPlaySlotGame.Location = new System.Drawing.Point(3, 281);
            this.chkPlaySlotGame.Name = "chkPlaySlotGame";
            this.chkPlaySlotGame.Size = new System.Drawing.Size(132, 17);
            this.chkPlaySlotGame.TabIndex = 36;
            this.chkPlaySlotGame.Text = "играть в \"Фартовый\"";
            this.chkPlaySlotGame.UseVisualStyleBackColor = true;
            // 
            // cbPresentType
            // 
            this.cbPresentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresentType.FormattingEnabled = true;
            this.cbPresentType.Location = new System.Drawing.Point(62, 436);
            this.cbPresentType.Name = "cbPresentType";
            this.cbPresentType.Size = new System.Drawing.Size(146, 21);
            this.cbPresentType.TabIndex = 35;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(3, 439);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(56, 13);
            this.label45.TabIndex = 34;
            this.label45.Text = "подогрев:";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.radioDoMuddy3);
            this.groupBox9.Controls.Add(this.radioDoMuddy2);
            this.groupBox9.Controls.Add(this.radioDoMuddy1);
            this.groupBox9.Location = new System.Drawing.Point(215, 255);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(424, 42);
            this.groupBox9.TabIndex = 33;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "мутные";
            // 
            // radioDoMuddy3
            // 
            this.radioDoMuddy3.AutoSize = true;
            this.radioDoMuddy3.Checked = true;
            this.radioDoMuddy3.Location = new System.Drawing.Point(220, 17);
            this.radioDoMuddy3.Name = "radioDoMuddy3";
            this.radioDoMuddy3.Size = new System.Drawing.Size(81, 17);
            this.radioDoMuddy3.TabIndex = 2;
            this.radioDoMuddy3.TabStop = true;
            this.radioDoMuddy3.Text = "пропускать";
            this.radioDoMuddy3.UseVisualStyleBackColor = true;
            // 
            // radioDoMuddy2
            // 
            this.radioDoMuddy2.AutoSize = true;
            this.radioDoMuddy2.Location = new System.Drawing.Point(100, 17);
            this.radioDoMuddy2.Name = "radioDoMuddy2";
            this.radioDoMuddy2.Size = new System.Drawing.Size(91, 17);
            this.radioDoMuddy2.TabIndex = 1;
            this.radioDoMuddy2.TabStop = true;
            this.radioDoMuddy2.Text = "отказываться";
            this.radioDoMuddy2.UseVisualStyleBackColor = true;
            // 
            // radioDoMuddy1
            // 
            this.radioDoMuddy1.AutoSize = true;
            this.radioDoMuddy1.Location = new System.Drawing.Point(6, 17);
            this.radioDoMuddy1.Name = "radioDoMuddy1";
            this.radioDoMuddy1.Size = new System.Drawing.Size(66, 17);
            this.radioDoMuddy1.TabIndex = 0;
            this.radioDoMuddy1.TabStop = true;
            this.radioDoMuddy1.Text = "драться";
            this.radioDoMuddy1.UseVisualStyleBackColor = true;
            // 
            // btnPuyEnergy
            // 
            this.btnPuyEnergy.Location = new System.Drawing.Point(215, 303);
            this.btnPuyEnergy.Name = "btnPuyEnergy";
            this.btnPuyEnergy.Size = new System.Drawing.Size(90, 23);
            this.btnPuyEnergy.TabIndex = 32;
            this.btnPuyEnergy.Text = "Чифирнуть";
            this.btnPuyEnergy.UseVisualStyleBackColor = true;
            this.btnPuyEnergy.Click += new System.EventHandler(this.btnPuyEnergy_Click);
            // 
            // chkBuyAction
            // 
            this.chkBuyAction.AutoSize = true;
            this.chkBuyAction.Location = new System.Drawing.Point(3, 300);
            this.chkBuyAction.Name = "chkBuyAction";
            this.chkBuyAction.Size = new System.Drawing.Size(136, 17);
            this.chkBuyAction.TabIndex = 31;
            this.chkBuyAction.Text = "брать акцию у барыги";
            this.chkBuyAction.UseVisualStyleBackColor = true;
            // 
            // chkCardPlay
            // 
            this.chkCardPlay.AutoSize = true;
            this.chkCardPlay.Location = new System.Drawing.Point(215, 423);
            this.chkCardPlay.Name = "chkCardPlay";
            this.chkCardPlay.Size = new System.Drawing.Size(149, 17);
            this.chkCardPlay.TabIndex = 30;
            this.chkCardPlay.Text = "бесплатная игра в карты";
            this.chkCardPlay.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(320, 232);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(18, 13);
            this.label24.TabIndex = 29;
            this.label24.Text = "№";
            // 
            // nMission
            // 
            this.nMission.Location = new System.Drawing.Point(338, 229);
            this.nMission.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nMission.Name = "nMission";
            this.nMission.Size = new System.Drawing.Size(40, 20);
            this.nMission.TabIndex = 28;
            this.nMission.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chkOnlyMission
            // 
            this.chkOnlyMission.AutoSize = true;
            this.chkOnlyMission.Location = new System.Drawing.Point(215, 231);
            this.chkOnlyMission.Name = "chkOnlyMission";
            this.chkOnlyMission.Size = new System.Drawing.Size(100, 17);
            this.chkOnlyMission.TabIndex = 27;
            this.chkOnlyMission.Text = "только задание";
            this.chkOnlyMission.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(330, 207);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(42, 13);
            this.label23.TabIndex = 26;
            this.label23.Text = "каждые";
            // 
            // dtAction
            // 
            this.dtAction.CustomFormat = "HH:mm:ss";
            this.dtAction.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtAction.Location = new System.Drawing.Point(375, 204);
            this.dtAction.Name = "dtAction";
            this.dtAction.ShowUpDown = true;
            this.dtAction.Size = new System.Drawing.Size(70, 20);
            this.dtAction.TabIndex = 25;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(215, 343);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(72, 13);
            this.label22.TabIndex = 24;
            this.label22.Text = "ежедневно в:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(3, 466);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(74, 13);
            this.label20.TabIndex = 23;
            this.label20.Text = "сбор каждые:";
            // 
            // dtResTime
            // 
            this.dtResTime.CustomFormat = "HH:mm";
            this.dtResTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtResTime.Location = new System.Drawing.Point(300, 340);
            this.dtResTime.Name = "dtResTime";
            this.dtResTime.ShowUpDown = true;
            this.dtResTime.Size = new System.Drawing.Size(54, 20);
            this.dtResTime.TabIndex = 22;
            // 
            // dtResPeriod
            // 
            this.dtResPeriod.CustomFormat = "HH:mm:ss";
            this.dtResPeriod.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtResPeriod.Location = new System.Drawing.Point(90, 463);
            this.dtResPeriod.Name = "dtResPeriod";
            this.dtResPeriod.ShowUpDown = true;
            this.dtResPeriod.Size = new System.Drawing.Size(70, 20);
            this.dtResPeriod.TabIndex = 21;
            // 
            // chkCollide
            // 
            this.chkCollide.AutoSize = true;
            this.chkCollide.Location = new System.Drawing.Point(215, 404);
            this.chkCollide.Name = "chkCollide";
            this.chkCollide.Size = new System.Drawing.Size(160, 17);
            this.chkCollide.TabIndex = 20;
            this.chkCollide.Text = "выполнять задания друзей";
            this.chkCollide.UseVisualStyleBackColor = true;
            // 
            // chkReplyToVote
            // 
            this.chkReplyToVote.AutoSize = true;
            this.chkReplyToVote.Location = new System.Drawing.Point(3, 357);
            this.chkReplyToVote.Name = "chkReplyToVote";
            this.chkReplyToVote.Size = new System.Drawing.Size(129, 17);
            this.chkReplyToVote.TabIndex = 19;
            this.chkReplyToVote.Text = "отвечать на события";
            this.chkReplyToVote.UseVisualStyleBackColor = true;
            // 
            // chkUsePresent
            // 
            this.chkUsePresent.AutoSize = true;
            this.chkUsePresent.Location = new System.Drawing.Point(3, 414);
            this.chkUsePresent.Name = "chkUsePresent";
            this.chkUsePresent.Size = new System.Drawing.Size(133, 17);
            this.chkUsePresent.TabIndex = 18;
            this.chkUsePresent.Text = "принимать подогревы";
            this.chkUsePresent.UseVisualStyleBackColor = true;
            // 
            // chkSendPresent
            // 
            this.chkSendPresent.AutoSize = true;
            this.chkSendPresent.Location = new System.Drawing.Point(3, 395);
            this.chkSendPresent.Name = "chkSendPresent";
            this.chkSendPresent.Size = new System.Drawing.Size(138, 17);
            this.chkSendPresent.TabIndex = 17;
            this.chkSendPresent.Text = "отправлять подогревы";
            this.chkSendPresent.UseVisualStyleBackColor = true;
            // 
            // chkShave
            // 
            this.chkShave.AutoSize = true;
            this.chkShave.Location = new System.Drawing.Point(215, 366);
            this.chkShave.Name = "chkShave";
            this.chkShave.Size = new System.Drawing.Size(65, 17);
            this.chkShave.TabIndex = 16;
            this.chkShave.Text = "бриться";
            this.chkShave.UseVisualStyleBackColor = true;
            // 
            // btnAction
            // 
            this.btnAction.Location = new System.Drawing.Point(455, 203);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(90, 23);
            this.btnAction.TabIndex = 15;
            this.btnAction.Text = "Пройти зоны";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            // 
            // lblCityName
            // 
            this.lblCityName.AutoSize = true;
            this.lblCityName.Location = new System.Drawing.Point(215, 30);
            this.lblCityName.Name = "lblCityName";
            this.lblCityName.Size = new System.Drawing.Size(0, 13);
            this.lblCityName.TabIndex = 14;
            this.lblCityName.Text = "";
            // 
            // lstMissions
            // 
            this.lstMissions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstMissions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader12,
            this.columnHeader13});
            this.lstMissions.FullRowSelect = true;
            this.lstMissions.HideSelection = false;
            this.lstMissions.Location = new System.Drawing.Point(215, 48);
            this.lstMissions.Name = "lstMissions";
            this.lstMissions.Size = new System.Drawing.Size(424, 150);
            this.lstMissions.TabIndex = 13;
            this.lstMissions.UseCompatibleStateImageBehavior = false;
            this.lstMissions.View = System.Windows.Forms.View.Details;
            this.lstMissions.SelectedIndexChanged += new System.EventHandler(this.lstMissions_SelectedIndexChanged);
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "#";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 25;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "задание";
            this.columnHeader10.Width = 240;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "выполнено";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 70;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "энергия";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 60;
            // 
            // chkNights
            // 
            this.chkNights.AutoSize = true;
            this.chkNights.Location = new System.Drawing.Point(502, 5);
            this.chkNights.Name = "chkNights";
            this.chkNights.Size = new System.Drawing.Size(85, 17);
            this.chkNights.TabIndex = 12;
            this.chkNights.Text = "ночные зоны";
            this.chkNights.UseVisualStyleBackColor = true;
            // 
            // chkDoMissions
            // 
            this.chkDoMissions.AutoSize = true;
            this.chkDoMissions.Location = new System.Drawing.Point(215, 206);
            this.chkDoMissions.Name = "chkDoMissions";
            this.chkDoMissions.Size = new System.Drawing.Size(104, 17);
            this.chkDoMissions.TabIndex = 11;
            this.chkDoMissions.Text = "проходить зоны";
            this.chkDoMissions.UseVisualStyleBackColor = true;
            // 
            // cbCities
            // 
            this.cbCities.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCities.FormattingEnabled = true;
            this.cbCities.Location = new System.Drawing.Point(215, 3);
            this.cbCities.Name = "cbCities";
            this.cbCities.Size = new System.Drawing.Size(200, 21);
            this.cbCities.TabIndex = 10;
            // 
            // chkCollectToilet
            // 
            this.chkCollectToilet.AutoSize = true;
            this.chkCollectToilet.Location = new System.Drawing.Point(215, 385);
            this.chkCollectToilet.Name = "chkCollectToilet";
            this.chkCollectToilet.Size = new System.Drawing.Size(118, 17);
            this.chkCollectToilet.TabIndex = 9;
            this.chkCollectToilet.Text = "собирать туалетку";
            this.chkCollectToilet.UseVisualStyleBackColor = true;
            // 
            // btnCollect
            // 
            this.btnCollect.Location = new System.Drawing.Point(3, 490);
            this.btnCollect.Name = "btnCollect";
            this.btnCollect.Size = new System.Drawing.Size(100, 23);
            this.btnCollect.TabIndex = 8;
            this.btnCollect.Text = "Собрать";
            this.btnCollect.UseVisualStyleBackColor = true;
            this.btnCollect.Click += new System.EventHandler(this.btnCollect_Click);
            // 
            // chkCollectMoney
            // 
            this.chkCollectMoney.AutoSize = true;
            this.chkCollectMoney.Location = new System.Drawing.Point(3, 262);
            this.chkCollectMoney.Name = "chkCollectMoney";
            this.chkCollectMoney.Size = new System.Drawing.Size(112, 17);
            this.chkCollectMoney.TabIndex = 7;
            this.chkCollectMoney.Text = "собирать прибыль";
            this.chkCollectMoney.UseVisualStyleBackColor = true;
            // 
            // chkCollectSigs
            // 
            this.chkCollectSigs.AutoSize = true;
            this.chkCollectSigs.Location = new System.Drawing.Point(3, 243);
            this.chkCollectSigs.Name = "chkCollectSigs";
            this.chkCollectSigs.Size = new System.Drawing.Size(118, 17);
            this.chkCollectSigs.TabIndex = 6;
            this.chkCollectSigs.Text = "собирать сигареты";
            this.chkCollectSigs.UseVisualStyleBackColor = true;
            // 
            // lstRes
            // 
            this.lstRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstRes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6});
            this.lstRes.FullRowSelect = true;
            this.lstRes.HideSelection = false;
            this.lstRes.Location = new System.Drawing.Point(3, 3);
            this.lstRes.Name = "lstRes";
            this.lstRes.Size = new System.Drawing.Size(205, 235);
            this.lstRes.TabIndex = 5;
            this.lstRes.UseCompatibleStateImageBehavior = false;
            this.lstRes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "ресурс";
            this.columnHeader5.Width = 95;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "количество";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 90;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnAddToQueue);
            this.tabPage3.Controls.Add(this.grBox1);
            this.tabPage3.Controls.Add(this.listBox2);
            this.tabPage3.Controls.Add(this.chkComboGuildMode);
            this.tabPage3.Controls.Add(this.chkRefreshBeforeStartBoss);
            this.tabPage3.Controls.Add(this.lblFirstCrackedLoadTimeTitle);
            this.tabPage3.Controls.Add(this.lblFirstCrackedLoadTime);
            this.tabPage3.Controls.Add(this.btnStopCombo);
            this.tabPage3.Controls.Add(this.label18);
            this.tabPage3.Controls.Add(this.btnResreshFirstCracked);
            this.tabPage3.Controls.Add(this.lstFirstCracked);
            this.tabPage3.Controls.Add(this.lblLutiyCombo);
            this.tabPage3.Controls.Add(this.chkSolveInTime);
            this.tabPage3.Controls.Add(this.dtStartSolve);
            this.tabPage3.Controls.Add(this.txtSolveCost);
            this.tabPage3.Controls.Add(this.txtComboCost);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.lblMachnoCombo);
            this.tabPage3.Controls.Add(this.lblSiziyCombo);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.btComboSolve);
            this.tabPage3.Controls.Add(this.btComboExec);
            this.tabPage3.Controls.Add(this.btClearCombo);
            this.tabPage3.Controls.Add(this.btHisCombo7);
            this.tabPage3.Controls.Add(this.btHisCombo6);
            this.tabPage3.Controls.Add(this.btHisCombo5);
            this.tabPage3.Controls.Add(this.btHisCombo4);
            this.tabPage3.Controls.Add(this.btHisCombo3);
            this.tabPage3.Controls.Add(this.btHisCombo2);
            this.tabPage3.Controls.Add(this.btHisCombo1);
            this.tabPage3.Controls.Add(this.lstComboList);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.cbComboBossMode);
            this.tabPage3.Controls.Add(this.cbComboComboMode);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.cbComboBoss);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(642, 553);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Комбо";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // grBox1
            // 
            this.grBox1.Controls.Add(this.lblComboCost2);
            this.grBox1.Controls.Add(this.lblComboCost1);
            this.grBox1.Controls.Add(this.label144);
            this.grBox1.Controls.Add(this.label142);
            this.grBox1.Location = new System.Drawing.Point(274, 180);
            this.grBox1.Name = "grBox1";
            this.grBox1.Size = new System.Drawing.Size(200, 58);
            this.grBox1.TabIndex = 38;
            this.grBox1.TabStop = false;
            this.grBox1.Text = "стоимость комбо, руб";
            // 
            // lblComboCost2
            // 
            this.lblComboCost2.Location = new System.Drawing.Point(130, 36);
            this.lblComboCost2.Name = "lblComboCost2";
            this.lblComboCost2.Size = new System.Drawing.Size(64, 13);
            this.lblComboCost2.TabIndex = 3;
            this.lblComboCost2.Text = "0";
            this.lblComboCost2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblComboCost1
            // 
            this.lblComboCost1.Location = new System.Drawing.Point(130, 18);
            this.lblComboCost1.Name = "lblComboCost1";
            this.lblComboCost1.Size = new System.Drawing.Size(64, 13);
            this.lblComboCost1.TabIndex = 2;
            this.lblComboCost1.Text = "0";
            this.lblComboCost1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label144
            // 
            this.label144.AutoSize = true;
            this.label144.Location = new System.Drawing.Point(6, 36);
            this.label144.Name = "label144";
            this.label144.Size = new System.Drawing.Size(62, 13);
            this.label144.TabIndex = 1;
            this.label144.Text = "с оружием:";
            // 
            // label142
            // 
            this.label142.AutoSize = true;
            this.label142.Location = new System.Drawing.Point(6, 18);
            this.label142.Name = "label142";
            this.label142.Size = new System.Drawing.Size(89, 13);
            this.label142.TabIndex = 0;
            this.label142.Text = "восстановление:";
            // 
            // listBox2
            // 
            this.listBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(193, 175);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(75, 95);
            this.listBox2.TabIndex = 37;
            // 
            // chkComboGuildMode
            // 
            this.chkComboGuildMode.AutoSize = true;
            this.chkComboGuildMode.Location = new System.Drawing.Point(274, 78);
            this.chkComboGuildMode.Name = "chkComboGuildMode";
            this.chkComboGuildMode.Size = new System.Drawing.Size(108, 17);
            this.chkComboGuildMode.TabIndex = 36;
            this.chkComboGuildMode.Text = "бригадный режим";
            this.chkComboGuildMode.UseVisualStyleBackColor = true;
            // 
            // chkRefreshBeforeStartBoss
            // 
            this.chkRefreshBeforeStartBoss.AutoSize = true;
            this.chkRefreshBeforeStartBoss.Location = new System.Drawing.Point(274, 158);
            this.chkRefreshBeforeStartBoss.Name = "chkRefreshBeforeStartBoss";
            this.chkRefreshBeforeStartBoss.Size = new System.Drawing.Size(275, 17);
            this.chkRefreshBeforeStartBoss.TabIndex = 35;
            this.chkRefreshBeforeStartBoss.Text = "обновлять первых разгадавших перед стартом боя";
            this.chkRefreshBeforeStartBoss.UseVisualStyleBackColor = true;
            // 
            // lblFirstCrackedLoadTimeTitle
            // 
            this.lblFirstCrackedLoadTimeTitle.AutoSize = true;
            this.lblFirstCrackedLoadTimeTitle.Location = new System.Drawing.Point(274, 270);
            this.lblFirstCrackedLoadTimeTitle.Name = "lblFirstCrackedLoadTimeTitle";
            this.lblFirstCrackedLoadTimeTitle.Size = new System.Drawing.Size(63, 13);
            this.lblFirstCrackedLoadTimeTitle.TabIndex = 34;
            this.lblFirstCrackedLoadTimeTitle.Text = "загружено:";
            this.lblFirstCrackedLoadTimeTitle.Visible = false;
            // 
            // lblFirstCrackedLoadTime
            // 
            this.lblFirstCrackedLoadTime.AutoSize = true;
            this.lblFirstCrackedLoadTime.Location = new System.Drawing.Point(340, 270);
            this.lblFirstCrackedLoadTime.Name = "lblFirstCrackedLoadTime";
            this.lblFirstCrackedLoadTime.Size = new System.Drawing.Size(0, 13);
            this.lblFirstCrackedLoadTime.TabIndex = 33;
            this.lblFirstCrackedLoadTime.Text = "";
            // 
            // btnStopCombo
            // 
            this.btnStopCombo.Enabled = false;
            this.btnStopCombo.Location = new System.Drawing.Point(193, 145);
            this.btnStopCombo.Name = "btnStopCombo";
            this.btnStopCombo.Size = new System.Drawing.Size(75, 23);
            this.btnStopCombo.TabIndex = 31;
            this.btnStopCombo.Text = "Стоп";
            this.btnStopCombo.UseVisualStyleBackColor = true;
            this.btnStopCombo.Click += new System.EventHandler(this.btnStopCombo_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(274, 250);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(111, 13);
            this.label18.TabIndex = 30;
            this.label18.Text = "Первые разгадавшие:";
            // 
            // btnResreshFirstCracked
            // 
            this.btnResreshFirstCracked.Location = new System.Drawing.Point(559, 245);
            this.btnResreshFirstCracked.Name = "btnResreshFirstCracked";
            this.btnResreshFirstCracked.Size = new System.Drawing.Size(75, 23);
            this.btnResreshFirstCracked.TabIndex = 29;
            this.btnResreshFirstCracked.Text = "Обновить";
            this.btnResreshFirstCracked.UseVisualStyleBackColor = true;
            this.btnResreshFirstCracked.Click += new System.EventHandler(this.btnResreshFirstCracked_Click);
            // 
            // lstFirstCracked
            // 
            this.lstFirstCracked.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstFirstCracked.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstFirstCracked.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23});
            this.lstFirstCracked.FullRowSelect = true;
            this.lstFirstCracked.HideSelection = false;
            this.lstFirstCracked.Location = new System.Drawing.Point(280, 288);
            this.lstFirstCracked.Name = "lstFirstCracked";
            this.lstFirstCracked.Size = new System.Drawing.Size(354, 238);
            this.lstFirstCracked.TabIndex = 28;
            this.lstFirstCracked.UseCompatibleStateImageBehavior = false;
            this.lstFirstCracked.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "босс";
            this.columnHeader20.Width = 70;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "комбо";
            this.columnHeader21.Width = 80;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "первый";
            this.columnHeader22.Width = 140;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "раз";
            this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader23.Width = 45;
            // 
            // lblLutiyCombo
            // 
            this.lblLutiyCombo.AutoSize = true;
            this.lblLutiyCombo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblLutiyCombo.Location = new System.Drawing.Point(233, 59);
            this.lblLutiyCombo.Name = "lblLutiyCombo";
            this.lblLutiyCombo.Size = new System.Drawing.Size(79, 13);
            this.lblLutiyCombo.TabIndex = 25;
            this.lblLutiyCombo.Text = "                        ";
            // 
            // chkSolveInTime
            // 
            this.chkSolveInTime.AutoSize = true;
            this.chkSolveInTime.Location = new System.Drawing.Point(274, 135);
            this.chkSolveInTime.Name = "chkSolveInTime";
            this.chkSolveInTime.Size = new System.Drawing.Size(85, 17);
            this.chkSolveInTime.TabIndex = 26;
            this.chkSolveInTime.Text = "разгадать в";
            this.chkSolveInTime.UseVisualStyleBackColor = true;
            this.chkSolveInTime.CheckedChanged += new System.EventHandler(this.chkSolveInTime_CheckedChanged);
            // 
            // dtStartSolve
            // 
            this.dtStartSolve.CustomFormat = "HH:mm";
            this.dtStartSolve.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStartSolve.Location = new System.Drawing.Point(370, 133);
            this.dtStartSolve.Name = "dtStartSolve";
            this.dtStartSolve.ShowUpDown = true;
            this.dtStartSolve.Size = new System.Drawing.Size(54, 20);
            this.dtStartSolve.TabIndex = 27;
            // 
            // txtSolveCost
            // 
            this.txtSolveCost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSolveCost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolveCost.Location = new System.Drawing.Point(140, 507);
            this.txtSolveCost.Name = "txtSolveCost";
            this.txtSolveCost.ReadOnly = true;
		}
	}
}
