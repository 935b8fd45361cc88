using System;
using System.Drawing;
using System.Windows.Forms;

namespace BossManager
{
    public partial class MainForm : Form
    {
        void InitializeComponentPart5()
		{
			this.nGreenMatch.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nGreenMatch.Name = "nGreenMatch";
			this.nGreenMatch.Size = new System.Drawing.Size(48, 20);
			this.nGreenMatch.TabIndex = 1;
			this.nGreenMatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nGreenMatch.Value = new decimal(new int[] {
            999,
            0,
            0,
            0});
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.ForeColor = System.Drawing.Color.Green;
			this.label31.Location = new System.Drawing.Point(6, 15);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(90, 13);
			this.label31.TabIndex = 0;
			this.label31.Text = "Зеленые спички";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.btnPuyEnergyAction);
			this.groupBox7.Controls.Add(this.prPayEnergyAction);
			this.groupBox7.Controls.Add(this.label34);
			this.groupBox7.Controls.Add(this.nPayEnergy);
			this.groupBox7.Controls.Add(this.label33);
			this.groupBox7.Location = new System.Drawing.Point(228, 416);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(280, 108);
			this.groupBox7.TabIndex = 4;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Чифирить и проходить зоны";
			// 
			// btnPuyEnergyAction
			// 
			this.btnPuyEnergyAction.Location = new System.Drawing.Point(200, 58);
			this.btnPuyEnergyAction.Name = "btnPuyEnergyAction";
			this.btnPuyEnergyAction.Size = new System.Drawing.Size(75, 23);
			this.btnPuyEnergyAction.TabIndex = 4;
			this.btnPuyEnergyAction.Text = "Начать";
			this.btnPuyEnergyAction.UseVisualStyleBackColor = true;
			this.btnPuyEnergyAction.Click += new System.EventHandler(this.btnPuyEnergyAction_Click);
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(6, 63);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(71, 13);
			this.label34.TabIndex = 2;
			this.label34.Text = "Сколько раз";
			// 
			// nPayEnergy
			// 
			this.nPayEnergy.Location = new System.Drawing.Point(85, 59);
			this.nPayEnergy.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nPayEnergy.Name = "nPayEnergy";
			this.nPayEnergy.Size = new System.Drawing.Size(109, 20);
			this.nPayEnergy.TabIndex = 1;
			// 
			// label33
			// 
			this.label33.ForeColor = System.Drawing.Color.MediumBlue;
			this.label33.Location = new System.Drawing.Point(0, 16);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(280, 40);
			this.label33.TabIndex = 0;
			this.label33.Text = "Программа будет чифирить столько раз, сколько указано и проходить зону. Во время " +
    "этого процесса лучше больше ничего тюряжного не делать.";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.btnCardPlay);
			this.groupBox6.Controls.Add(this.prCardPlay);
			this.groupBox6.Controls.Add(this.nCardCount);
			this.groupBox6.Controls.Add(this.label27);
			this.groupBox6.Controls.Add(this.cbCardCombo);
			this.groupBox6.Controls.Add(this.label26);
			this.groupBox6.Location = new System.Drawing.Point(481, 220);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(153, 102);
			this.groupBox6.TabIndex = 3;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Игра в карты";
			// 
			// btnCardPlay
			// 
			this.btnCardPlay.Location = new System.Drawing.Point(9, 75);
			this.btnCardPlay.Name = "btnCardPlay";
			this.btnCardPlay.Size = new System.Drawing.Size(75, 23);
			this.btnCardPlay.TabIndex = 5;
			this.btnCardPlay.Text = "Начать";
			this.btnCardPlay.UseVisualStyleBackColor = true;
			this.btnCardPlay.Click += new System.EventHandler(this.btnCardPlay_Click);
			// 
			// nCardCount
			// 
			this.nCardCount.Location = new System.Drawing.Point(89, 38);
			this.nCardCount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nCardCount.Name = "nCardCount";
			this.nCardCount.Size = new System.Drawing.Size(61, 20);
			this.nCardCount.TabIndex = 3;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(6, 40);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(71, 13);
			this.label27.TabIndex = 2;
			this.label27.Text = "Сколько раз";
			// 
			// cbCardCombo
			// 
			this.cbCardCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCardCombo.FormattingEnabled = true;
			this.cbCardCombo.Items.AddRange(new object[] {
            "ничего",
            "7",
            "8",
            "9",
            "10",
            "J",
            "Q",
            "K",
            "A"});
			this.cbCardCombo.Location = new System.Drawing.Point(89, 16);
			this.cbCardCombo.Name = "cbCardCombo";
			this.cbCardCombo.Size = new System.Drawing.Size(61, 21);
			this.cbCardCombo.TabIndex = 1;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(6, 17);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(82, 13);
			this.label26.TabIndex = 0;
			this.label26.Text = "Что подбирать";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.btnCraftBuyBooster);
			this.groupBox4.Controls.Add(this.prCraftBuyBooster);
			this.groupBox4.Controls.Add(this.nCrafrCount);
			this.groupBox4.Controls.Add(this.label19);
			this.groupBox4.Location = new System.Drawing.Point(158, 128);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(140, 86);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "покупка ЗШ у барыги";
			// 
			// btnCraftBuyBooster
			// 
			this.btnCraftBuyBooster.Location = new System.Drawing.Point(9, 59);
			this.btnCraftBuyBooster.Name = "btnCraftBuyBooster";
			this.btnCraftBuyBooster.Size = new System.Drawing.Size(75, 23);
			this.btnCraftBuyBooster.TabIndex = 3;
			this.btnCraftBuyBooster.Text = "Начать";
			this.btnCraftBuyBooster.UseVisualStyleBackColor = true;
			this.btnCraftBuyBooster.Click += new System.EventHandler(this.btnCraftBuyBooster_Click);
			// 
			// nCrafrCount
			// 
			this.nCrafrCount.Location = new System.Drawing.Point(83, 23);
			this.nCrafrCount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nCrafrCount.Name = "nCrafrCount";
			this.nCrafrCount.Size = new System.Drawing.Size(53, 20);
			this.nCrafrCount.TabIndex = 1;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(6, 25);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(71, 13);
			this.label19.TabIndex = 0;
			this.label19.Text = "Сколько раз";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.progressBarCollide);
			this.groupBox3.Controls.Add(this.btnCollide);
			this.groupBox3.Controls.Add(this.nCollideCount);
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.txtCollideUID);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Location = new System.Drawing.Point(158, 10);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(140, 112);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Наезды на терпилу";
			// 
			// btnCollide
			// 
			this.btnCollide.Location = new System.Drawing.Point(9, 79);
			this.btnCollide.Name = "btnCollide";
			this.btnCollide.Size = new System.Drawing.Size(75, 23);
			this.btnCollide.TabIndex = 4;
			this.btnCollide.Text = "Начать";
			this.btnCollide.UseVisualStyleBackColor = true;
			this.btnCollide.Click += new System.EventHandler(this.btnCollide_Click);
			// 
			// nCollideCount
			// 
			this.nCollideCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nCollideCount.Location = new System.Drawing.Point(83, 40);
			this.nCollideCount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nCollideCount.Name = "nCollideCount";
			this.nCollideCount.Size = new System.Drawing.Size(53, 20);
			this.nCollideCount.TabIndex = 3;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 42);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(71, 13);
			this.label17.TabIndex = 2;
			this.label17.Text = "Сколько раз";
			// 
			// txtCollideUID
			// 
			this.txtCollideUID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCollideUID.Location = new System.Drawing.Point(83, 17);
			this.txtCollideUID.Name = "txtCollideUID";
			this.txtCollideUID.Size = new System.Drawing.Size(53, 20);
			this.txtCollideUID.TabIndex = 1;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(6, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(64, 13);
			this.label16.TabIndex = 0;
			this.label16.Text = "ID терпилы";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.progressBarExpectorate);
			this.groupBox2.Controls.Add(this.btnExpectorate);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.txtUIDList);
			this.groupBox2.Location = new System.Drawing.Point(10, 10);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(142, 204);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "харчки в баланду";
			// 
			// btnExpectorate
			// 
			this.btnExpectorate.Location = new System.Drawing.Point(6, 177);
			this.btnExpectorate.Name = "btnExpectorate";
			this.btnExpectorate.Size = new System.Drawing.Size(75, 23);
			this.btnExpectorate.TabIndex = 2;
			this.btnExpectorate.Text = "Начать";
			this.btnExpectorate.UseVisualStyleBackColor = true;
			this.btnExpectorate.Click += new System.EventHandler(this.btnExpectorate_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Список ID";
			// 
			// txtUIDList
			// 
			this.txtUIDList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUIDList.Location = new System.Drawing.Point(6, 36);
			this.txtUIDList.Multiline = true;
			this.txtUIDList.Name = "txtUIDList";
			this.txtUIDList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtUIDList.Size = new System.Drawing.Size(130, 126);
			this.txtUIDList.TabIndex = 0;
			// 
			// tabPage7
			// 
			this.tabPage7.AutoScroll = true;
			this.tabPage7.Controls.Add(this.lblCraftCoolnes);
			this.tabPage7.Controls.Add(this.btnLoadCraftSlots);
			this.tabPage7.Controls.Add(this.groupBox10);
			this.tabPage7.Controls.Add(this.btnSaveCraftSlots);
			this.tabPage7.Controls.Add(this.btnDelCraftSlotItem);
			this.tabPage7.Controls.Add(this.btnAddCraftSlotItem);
			this.tabPage7.Controls.Add(this.lstPlayerCraft);
			this.tabPage7.Controls.Add(this.lstSlotItems);
			this.tabPage7.Controls.Add(this.cbCraftZones);
			this.tabPage7.Controls.Add(this.label36);
			this.tabPage7.Location = new System.Drawing.Point(4, 22);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Size = new System.Drawing.Size(642, 553);
			this.tabPage7.TabIndex = 6;
			this.tabPage7.Text = "ЗШ";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// lblCraftCoolnes
			// 
			this.lblCraftCoolnes.AutoSize = true;
			this.lblCraftCoolnes.Location = new System.Drawing.Point(8, 284);
			this.lblCraftCoolnes.Name = "lblCraftCoolnes";
			this.lblCraftCoolnes.Size = new System.Drawing.Size(41, 13);
			this.lblCraftCoolnes.TabIndex = 9;
			this.lblCraftCoolnes.Text = "label37";
			// 
			// btnLoadCraftSlots
			// 
			this.btnLoadCraftSlots.Location = new System.Drawing.Point(11, 327);
			this.btnLoadCraftSlots.Name = "btnLoadCraftSlots";
			this.btnLoadCraftSlots.Size = new System.Drawing.Size(136, 23);
			this.btnLoadCraftSlots.TabIndex = 8;
			this.btnLoadCraftSlots.Text = "Загрузить из тюряги";
			this.btnLoadCraftSlots.UseVisualStyleBackColor = true;
			this.btnLoadCraftSlots.Click += new System.EventHandler(this.btnLoadCraftSlots_Click);
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.btnDelCraftSlotProfile);
			this.groupBox10.Controls.Add(this.btnSaveCraftSlotProfile);
			this.groupBox10.Controls.Add(this.btnLoadCraftSlotProfile);
			this.groupBox10.Controls.Add(this.cbCraftSlotsProfiles);
			this.groupBox10.Location = new System.Drawing.Point(153, 303);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(255, 80);
			this.groupBox10.TabIndex = 7;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "профили";
			// 
			// btnDelCraftSlotProfile
			// 
			this.btnDelCraftSlotProfile.Location = new System.Drawing.Point(171, 46);
			this.btnDelCraftSlotProfile.Name = "btnDelCraftSlotProfile";
			this.btnDelCraftSlotProfile.Size = new System.Drawing.Size(75, 23);
			this.btnDelCraftSlotProfile.TabIndex = 3;
			this.btnDelCraftSlotProfile.Text = "Удалить";
			this.btnDelCraftSlotProfile.UseVisualStyleBackColor = true;
			this.btnDelCraftSlotProfile.Click += new System.EventHandler(this.btnDelCraftSlotProfile_Click);
			// 
			// btnSaveCraftSlotProfile
			// 
			this.btnSaveCraftSlotProfile.Location = new System.Drawing.Point(90, 46);
			this.btnSaveCraftSlotProfile.Name = "btnSaveCraftSlotProfile";
			this.btnSaveCraftSlotProfile.Size = new System.Drawing.Size(75, 23);
			this.btnSaveCraftSlotProfile.TabIndex = 2;
			this.btnSaveCraftSlotProfile.Text = "Сохранить";
			this.btnSaveCraftSlotProfile.UseVisualStyleBackColor = true;
			this.btnSaveCraftSlotProfile.Click += new System.EventHandler(this.btnSaveCraftSlotProfile_Click);
			// 
			// btnLoadCraftSlotProfile
			// 
			this.btnLoadCraftSlotProfile.Location = new System.Drawing.Point(9, 46);
			this.btnLoadCraftSlotProfile.Name = "btnLoadCraftSlotProfile";
			this.btnLoadCraftSlotProfile.Size = new System.Drawing.Size(75, 23);
			this.btnLoadCraftSlotProfile.TabIndex = 1;
			this.btnLoadCraftSlotProfile.Text = "Загрузить";
			this.btnLoadCraftSlotProfile.UseVisualStyleBackColor = true;
			this.btnLoadCraftSlotProfile.Click += new System.EventHandler(this.btnLoadCraftSlotProfile_Click);
			// 
			// cbCraftSlotsProfiles
			// 
			this.cbCraftSlotsProfiles.FormattingEnabled = true;
			this.cbCraftSlotsProfiles.Location = new System.Drawing.Point(9, 19);
			this.cbCraftSlotsProfiles.Name = "cbCraftSlotsProfiles";
			this.cbCraftSlotsProfiles.Size = new System.Drawing.Size(237, 21);
			this.cbCraftSlotsProfiles.TabIndex = 0;
			// 
			// btnSaveCraftSlots
			// 
			this.btnSaveCraftSlots.Location = new System.Drawing.Point(11, 303);
			this.btnSaveCraftSlots.Name = "btnSaveCraftSlots";
			this.btnSaveCraftSlots.Size = new System.Drawing.Size(136, 23);
			this.btnSaveCraftSlots.TabIndex = 6;
			this.btnSaveCraftSlots.Text = "Сохранить в тюряге";
			this.btnSaveCraftSlots.UseVisualStyleBackColor = true;
			this.btnSaveCraftSlots.Click += new System.EventHandler(this.btnSaveCraftSlots_Click);
			// 
			// btnDelCraftSlotItem
			// 
			this.btnDelCraftSlotItem.Location = new System.Drawing.Point(251, 61);
			this.btnDelCraftSlotItem.Name = "btnDelCraftSlotItem";
			this.btnDelCraftSlotItem.Size = new System.Drawing.Size(32, 23);
			this.btnDelCraftSlotItem.TabIndex = 5;
			this.btnDelCraftSlotItem.Text = ">>";
			this.btnDelCraftSlotItem.UseVisualStyleBackColor = true;
			this.btnDelCraftSlotItem.Click += new System.EventHandler(this.btnDelCraftSlotItem_Click);
			// 
			// btnAddCraftSlotItem
			// 
			this.btnAddCraftSlotItem.Location = new System.Drawing.Point(251, 36);
			this.btnAddCraftSlotItem.Name = "btnAddCraftSlotItem";
			this.btnAddCraftSlotItem.Size = new System.Drawing.Size(32, 23);
			this.btnAddCraftSlotItem.TabIndex = 4;
			this.btnAddCraftSlotItem.Text = "<<";
			this.btnAddCraftSlotItem.UseVisualStyleBackColor = true;
			this.btnAddCraftSlotItem.Click += new System.EventHandler(this.btnAddCraftSlotItem_Click);
			// 
			// lstPlayerCraft
			// 
			this.lstPlayerCraft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader27,
            this.columnHeader28});
			this.lstPlayerCraft.FullRowSelect = true;
			this.lstPlayerCraft.HideSelection = false;
			this.lstPlayerCraft.Location = new System.Drawing.Point(289, 9);
			this.lstPlayerCraft.MultiSelect = false;
			this.lstPlayerCraft.Name = "lstPlayerCraft";
			this.lstPlayerCraft.ShowItemToolTips = true;
			this.lstPlayerCraft.Size = new System.Drawing.Size(278, 268);
			this.lstPlayerCraft.TabIndex = 3;
			this.lstPlayerCraft.UseCompatibleStateImageBehavior = false;
			this.lstPlayerCraft.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader27
			// 
			this.columnHeader27.Text = "";
			this.columnHeader27.Width = 180;
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "шт.";
			this.columnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lstSlotItems
			// 
			this.lstSlotItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader25,
            this.columnHeader26});
			this.lstSlotItems.FullRowSelect = true;
			this.lstSlotItems.HideSelection = false;
			this.lstSlotItems.Location = new System.Drawing.Point(11, 36);
			this.lstSlotItems.MultiSelect = false;
			this.lstSlotItems.Name = "lstSlotItems";
			this.lstSlotItems.ShowItemToolTips = true;
			this.lstSlotItems.Size = new System.Drawing.Size(234, 241);
			this.lstSlotItems.TabIndex = 2;
			this.lstSlotItems.UseCompatibleStateImageBehavior = false;
			this.lstSlotItems.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "#";
			this.columnHeader25.Width = 40;
			// 
			// columnHeader26
			// 
			this.columnHeader26.Text = "";
			this.columnHeader26.Width = 180;
			// 
			// cbCraftZones
			// 
			this.cbCraftZones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCraftZones.FormattingEnabled = true;
			this.cbCraftZones.Location = new System.Drawing.Point(48, 8);
			this.cbCraftZones.Name = "cbCraftZones";
			this.cbCraftZones.Size = new System.Drawing.Size(197, 21);
			this.cbCraftZones.TabIndex = 1;
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(8, 12);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(34, 13);
			this.label36.TabIndex = 0;
			this.label36.Text = "Зоны";
			// 
			// tabPage8
			// 
			this.tabPage8.AutoScroll = true;
			this.tabPage8.Controls.Add(this.chkChestRaceEnergy);
			this.tabPage8.Controls.Add(this.lblEnergy);
			this.tabPage8.Controls.Add(this.label103);
			this.tabPage8.Controls.Add(this.chkClaimChestRace);
			this.tabPage8.Controls.Add(this.chkDoNotStartIfDamageNeed);
			this.tabPage8.Controls.Add(this.txtSendItemsTo);
			this.tabPage8.Controls.Add(this.chkDoMissionsOnlyGood);
			this.tabPage8.Controls.Add(this.cbChestRaceBoss);
			this.tabPage8.Controls.Add(this.chkChestRaceStartBoss);
			this.tabPage8.Controls.Add(this.chkChestRaceCollectProfit);
			this.tabPage8.Controls.Add(this.chkDoMissionAsNormal);
			this.tabPage8.Controls.Add(this.chkDoAskHelpInBattle);
			this.tabPage8.Controls.Add(this.chkSendItems);
			this.tabPage8.Controls.Add(this.chkDoAskItems);
			this.tabPage8.Controls.Add(this.chkDoCollide);
			this.tabPage8.Controls.Add(this.cbChestRaceHit);
			this.tabPage8.Controls.Add(this.chkDoDamage);
			this.tabPage8.Controls.Add(this.chkDoNotStartIfVote2);
			this.tabPage8.Controls.Add(this.btnPuyEnergy1);
			this.tabPage8.Controls.Add(this.lblChestRaceStatus);
			this.tabPage8.Controls.Add(this.label47);
			this.tabPage8.Controls.Add(this.nInChestRacePeriod);
			this.tabPage8.Controls.Add(this.label46);
			this.tabPage8.Controls.Add(this.lblNextCheck);
			this.tabPage8.Controls.Add(this.lblTimeBeforeProfit);
			this.tabPage8.Controls.Add(this.chkStartRaceBeforeProfit);
			this.tabPage8.Controls.Add(this.label43);
			this.tabPage8.Controls.Add(this.nOpponentProcente);
			this.tabPage8.Controls.Add(this.chkChestRacePuyEnergy);
			this.tabPage8.Controls.Add(this.label42);
			this.tabPage8.Controls.Add(this.nMinEnergy);
			this.tabPage8.Controls.Add(this.label41);
			this.tabPage8.Controls.Add(this.chkDoNotCompleteCity);
			this.tabPage8.Controls.Add(this.lstChestRaceRejectCities);
			this.tabPage8.Controls.Add(this.label40);
			this.tabPage8.Controls.Add(this.lblChestRaceEndTime);
			this.tabPage8.Controls.Add(this.label39);
			this.tabPage8.Controls.Add(this.nCheckedRacePeriod);
			this.tabPage8.Controls.Add(this.chkDoChestRace);
			this.tabPage8.Controls.Add(this.btnDoChestRace);
			this.tabPage8.Controls.Add(this.btnChestRaceClaim);
			this.tabPage8.Controls.Add(this.btnChestRaceStart);
			this.tabPage8.Controls.Add(this.lblChestAcceptTime);
			this.tabPage8.Controls.Add(this.lblChestAssignTime);
			this.tabPage8.Controls.Add(this.lblWinsCount);
			this.tabPage8.Controls.Add(this.lblCRLevel);
			this.tabPage8.Controls.Add(this.lblTodayWinsCount);
			this.tabPage8.Controls.Add(this.listChestRaceOpponents);
			this.tabPage8.Controls.Add(this.label38);
			this.tabPage8.Controls.Add(this.label37);
			this.tabPage8.Controls.Add(this.listChestRaceTask);
			this.tabPage8.Controls.Add(this.btnChestRaceRefresh);
			this.tabPage8.Location = new System.Drawing.Point(4, 22);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(642, 553);
			this.tabPage8.TabIndex = 7;
			this.tabPage8.Text = "Зарубы";
			this.tabPage8.UseVisualStyleBackColor = true;
			// 
			// chkChestRaceEnergy
			// 
			this.chkChestRaceEnergy.AutoSize = true;
			this.chkChestRaceEnergy.Location = new System.Drawing.Point(371, 311);
			this.chkChestRaceEnergy.Name = "chkChestRaceEnergy";
			this.chkChestRaceEnergy.Size = new System.Drawing.Size(111, 17);
			this.chkChestRaceEnergy.TabIndex = 55;
			this.chkChestRaceEnergy.Text = "тратить энергию";
			this.chkChestRaceEnergy.UseVisualStyleBackColor = true;
			// 
			// lblEnergy
			// 
			this.lblEnergy.AutoSize = true;
			this.lblEnergy.Location = new System.Drawing.Point(580, 316);
			this.lblEnergy.Name = "lblEnergy";
			this.lblEnergy.Size = new System.Drawing.Size(47, 13);
			this.lblEnergy.TabIndex = 54;
			this.lblEnergy.Text = "label104";
			// 
			// label103
			// 
			this.label103.AutoSize = true;
			this.label103.Location = new System.Drawing.Point(522, 316);
			this.label103.Name = "label103";
			this.label103.Size = new System.Drawing.Size(52, 13);
			this.label103.TabIndex = 53;
			this.label103.Text = "Энергия:";
			// 
			// chkClaimChestRace
			// 
			this.chkClaimChestRace.AutoSize = true;
			this.chkClaimChestRace.Location = new System.Drawing.Point(285, 511);
			this.chkClaimChestRace.Name = "chkClaimChestRace";
			this.chkClaimChestRace.Size = new System.Drawing.Size(147, 17);
			this.chkClaimChestRace.TabIndex = 52;
			this.chkClaimChestRace.Text = "собирать приз за заруб";
			this.chkClaimChestRace.UseVisualStyleBackColor = true;
			// 
			// chkDoNotStartIfDamageNeed
			// 
			this.chkDoNotStartIfDamageNeed.AutoSize = true;
			this.chkDoNotStartIfDamageNeed.Location = new System.Drawing.Point(285, 496);
			this.chkDoNotStartIfDamageNeed.Name = "chkDoNotStartIfDamageNeed";
			this.chkDoNotStartIfDamageNeed.Size = new System.Drawing.Size(228, 17);
			this.chkDoNotStartIfDamageNeed.TabIndex = 51;
			this.chkDoNotStartIfDamageNeed.Text = "не начинать заруб с нанесением урона.";
			this.chkDoNotStartIfDamageNeed.UseVisualStyleBackColor = true;
			// 
			// txtSendItemsTo
			// 
			this.txtSendItemsTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSendItemsTo.Location = new System.Drawing.Point(502, 267);
			this.txtSendItemsTo.Name = "txtSendItemsTo";
			this.txtSendItemsTo.Size = new System.Drawing.Size(100, 20);
			this.txtSendItemsTo.TabIndex = 50;
			// 
			// chkDoMissionsOnlyGood
			// 
			this.chkDoMissionsOnlyGood.AutoSize = true;
			this.chkDoMissionsOnlyGood.Location = new System.Drawing.Point(285, 480);
			this.chkDoMissionsOnlyGood.Name = "chkDoMissionsOnlyGood";
			this.chkDoMissionsOnlyGood.Size = new System.Drawing.Size(260, 17);
			this.chkDoMissionsOnlyGood.TabIndex = 49;
			this.chkDoMissionsOnlyGood.Text = "вне заруба проходить только \"хорошие\" зоны";
			this.chkDoMissionsOnlyGood.UseVisualStyleBackColor = true;
			// 
			// cbChestRaceBoss
			// 
			this.cbChestRaceBoss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChestRaceBoss.FormattingEnabled = true;
			this.cbChestRaceBoss.Location = new System.Drawing.Point(488, 423);
			this.cbChestRaceBoss.Name = "cbChestRaceBoss";
			this.cbChestRaceBoss.Size = new System.Drawing.Size(121, 21);
			this.cbChestRaceBoss.TabIndex = 48;
			// 
			// chkChestRaceStartBoss
			// 
			this.chkChestRaceStartBoss.AutoSize = true;
			this.chkChestRaceStartBoss.Location = new System.Drawing.Point(285, 426);
			this.chkChestRaceStartBoss.Name = "chkChestRaceStartBoss";
			this.chkChestRaceStartBoss.Size = new System.Drawing.Size(198, 17);
			this.chkChestRaceStartBoss.TabIndex = 47;
			this.chkChestRaceStartBoss.Text = "для нанесения урона нападать на";
			this.chkChestRaceStartBoss.UseVisualStyleBackColor = true;
			// 
			// chkChestRaceCollectProfit
			// 
			this.chkChestRaceCollectProfit.AutoSize = true;
			this.chkChestRaceCollectProfit.Location = new System.Drawing.Point(371, 296);
			this.chkChestRaceCollectProfit.Name = "chkChestRaceCollectProfit";
			this.chkChestRaceCollectProfit.Size = new System.Drawing.Size(120, 17);
			this.chkChestRaceCollectProfit.TabIndex = 46;
			this.chkChestRaceCollectProfit.Text = "собирать прибыль";
			this.chkChestRaceCollectProfit.UseVisualStyleBackColor = true;
			// 
			// chkDoMissionAsNormal
			// 
			this.chkDoMissionAsNormal.AutoSize = true;
			this.chkDoMissionAsNormal.Location = new System.Drawing.Point(285, 465);
			this.chkDoMissionAsNormal.Name = "chkDoMissionAsNormal";
			this.chkDoMissionAsNormal.Size = new System.Drawing.Size(351, 17);
			this.chkDoMissionAsNormal.TabIndex = 45;
			this.chkDoMissionAsNormal.Text = "вне заруба проходить зоны, как указано в закладке \"Ресурсы\"";
			this.chkDoMissionAsNormal.UseVisualStyleBackColor = true;
			// 
			// chkDoAskHelpInBattle
			// 
			this.chkDoAskHelpInBattle.AutoSize = true;
			this.chkDoAskHelpInBattle.Location = new System.Drawing.Point(371, 282);
			this.chkDoAskHelpInBattle.Name = "chkDoAskHelpInBattle";
			this.chkDoAskHelpInBattle.Size = new System.Drawing.Size(143, 17);
			this.chkDoAskHelpInBattle.TabIndex = 44;
			this.chkDoAskHelpInBattle.Text = "просить помощи в бою";
			this.chkDoAskHelpInBattle.UseVisualStyleBackColor = true;
			// 
			// chkSendItems
			// 
			this.chkSendItems.AutoSize = true;
			this.chkSendItems.Location = new System.Drawing.Point(371, 268);
			this.chkSendItems.Name = "chkSendItems";
			this.chkSendItems.Size = new System.Drawing.Size(135, 17);
			this.chkSendItems.TabIndex = 43;
			this.chkSendItems.Text = "отправлять нычки, id:";
			this.chkSendItems.UseVisualStyleBackColor = true;
			// 
			// chkDoAskItems
			// 
			this.chkDoAskItems.AutoSize = true;
			this.chkDoAskItems.Location = new System.Drawing.Point(371, 254);
			this.chkDoAskItems.Name = "chkDoAskItems";
			this.chkDoAskItems.Size = new System.Drawing.Size(151, 17);
			this.chkDoAskItems.TabIndex = 42;
			this.chkDoAskItems.Text = "просить прислать нычки";
			this.chkDoAskItems.UseVisualStyleBackColor = true;
			// 
			// chkDoCollide
			// 
			this.chkDoCollide.AutoSize = true;
			this.chkDoCollide.Location = new System.Drawing.Point(371, 240);
			this.chkDoCollide.Name = "chkDoCollide";
			this.chkDoCollide.Size = new System.Drawing.Size(137, 17);
			this.chkDoCollide.TabIndex = 41;
			this.chkDoCollide.Text = "наезжать на корешей";
			this.chkDoCollide.UseVisualStyleBackColor = true;
			// 
			// cbChestRaceHit
			// 
			this.cbChestRaceHit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChestRaceHit.FormattingEnabled = true;
			this.cbChestRaceHit.Items.AddRange(new object[] {
            "глаз",
            "ухо",
            "солнышко",
            "пах",
            "финка",
            "самопал",
            "яд"});
			this.cbChestRaceHit.Location = new System.Drawing.Point(439, 444);
			this.cbChestRaceHit.Name = "cbChestRaceHit";
			this.cbChestRaceHit.Size = new System.Drawing.Size(121, 21);
			this.cbChestRaceHit.TabIndex = 40;
			// 
			// chkDoDamage
			// 
			this.chkDoDamage.AutoSize = true;
			this.chkDoDamage.Location = new System.Drawing.Point(285, 447);
			this.chkDoDamage.Name = "chkDoDamage";
			this.chkDoDamage.Size = new System.Drawing.Size(139, 17);
			this.chkDoDamage.TabIndex = 39;
			this.chkDoDamage.Text = "наносить урон ударом";
			this.chkDoDamage.UseVisualStyleBackColor = true;
			// 
			// chkDoNotStartIfVote2
			// 
			this.chkDoNotStartIfVote2.AutoSize = true;
			this.chkDoNotStartIfVote2.Location = new System.Drawing.Point(285, 412);
			this.chkDoNotStartIfVote2.Name = "chkDoNotStartIfVote2";
			this.chkDoNotStartIfVote2.Size = new System.Drawing.Size(179, 17);
			this.chkDoNotStartIfVote2.TabIndex = 38;
			this.chkDoNotStartIfVote2.Text = "не начинать заруб с харчками";
			this.chkDoNotStartIfVote2.UseVisualStyleBackColor = true;
			// 
			// btnPuyEnergy1
			// 
			this.btnPuyEnergy1.Location = new System.Drawing.Point(566, 290);
			this.btnPuyEnergy1.Name = "btnPuyEnergy1";
			this.btnPuyEnergy1.Size = new System.Drawing.Size(71, 23);
			this.btnPuyEnergy1.TabIndex = 37;
			this.btnPuyEnergy1.Text = "Чифирнуть";
			this.btnPuyEnergy1.UseVisualStyleBackColor = true;
			this.btnPuyEnergy1.Click += new System.EventHandler(this.btnPuyEnergy_Click);
			// 
			// lblChestRaceStatus
			// 
			this.lblChestRaceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblChestRaceStatus.ForeColor = System.Drawing.Color.RoyalBlue;
			this.lblChestRaceStatus.Location = new System.Drawing.Point(370, 188);
			this.lblChestRaceStatus.Name = "lblChestRaceStatus";
			this.lblChestRaceStatus.Size = new System.Drawing.Size(263, 50);
			this.lblChestRaceStatus.TabIndex = 36;
			this.lblChestRaceStatus.Text = "                ";
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(590, 397);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(25, 13);
			this.label47.TabIndex = 35;
			this.label47.Text = "сек";
			// 
			// nInChestRacePeriod
			// 
			this.nInChestRacePeriod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nInChestRacePeriod.Location = new System.Drawing.Point(546, 395);
			this.nInChestRacePeriod.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.nInChestRacePeriod.Name = "nInChestRacePeriod";
			this.nInChestRacePeriod.Size = new System.Drawing.Size(46, 20);
			this.nInChestRacePeriod.TabIndex = 34;
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.Location = new System.Drawing.Point(285, 397);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(256, 13);
			this.label46.TabIndex = 33;
			this.label46.Text = "во время выполнения заруба проверять каждые";
			// 
			// lblNextCheck
			// 
			this.lblNextCheck.AutoSize = true;
			this.lblNextCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblNextCheck.ForeColor = System.Drawing.Color.SeaGreen;
			this.lblNextCheck.Location = new System.Drawing.Point(370, 167);
			this.lblNextCheck.Name = "lblNextCheck";
			this.lblNextCheck.Size = new System.Drawing.Size(89, 16);
			this.lblNextCheck.TabIndex = 32;
			this.lblNextCheck.Text = "-                   ";
			// 
			// lblTimeBeforeProfit
			// 
			this.lblTimeBeforeProfit.AutoSize = true;
			this.lblTimeBeforeProfit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblTimeBeforeProfit.ForeColor = System.Drawing.Color.SeaGreen;
			this.lblTimeBeforeProfit.Location = new System.Drawing.Point(370, 147);
			this.lblTimeBeforeProfit.Name = "lblTimeBeforeProfit";
			this.lblTimeBeforeProfit.Size = new System.Drawing.Size(69, 16);
			this.lblTimeBeforeProfit.TabIndex = 28;
			this.lblTimeBeforeProfit.Text = "-              ";
			// 
			// chkStartRaceBeforeProfit
			// 
			this.chkStartRaceBeforeProfit.AutoSize = true;
			this.chkStartRaceBeforeProfit.Location = new System.Drawing.Point(285, 383);
			this.chkStartRaceBeforeProfit.Name = "chkStartRaceBeforeProfit";
			this.chkStartRaceBeforeProfit.Size = new System.Drawing.Size(263, 17);
			this.chkStartRaceBeforeProfit.TabIndex = 27;
			this.chkStartRaceBeforeProfit.Text = "начинать заруб только перед сбором прибыли";
			this.chkStartRaceBeforeProfit.UseVisualStyleBackColor = true;
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(606, 370);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(15, 13);
			this.label43.TabIndex = 26;
			this.label43.Text = "%";
			// 
			// nOpponentProcente
			// 
			this.nOpponentProcente.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nOpponentProcente.Location = new System.Drawing.Point(559, 368);
			this.nOpponentProcente.Name = "nOpponentProcente";
			this.nOpponentProcente.Size = new System.Drawing.Size(48, 20);
			this.nOpponentProcente.TabIndex = 25;
			// 
			// chkChestRacePuyEnergy
			// 
			this.chkChestRacePuyEnergy.AutoSize = true;
			this.chkChestRacePuyEnergy.Location = new System.Drawing.Point(285, 369);
			this.chkChestRacePuyEnergy.Name = "chkChestRacePuyEnergy";
			this.chkChestRacePuyEnergy.Size = new System.Drawing.Size(273, 17);
			this.chkChestRacePuyEnergy.TabIndex = 24;
			this.chkChestRacePuyEnergy.Text = "чифирнуть, если у одного из оппонентов больше";
			this.chkChestRacePuyEnergy.UseVisualStyleBackColor = true;
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(572, 351);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(56, 13);
			this.label42.TabIndex = 23;
			this.label42.Text = "уважения";
			// 
			// nMinEnergy
			// 
			this.nMinEnergy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nMinEnergy.Location = new System.Drawing.Point(521, 349);
			this.nMinEnergy.Name = "nMinEnergy";
			this.nMinEnergy.Size = new System.Drawing.Size(48, 20);
			this.nMinEnergy.TabIndex = 22;
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(283, 351);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(237, 13);
			this.label41.TabIndex = 21;
			this.label41.Text = "если в зарубе осталось набрать меньше чем";
			// 
			// chkDoNotCompleteCity
			// 
			this.chkDoNotCompleteCity.AutoSize = true;
			this.chkDoNotCompleteCity.Location = new System.Drawing.Point(285, 335);
			this.chkDoNotCompleteCity.Name = "chkDoNotCompleteCity";
			this.chkDoNotCompleteCity.Size = new System.Drawing.Size(198, 17);
			this.chkDoNotCompleteCity.TabIndex = 20;
			this.chkDoNotCompleteCity.Text = "не завершать прохождение зоны,";
			this.chkDoNotCompleteCity.UseVisualStyleBackColor = true;
			// 
			// lstChestRaceRejectCities
			// 
			this.lstChestRaceRejectCities.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lstChestRaceRejectCities.CheckBoxes = true;
			this.lstChestRaceRejectCities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader36});
			this.lstChestRaceRejectCities.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstChestRaceRejectCities.Location = new System.Drawing.Point(5, 363);
			this.lstChestRaceRejectCities.Name = "lstChestRaceRejectCities";
			this.lstChestRaceRejectCities.Size = new System.Drawing.Size(272, 186);
			this.lstChestRaceRejectCities.TabIndex = 19;
			this.lstChestRaceRejectCities.UseCompatibleStateImageBehavior = false;
			this.lstChestRaceRejectCities.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader36
			// 
			this.columnHeader36.Text = "зона";
			this.columnHeader36.Width = 235;
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(3, 342);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(274, 13);
			this.label40.TabIndex = 18;
			this.label40.Text = "отказываться от зарубов с заданиями в этих зонах:";
			// 
			// lblChestRaceEndTime
			// 
			this.lblChestRaceEndTime.AutoSize = true;
			this.lblChestRaceEndTime.Location = new System.Drawing.Point(115, 3);
			this.lblChestRaceEndTime.Name = "lblChestRaceEndTime";
			this.lblChestRaceEndTime.Size = new System.Drawing.Size(41, 13);
			this.lblChestRaceEndTime.TabIndex = 17;
			this.lblChestRaceEndTime.Text = "label40";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(162, 325);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(37, 13);
			this.label39.TabIndex = 16;
			this.label39.Text = "минут";
			// 
			// nCheckedRacePeriod
			// 
			this.nCheckedRacePeriod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nCheckedRacePeriod.Location = new System.Drawing.Point(110, 323);
			this.nCheckedRacePeriod.Name = "nCheckedRacePeriod";
			this.nCheckedRacePeriod.Size = new System.Drawing.Size(46, 20);
			this.nCheckedRacePeriod.TabIndex = 15;
			this.nCheckedRacePeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chkDoChestRace
			// 
			this.chkDoChestRace.AutoSize = true;
			this.chkDoChestRace.Location = new System.Drawing.Point(5, 324);
			this.chkDoChestRace.Name = "chkDoChestRace";
			this.chkDoChestRace.Size = new System.Drawing.Size(107, 17);
			this.chkDoChestRace.TabIndex = 14;
			this.chkDoChestRace.Text = "делать каждые ";
			this.chkDoChestRace.UseVisualStyleBackColor = true;
			// 
			// btnDoChestRace
			// 
			this.btnDoChestRace.Location = new System.Drawing.Point(202, 320);
			this.btnDoChestRace.Name = "btnDoChestRace";
			this.btnDoChestRace.Size = new System.Drawing.Size(75, 23);
			this.btnDoChestRace.TabIndex = 13;
			this.btnDoChestRace.Text = "Выполнить";
			this.btnDoChestRace.UseVisualStyleBackColor = true;
			this.btnDoChestRace.Click += new System.EventHandler(this.btnDoChestRace_Click);
			// 
			// btnChestRaceClaim
			// 
			this.btnChestRaceClaim.Location = new System.Drawing.Point(458, 3);
			this.btnChestRaceClaim.Name = "btnChestRaceClaim";
			this.btnChestRaceClaim.Size = new System.Drawing.Size(75, 23);
			this.btnChestRaceClaim.TabIndex = 12;
			this.btnChestRaceClaim.Text = "Получить";
			this.btnChestRaceClaim.UseVisualStyleBackColor = true;
			this.btnChestRaceClaim.Visible = false;
			this.btnChestRaceClaim.Click += new System.EventHandler(this.btnChestRaceClaim_Click);
			// 
			// btnChestRaceStart
			// 
			this.btnChestRaceStart.Location = new System.Drawing.Point(383, 3);
			this.btnChestRaceStart.Name = "btnChestRaceStart";
			this.btnChestRaceStart.Size = new System.Drawing.Size(75, 23);
			this.btnChestRaceStart.TabIndex = 11;
			this.btnChestRaceStart.Text = "Начать";
			this.btnChestRaceStart.UseVisualStyleBackColor = true;
			this.btnChestRaceStart.Click += new System.EventHandler(this.btnChestRaceStart_Click);
			// 
			// lblChestAcceptTime
			// 
			this.lblChestAcceptTime.AutoSize = true;
			this.lblChestAcceptTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblChestAcceptTime.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.lblChestAcceptTime.Location = new System.Drawing.Point(370, 123);
			this.lblChestAcceptTime.Name = "lblChestAcceptTime";
			this.lblChestAcceptTime.Size = new System.Drawing.Size(109, 16);
			this.lblChestAcceptTime.TabIndex = 9;
			this.lblChestAcceptTime.Text = "-                        ";
			// 
			// lblChestAssignTime
			// 
			this.lblChestAssignTime.AutoSize = true;
			this.lblChestAssignTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblChestAssignTime.ForeColor = System.Drawing.Color.MidnightBlue;
			this.lblChestAssignTime.Location = new System.Drawing.Point(370, 103);
			this.lblChestAssignTime.Name = "lblChestAssignTime";
			this.lblChestAssignTime.Size = new System.Drawing.Size(66, 16);
			this.lblChestAssignTime.TabIndex = 8;
			this.lblChestAssignTime.Text = "-                  ";
			// 
			// lblWinsCount
			// 
			this.lblWinsCount.AutoSize = true;
			this.lblWinsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblWinsCount.ForeColor = System.Drawing.Color.OliveDrab;
			this.lblWinsCount.Location = new System.Drawing.Point(370, 55);
			this.lblWinsCount.Name = "lblWinsCount";
			this.lblWinsCount.Size = new System.Drawing.Size(86, 15);
			this.lblWinsCount.TabIndex = 7;
			this.lblWinsCount.Text = "-                         ";
			// 
			// lblCRLevel
			// 
			this.lblCRLevel.AutoSize = true;
			this.lblCRLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblCRLevel.ForeColor = System.Drawing.Color.DeepSkyBlue;
			this.lblCRLevel.Location = new System.Drawing.Point(370, 75);
			this.lblCRLevel.Name = "lblCRLevel";
			this.lblCRLevel.Size = new System.Drawing.Size(104, 15);
			this.lblCRLevel.TabIndex = 6;
			this.lblCRLevel.Text = "-                               ";
			// 
			// lblTodayWinsCount
			// 
			this.lblTodayWinsCount.AutoSize = true;
			this.lblTodayWinsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblTodayWinsCount.ForeColor = System.Drawing.Color.DarkOliveGreen;
			this.lblTodayWinsCount.Location = new System.Drawing.Point(370, 35);
			this.lblTodayWinsCount.Name = "lblTodayWinsCount";
			this.lblTodayWinsCount.Size = new System.Drawing.Size(69, 16);
			this.lblTodayWinsCount.TabIndex = 5;
			this.lblTodayWinsCount.Text = "-              ";
			// 
			// listChestRaceOpponents
			// 
			this.listChestRaceOpponents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader35});
			this.listChestRaceOpponents.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listChestRaceOpponents.FullRowSelect = true;
			this.listChestRaceOpponents.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listChestRaceOpponents.Location = new System.Drawing.Point(0, 206);
			this.listChestRaceOpponents.Name = "listChestRaceOpponents";
			this.listChestRaceOpponents.ShowItemToolTips = true;
			this.listChestRaceOpponents.Size = new System.Drawing.Size(365, 109);
			this.listChestRaceOpponents.TabIndex = 4;
			this.listChestRaceOpponents.UseCompatibleStateImageBehavior = false;
			this.listChestRaceOpponents.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader31
			// 
			this.columnHeader31.Text = "";
			this.columnHeader31.Width = 125;
			// 
			// columnHeader32
			// 
			this.columnHeader32.Text = "";
			this.columnHeader32.Width = 116;
			// 
			// columnHeader33
			// 
			this.columnHeader33.Text = "";
			this.columnHeader33.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader35
			// 
			this.columnHeader35.Text = "wins";
			this.columnHeader35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader35.Width = 35;
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(3, 190);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(67, 13);
			this.label38.TabIndex = 3;
			this.label38.Text = "Оппоненты:";
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(3, 3);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(53, 13);
			this.label37.TabIndex = 2;
			this.label37.Text = "Задания:";
			// 
			// listChestRaceTask
			// 
			this.listChestRaceTask.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader29,
            this.columnHeader34,
            this.columnHeader30});
			this.listChestRaceTask.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listChestRaceTask.FullRowSelect = true;
			this.listChestRaceTask.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listChestRaceTask.Location = new System.Drawing.Point(0, 18);
			this.listChestRaceTask.Name = "listChestRaceTask";
			this.listChestRaceTask.ShowItemToolTips = true;
			this.listChestRaceTask.Size = new System.Drawing.Size(365, 166);
			this.listChestRaceTask.TabIndex = 1;
			this.listChestRaceTask.UseCompatibleStateImageBehavior = false;
			this.listChestRaceTask.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader29
			// 
			this.columnHeader29.Text = "";
			this.columnHeader29.Width = 220;
			// 
			// columnHeader34
			// 
			this.columnHeader34.Text = "";
			this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader30
			// 
			this.columnHeader30.Text = "";
			this.columnHeader30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnChestRaceRefresh
			// 
			this.btnChestRaceRefresh.Location = new System.Drawing.Point(562, 3);
			this.btnChestRaceRefresh.Name = "btnChestRaceRefresh";
			this.btnChestRaceRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnChestRaceRefresh.TabIndex = 0;
			this.btnChestRaceRefresh.Text = "Обновить";
			this.btnChestRaceRefresh.UseVisualStyleBackColor = true;
			this.btnChestRaceRefresh.Click += new System.EventHandler(this.btnChestRaceRefresh_Click);
			// 
			// tabPage9
            // 
			this.tabPage9.Controls.Add(this.chkCheckGuildWallInRaid);
			this.tabPage9.Controls.Add(this.chkCheckGuildWall);
			this.tabPage9.Controls.Add(this.btnCheckGuldmembersInGroup);
			this.tabPage9.Controls.Add(this.lblCheckGuildMemberName);
			this.tabPage9.Controls.Add(this.tabGuild);
			this.tabPage9.Controls.Add(this.btnRefreshGuildList);
			this.tabPage9.Controls.Add(this.txtGroupForGuildCheck);
			this.tabPage9.Controls.Add(this.label51);
			this.tabPage9.Location = new System.Drawing.Point(4, 22);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(642, 553);
			this.tabPage9.TabIndex = 8;
			this.tabPage9.Text = "Бригада";
			this.tabPage9.UseVisualStyleBackColor = true;
			// 
			// chkCheckGuildWallInRaid
			// 
			this.chkCheckGuildWallInRaid.AutoSize = true;
			this.chkCheckGuildWallInRaid.Location = new System.Drawing.Point(488, 2);
			this.chkCheckGuildWallInRaid.Name = "chkCheckGuildWallInRaid";
			this.chkCheckGuildWallInRaid.Size = new System.Drawing.Size(144, 17);
			this.chkCheckGuildWallInRaid.TabIndex = 8;
			this.chkCheckGuildWallInRaid.Text = "только во время рейда";
			this.chkCheckGuildWallInRaid.UseVisualStyleBackColor = true;
			// 
			// chkCheckGuildWall
			// 
			this.chkCheckGuildWall.AutoSize = true;
			this.chkCheckGuildWall.Location = new System.Drawing.Point(362, 2);
			this.chkCheckGuildWall.Name = "chkCheckGuildWall";
			this.chkCheckGuildWall.Size = new System.Drawing.Size(120, 17);
			this.chkCheckGuildWall.TabIndex = 7;
			this.chkCheckGuildWall.Text = "следить за стеной";
			this.chkCheckGuildWall.UseVisualStyleBackColor = true;
			// 
			// btnCheckGuldmembersInGroup
			// 
			this.btnCheckGuldmembersInGroup.Location = new System.Drawing.Point(278, 0);
			this.btnCheckGuldmembersInGroup.Name = "btnCheckGuldmembersInGroup";
			this.btnCheckGuldmembersInGroup.Size = new System.Drawing.Size(76, 20);
			this.btnCheckGuldmembersInGroup.TabIndex = 3;
			this.btnCheckGuldmembersInGroup.Text = "Проверить";
			this.btnCheckGuldmembersInGroup.UseVisualStyleBackColor = true;
			this.btnCheckGuldmembersInGroup.Click += new System.EventHandler(this.btnCheckGuldmembersInGroup_Click);
			// 
			// lblCheckGuildMemberName
			// 
			this.lblCheckGuildMemberName.AutoSize = true;
			this.lblCheckGuildMemberName.Location = new System.Drawing.Point(476, 4);
			this.lblCheckGuildMemberName.Name = "lblCheckGuildMemberName";
			this.lblCheckGuildMemberName.Size = new System.Drawing.Size(67, 13);
			this.lblCheckGuildMemberName.TabIndex = 6;
			this.lblCheckGuildMemberName.Text = "                    ";
			// 
			// tabGuild
			// 
			this.tabGuild.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabGuild.Controls.Add(this.tabPage10);
			this.tabGuild.Controls.Add(this.tabPage11);
			this.tabGuild.Controls.Add(this.tabPage13);
			this.tabGuild.Controls.Add(this.tabPage12);
			this.tabGuild.Location = new System.Drawing.Point(7, 29);
			this.tabGuild.Name = "tabGuild";
			this.tabGuild.SelectedIndex = 0;
			this.tabGuild.Size = new System.Drawing.Size(643, 532);
			this.tabGuild.TabIndex = 2;
			// 
			// tabPage10
			// 
			this.tabPage10.Controls.Add(this.chkAutoSyncDamage);
			this.tabPage10.Controls.Add(this.nLinesPerReportPage);
			this.tabPage10.Controls.Add(this.label110);
			this.tabPage10.Controls.Add(this.chkPublicInWall);
			this.tabPage10.Controls.Add(this.btnSyncGuildDamage);
			this.tabPage10.Controls.Add(this.chkPublicBadOnly);
			this.tabPage10.Controls.Add(this.txtDamageReportName);
			this.tabPage10.Controls.Add(this.lblDamageReportName);
			this.tabPage10.Controls.Add(this.label108);
			this.tabPage10.Controls.Add(this.nMinDamage);
			this.tabPage10.Controls.Add(this.label107);
			this.tabPage10.Controls.Add(this.txtSyncServer);
			this.tabPage10.Controls.Add(this.btnReportToGroup);
			this.tabPage10.Controls.Add(this.chkInfoFromDungeon);
			this.tabPage10.Controls.Add(this.btnGuildMembers);
			this.tabPage10.Controls.Add(this.lblTotalDailyGuildDamage);
			this.tabPage10.Controls.Add(this.btnGuildCheckReport);
			this.tabPage10.Controls.Add(this.label59);
			this.tabPage10.Controls.Add(this.label58);
			this.tabPage10.Controls.Add(this.nGuildCheckDays);
			this.tabPage10.Controls.Add(this.chkGuildCheck);
			this.tabPage10.Controls.Add(this.lstGuildList);
			this.tabPage10.Location = new System.Drawing.Point(4, 22);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage10.Size = new System.Drawing.Size(635, 506);
			this.tabPage10.TabIndex = 0;
			this.tabPage10.Text = "Состав";
			this.tabPage10.UseVisualStyleBackColor = true;
			// 
			// chkAutoSyncDamage
			// 
			this.chkAutoSyncDamage.AutoSize = true;
			this.chkAutoSyncDamage.Location = new System.Drawing.Point(389, 63);
			this.chkAutoSyncDamage.Name = "chkAutoSyncDamage";
			this.chkAutoSyncDamage.Size = new System.Drawing.Size(178, 17);
			this.chkAutoSyncDamage.TabIndex = 62;
			this.chkAutoSyncDamage.Text = "автоматически в конце рейда";
			this.chkAutoSyncDamage.UseVisualStyleBackColor = true;
			// 
			// nLinesPerReportPage
			// 
			this.nLinesPerReportPage.Location = new System.Drawing.Point(407, 40);
			this.nLinesPerReportPage.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.nLinesPerReportPage.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.nLinesPerReportPage.Name = "nLinesPerReportPage";
			this.nLinesPerReportPage.Size = new System.Drawing.Size(45, 20);
			this.nLinesPerReportPage.TabIndex = 61;
			this.nLinesPerReportPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nLinesPerReportPage.Value = new decimal(new int[] {
            45,
            0,
            0,
            0});
			// 
			// label110
			// 
			this.label110.AutoSize = true;
			this.label110.Location = new System.Drawing.Point(265, 42);
			this.label110.Name = "label110";
			this.label110.Size = new System.Drawing.Size(140, 13);
			this.label110.TabIndex = 60;
			this.label110.Text = "Строк на страницу отчета:";
			// 
			// chkPublicInWall
			// 
			this.chkPublicInWall.AutoSize = true;
			this.chkPublicInWall.Location = new System.Drawing.Point(389, 0);
			this.chkPublicInWall.Name = "chkPublicInWall";
			this.chkPublicInWall.Size = new System.Drawing.Size(69, 17);
			this.chkPublicInWall.TabIndex = 59;
			this.chkPublicInWall.Text = "на стену";
			this.chkPublicInWall.UseVisualStyleBackColor = true;
			// 
			// btnSyncGuildDamage
			// 
			this.btnSyncGuildDamage.Location = new System.Drawing.Point(262, 60);
			this.btnSyncGuildDamage.Name = "btnSyncGuildDamage";
			this.btnSyncGuildDamage.Size = new System.Drawing.Size(121, 20);
			this.btnSyncGuildDamage.TabIndex = 58;
			this.btnSyncGuildDamage.Text = "Синхронизировать";
			this.btnSyncGuildDamage.UseVisualStyleBackColor = true;
			this.btnSyncGuildDamage.Click += new System.EventHandler(this.btnSyncGuildDamage_Click);
			// 
			// chkPublicBadOnly
			// 
			this.chkPublicBadOnly.AutoSize = true;
			this.chkPublicBadOnly.Location = new System.Drawing.Point(256, 0);
			this.chkPublicBadOnly.Name = "chkPublicBadOnly";
			this.chkPublicBadOnly.Size = new System.Drawing.Size(127, 17);
			this.chkPublicBadOnly.TabIndex = 57;
			this.chkPublicBadOnly.Text = "публиковать плохих";
			this.chkPublicBadOnly.UseVisualStyleBackColor = true;
			// 
			// txtDamageReportName
			// 
			this.txtDamageReportName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDamageReportName.Location = new System.Drawing.Point(441, 19);
			this.txtDamageReportName.Name = "txtDamageReportName";
			this.txtDamageReportName.Size = new System.Drawing.Size(109, 20);
			this.txtDamageReportName.TabIndex = 56;
			// 
			// lblDamageReportName
			// 
			this.lblDamageReportName.AutoSize = true;
			this.lblDamageReportName.Location = new System.Drawing.Point(403, 21);
			this.lblDamageReportName.Name = "lblDamageReportName";
			this.lblDamageReportName.Size = new System.Drawing.Size(39, 13);
			this.lblDamageReportName.TabIndex = 55;
			this.lblDamageReportName.Text = "Отчет:";
			// 
			// label108
			// 
			this.label108.AutoSize = true;
			this.label108.Location = new System.Drawing.Point(265, 21);
			this.label108.Name = "label108";
			this.label108.Size = new System.Drawing.Size(69, 13);
			this.label108.TabIndex = 54;
			this.label108.Text = "Минималка:";
			// 
			// nMinDamage
			// 
			this.nMinDamage.Location = new System.Drawing.Point(336, 19);
			this.nMinDamage.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.nMinDamage.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nMinDamage.Name = "nMinDamage";
			this.nMinDamage.Size = new System.Drawing.Size(65, 20);
			this.nMinDamage.TabIndex = 53;
			this.nMinDamage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nMinDamage.Value = new decimal(new int[] {
            40000,
            0,
            0,
            0});
			// 
			// label107
			// 
			this.label107.AutoSize = true;
			this.label107.Location = new System.Drawing.Point(3, 62);
			this.label107.Name = "label107";
			this.label107.Size = new System.Drawing.Size(127, 13);
			this.label107.TabIndex = 51;
			this.label107.Text = "Сервер синхронизации:";
			// 
			// txtSyncServer
			// 
			this.txtSyncServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSyncServer.Location = new System.Drawing.Point(131, 60);
			this.txtSyncServer.Name = "txtSyncServer";
			this.txtSyncServer.Size = new System.Drawing.Size(130, 20);
			this.txtSyncServer.TabIndex = 52;
			// 
			// btnReportToGroup
			// 
			this.btnReportToGroup.Location = new System.Drawing.Point(549, 17);
			this.btnReportToGroup.Name = "btnReportToGroup";
			this.btnReportToGroup.Size = new System.Drawing.Size(83, 23);
			this.btnReportToGroup.TabIndex = 15;
			this.btnReportToGroup.Text = "Публиковать";
			this.btnReportToGroup.UseVisualStyleBackColor = true;
			this.btnReportToGroup.Click += new System.EventHandler(this.btnReportToGroup_Click);
			// 
			// chkInfoFromDungeon
			// 
			this.chkInfoFromDungeon.AutoSize = true;
			this.chkInfoFromDungeon.Location = new System.Drawing.Point(114, 0);
			this.chkInfoFromDungeon.Name = "chkInfoFromDungeon";
			this.chkInfoFromDungeon.Size = new System.Drawing.Size(136, 17);
			this.chkInfoFromDungeon.TabIndex = 13;
			this.chkInfoFromDungeon.Text = "брать инфу из лагеря";
			this.chkInfoFromDungeon.UseVisualStyleBackColor = true;
			// 
			// btnGuildMembers
			// 
			this.btnGuildMembers.Location = new System.Drawing.Point(203, 17);
			this.btnGuildMembers.Name = "btnGuildMembers";
			this.btnGuildMembers.Size = new System.Drawing.Size(60, 23);
			this.btnGuildMembers.TabIndex = 11;
			this.btnGuildMembers.Text = "Состав";
			this.btnGuildMembers.UseVisualStyleBackColor = true;
			this.btnGuildMembers.Click += new System.EventHandler(this.btnGuildMembers_Click);
			// 
			// lblTotalDailyGuildDamage
			// 
			this.lblTotalDailyGuildDamage.AutoSize = true;
			this.lblTotalDailyGuildDamage.Location = new System.Drawing.Point(462, 2);
			this.lblTotalDailyGuildDamage.Name = "lblTotalDailyGuildDamage";
			this.lblTotalDailyGuildDamage.Size = new System.Drawing.Size(41, 13);
			this.lblTotalDailyGuildDamage.TabIndex = 10;
			this.lblTotalDailyGuildDamage.Text = "label60";
			// 
			// btnGuildCheckReport
			// 
			this.btnGuildCheckReport.Location = new System.Drawing.Point(144, 17);
			this.btnGuildCheckReport.Name = "btnGuildCheckReport";
			this.btnGuildCheckReport.Size = new System.Drawing.Size(60, 23);
			this.btnGuildCheckReport.TabIndex = 9;
			this.btnGuildCheckReport.Text = "Отчет";
			this.btnGuildCheckReport.UseVisualStyleBackColor = true;
			this.btnGuildCheckReport.Click += new System.EventHandler(this.btnGuildCheckReport_Click);
			// 
			// label59
			// 
			this.label59.AutoSize = true;
			this.label59.Location = new System.Drawing.Point(123, 21);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(22, 13);
			this.label59.TabIndex = 8;
			this.label59.Text = "дн.";
			// 
			// label58
			// 
			this.label58.AutoSize = true;
			this.label58.Location = new System.Drawing.Point(2, 21);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(74, 13);
			this.label58.TabIndex = 7;
			this.label58.Text = "сохранять за";
			// 
			// nGuildCheckDays
			// 
			this.nGuildCheckDays.Location = new System.Drawing.Point(78, 19);
			this.nGuildCheckDays.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.nGuildCheckDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nGuildCheckDays.Name = "nGuildCheckDays";
			this.nGuildCheckDays.Size = new System.Drawing.Size(42, 20);
			this.nGuildCheckDays.TabIndex = 6;
			this.nGuildCheckDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nGuildCheckDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// chkGuildCheck
			// 
			this.chkGuildCheck.AutoSize = true;
			this.chkGuildCheck.Location = new System.Drawing.Point(3, 0);
			this.chkGuildCheck.Name = "chkGuildCheck";
			this.chkGuildCheck.Size = new System.Drawing.Size(105, 17);
			this.chkGuildCheck.TabIndex = 1;
			this.chkGuildCheck.Text = "проверять урон";
			this.chkGuildCheck.UseVisualStyleBackColor = true;
			// 
			// lstGuildList
			// 
			this.lstGuildList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		}
	}
}
