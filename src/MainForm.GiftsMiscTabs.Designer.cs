using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BossManager
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set Maximum and Minimum before Value: 1000000 exceeds the default maximum of 100 and
        /// would throw.
        /// </summary>
        void InitializeComponentPart4()
        {
            this.btnTotalDamageReport.Text = "Отчет по всему урону";
            this.btnTotalDamageReport.UseVisualStyleBackColor = true;
            this.btnTotalDamageReport.Click += new System.EventHandler(this.btnTotalDamageReport_Click);
            // 
            // dtFirstDate
            // 
            this.dtFirstDate.Enabled = false;
            this.dtFirstDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFirstDate.Location = new System.Drawing.Point(522, 117);
            this.dtFirstDate.Name = "dtFirstDate";
            this.dtFirstDate.Size = new System.Drawing.Size(81, 20);
            this.dtFirstDate.TabIndex = 79;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label81.Location = new System.Drawing.Point(424, 121);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(80, 13);
            this.label81.TabIndex = 78;
            this.label81.Text = "есть данные с";
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label80.Location = new System.Drawing.Point(424, 95);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(95, 13);
            this.label80.TabIndex = 77;
            this.label80.Text = "проверять урон с";
            // 
            // dtScanDamageFrom
            // 
            this.dtScanDamageFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtScanDamageFrom.Location = new System.Drawing.Point(522, 92);
            this.dtScanDamageFrom.Name = "dtScanDamageFrom";
            this.dtScanDamageFrom.Size = new System.Drawing.Size(81, 20);
            this.dtScanDamageFrom.TabIndex = 76;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label79.Location = new System.Drawing.Point(309, 24);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(260, 13);
            this.label79.TabIndex = 75;
            this.label79.Text = "для определения новичков использовать список:";
            // 
            // btnScanForDamage
            // 
            this.btnScanForDamage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnScanForDamage.Location = new System.Drawing.Point(427, 148);
            this.btnScanForDamage.Name = "btnScanForDamage";
            this.btnScanForDamage.Size = new System.Drawing.Size(102, 23);
            this.btnScanForDamage.TabIndex = 74;
            this.btnScanForDamage.Text = "Просканировать";
            this.btnScanForDamage.UseVisualStyleBackColor = true;
            this.btnScanForDamage.Click += new System.EventHandler(this.btnScanForDamage_Click);
            // 
            // label70
            // 
            this.label70.ForeColor = System.Drawing.Color.Blue;
            this.label70.Location = new System.Drawing.Point(306, 67);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(120, 109);
            this.label70.TabIndex = 73;
            this.label70.Text = "Сохранение списка друзей нужно для того, чтобы при проверке друзей на \"халявность\"" +
    " не проверять новичков, которые еще не успели нанести урон.";
            // 
            // btnSaveFriendsList
            // 
            this.btnSaveFriendsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSaveFriendsList.Location = new System.Drawing.Point(309, 40);
            this.btnSaveFriendsList.Name = "btnSaveFriendsList";
            this.btnSaveFriendsList.Size = new System.Drawing.Size(117, 23);
            this.btnSaveFriendsList.TabIndex = 72;
            this.btnSaveFriendsList.Text = "Сохранить список";
            this.btnSaveFriendsList.UseVisualStyleBackColor = true;
            this.btnSaveFriendsList.Click += new System.EventHandler(this.btnSaveFriendsList_Click);
            // 
            // nActualDamage
            // 
            this.nActualDamage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nActualDamage.Location = new System.Drawing.Point(522, 72);
            this.nActualDamage.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nActualDamage.Name = "nActualDamage";
            this.nActualDamage.Size = new System.Drawing.Size(81, 20);
            this.nActualDamage.TabIndex = 67;
            this.nActualDamage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nActualDamage.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            // 
            // chkShowDamage
            // 
            this.chkShowDamage.AutoSize = true;
            this.chkShowDamage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowDamage.Location = new System.Drawing.Point(10, 3);
            this.chkShowDamage.Name = "chkShowDamage";
            this.chkShowDamage.Size = new System.Drawing.Size(164, 17);
            this.chkShowDamage.TabIndex = 65;
            this.chkShowDamage.Text = "считать и показывать урон";
            this.chkShowDamage.UseVisualStyleBackColor = true;
            // 
            // btnDamageReport
            // 
            this.btnDamageReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDamageReport.Location = new System.Drawing.Point(260, 0);
            this.btnDamageReport.Name = "btnDamageReport";
            this.btnDamageReport.Size = new System.Drawing.Size(74, 23);
            this.btnDamageReport.TabIndex = 64;
            this.btnDamageReport.Text = "Отчет";
            this.btnDamageReport.UseVisualStyleBackColor = true;
            this.btnDamageReport.Click += new System.EventHandler(this.btnDamageReport_Click);
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label71.Location = new System.Drawing.Point(424, 74);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(92, 13);
            this.label71.TabIndex = 66;
            this.label71.Text = "требуемый урон:";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label64.Location = new System.Drawing.Point(190, 173);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(31, 13);
            this.label64.TabIndex = 70;
            this.label64.Text = "дней";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.dtShowDate);
            this.groupBox14.Controls.Add(this.radioShowDate);
            this.groupBox14.Controls.Add(this.radioShowToday);
            this.groupBox14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox14.Location = new System.Drawing.Point(4, 25);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(164, 63);
            this.groupBox14.TabIndex = 66;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "показывать";
            // 
            // dtShowDate
            // 
            this.dtShowDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtShowDate.Location = new System.Drawing.Point(73, 36);
            this.dtShowDate.Name = "dtShowDate";
            this.dtShowDate.Size = new System.Drawing.Size(81, 20);
            this.dtShowDate.TabIndex = 2;
            // 
            // radioShowDate
            // 
            this.radioShowDate.AutoSize = true;
            this.radioShowDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioShowDate.Location = new System.Drawing.Point(6, 36);
            this.radioShowDate.Name = "radioShowDate";
            this.radioShowDate.Size = new System.Drawing.Size(65, 17);
            this.radioShowDate.TabIndex = 1;
            this.radioShowDate.TabStop = true;
            this.radioShowDate.Text = "за дату:";
            this.radioShowDate.UseVisualStyleBackColor = true;
            // 
            // radioShowToday
            // 
            this.radioShowToday.AutoSize = true;
            this.radioShowToday.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioShowToday.Location = new System.Drawing.Point(6, 17);
            this.radioShowToday.Name = "radioShowToday";
            this.radioShowToday.Size = new System.Drawing.Size(81, 17);
            this.radioShowToday.TabIndex = 0;
            this.radioShowToday.TabStop = true;
            this.radioShowToday.Text = "за сегодня";
            this.radioShowToday.UseVisualStyleBackColor = true;
            // 
            // btnDeleteActualUsersList
            // 
            this.btnDeleteActualUsersList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDeleteActualUsersList.Location = new System.Drawing.Point(517, 40);
            this.btnDeleteActualUsersList.Name = "btnDeleteActualUsersList";
            this.btnDeleteActualUsersList.Size = new System.Drawing.Size(102, 23);
            this.btnDeleteActualUsersList.TabIndex = 65;
            this.btnDeleteActualUsersList.Text = "Удалить список";
            this.btnDeleteActualUsersList.UseVisualStyleBackColor = true;
            this.btnDeleteActualUsersList.Click += new System.EventHandler(this.btnDeleteActualUsersList_Click);
            // 
            // nCutDays
            // 
            this.nCutDays.Location = new System.Drawing.Point(125, 171);
            this.nCutDays.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nCutDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nCutDays.Name = "nCutDays";
            this.nCutDays.Size = new System.Drawing.Size(59, 20);
            this.nCutDays.TabIndex = 69;
            this.nCutDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nCutDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnDamageSettings
            // 
            this.btnDamageSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDamageSettings.Location = new System.Drawing.Point(183, -1);
            this.btnDamageSettings.Name = "btnDamageSettings";
            this.btnDamageSettings.Size = new System.Drawing.Size(75, 23);
            this.btnDamageSettings.TabIndex = 63;
            this.btnDamageSettings.Text = "Показать";
            this.btnDamageSettings.UseVisualStyleBackColor = true;
            this.btnDamageSettings.Click += new System.EventHandler(this.btnDamageSettings_Click);
            // 
            // cbActualUsersList
            // 
            this.cbActualUsersList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActualUsersList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbActualUsersList.FormattingEnabled = true;
            this.cbActualUsersList.Location = new System.Drawing.Point(426, 41);
            this.cbActualUsersList.Name = "cbActualUsersList";
            this.cbActualUsersList.Size = new System.Drawing.Size(90, 21);
            this.cbActualUsersList.TabIndex = 64;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.dtTimeTo);
            this.groupBox13.Controls.Add(this.dtTimeFrom);
            this.groupBox13.Controls.Add(this.label68);
            this.groupBox13.Controls.Add(this.label69);
            this.groupBox13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox13.Location = new System.Drawing.Point(174, 25);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(112, 63);
            this.groupBox13.TabIndex = 67;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "интервал";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(43, 34);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.ShowUpDown = true;
            this.dtTimeTo.Size = new System.Drawing.Size(54, 20);
            this.dtTimeTo.TabIndex = 7;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(43, 15);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.ShowUpDown = true;
            this.dtTimeFrom.Size = new System.Drawing.Size(54, 20);
            this.dtTimeFrom.TabIndex = 6;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label68.Location = new System.Drawing.Point(6, 36);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(19, 13);
            this.label68.TabIndex = 1;
            this.label68.Text = "до";
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label69.Location = new System.Drawing.Point(6, 17);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(18, 13);
            this.label69.TabIndex = 0;
            this.label69.Text = "от";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label65.Location = new System.Drawing.Point(1, 173);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(121, 13);
            this.label65.TabIndex = 71;
            this.label65.Text = "хранить статистику за";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label66);
            this.groupBox12.Controls.Add(this.nShowDays);
            this.groupBox12.Controls.Add(this.label67);
            this.groupBox12.Controls.Add(this.chkShowSum);
            this.groupBox12.Controls.Add(this.chkShowHistory);
            this.groupBox12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox12.Location = new System.Drawing.Point(4, 94);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(282, 66);
            this.groupBox12.TabIndex = 68;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "в списке пользователей";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label66.Location = new System.Drawing.Point(109, 39);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(31, 13);
            this.label66.TabIndex = 4;
            this.label66.Text = "дней";
            // 
            // nShowDays
            // 
            this.nShowDays.Location = new System.Drawing.Point(44, 37);
            this.nShowDays.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nShowDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nShowDays.Name = "nShowDays";
            this.nShowDays.Size = new System.Drawing.Size(59, 20);
            this.nShowDays.TabIndex = 3;
            this.nShowDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nShowDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label67.Location = new System.Drawing.Point(22, 39);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(19, 13);
            this.label67.TabIndex = 2;
            this.label67.Text = "за";
            // 
            // chkShowSum
            // 
            this.chkShowSum.AutoSize = true;
            this.chkShowSum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowSum.Location = new System.Drawing.Point(154, 19);
            this.chkShowSum.Name = "chkShowSum";
            this.chkShowSum.Size = new System.Drawing.Size(122, 17);
            this.chkShowSum.TabIndex = 1;
            this.chkShowSum.Text = "показывать сумму";
            this.chkShowSum.UseVisualStyleBackColor = true;
            // 
            // chkShowHistory
            // 
            this.chkShowHistory.AutoSize = true;
            this.chkShowHistory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowHistory.Location = new System.Drawing.Point(7, 19);
            this.chkShowHistory.Name = "chkShowHistory";
            this.chkShowHistory.Size = new System.Drawing.Size(133, 17);
            this.chkShowHistory.TabIndex = 0;
            this.chkShowHistory.Text = "показывать историю";
            this.chkShowHistory.UseVisualStyleBackColor = true;
            // 
            // tabPage20
            // 
            this.tabPage20.Controls.Add(this.groupBox5);
            this.tabPage20.Controls.Add(this.chkDelGiftFriends);
            this.tabPage20.Controls.Add(this.btnDelBadGift);
            this.tabPage20.Controls.Add(this.lblGoodGift);
            this.tabPage20.Controls.Add(this.lblBadGift);
            this.tabPage20.Controls.Add(this.btnStopScanGift);
            this.tabPage20.Controls.Add(this.chkShowFriendsFromList);
            this.tabPage20.Controls.Add(this.chkDontSendRequestsGift);
            this.tabPage20.Controls.Add(this.btnAddGoodGift);
            this.tabPage20.Controls.Add(this.btnStartScanGift);
            this.tabPage20.Controls.Add(this.cbGiftValue);
            this.tabPage20.Controls.Add(this.label89);
            this.tabPage20.Controls.Add(this.cbGiftType);
            this.tabPage20.Controls.Add(this.nGift);
            this.tabPage20.Controls.Add(this.label88);
            this.tabPage20.Controls.Add(this.txtAddRequestGift);
            this.tabPage20.Controls.Add(this.label87);
            this.tabPage20.Controls.Add(this.cbGiftList);
            this.tabPage20.Controls.Add(this.label86);
            this.tabPage20.Controls.Add(this.label85);
            this.tabPage20.Controls.Add(this.prScanGift);
            this.tabPage20.Location = new System.Drawing.Point(4, 22);
            this.tabPage20.Name = "tabPage20";
            this.tabPage20.Size = new System.Drawing.Size(632, 228);
            this.tabPage20.TabIndex = 4;
            this.tabPage20.Text = "Добавление за посылки";
            this.tabPage20.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.radioAcceptGifts2);
            this.groupBox5.Controls.Add(this.radioAcceptGifts1);
            this.groupBox5.Controls.Add(this.radioAcceptGifts0);
            this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox5.Location = new System.Drawing.Point(315, 110);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(219, 87);
            this.groupBox5.TabIndex = 78;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "при сканировании";
            // 
            // radioAcceptGifts2
            // 
            this.radioAcceptGifts2.AutoSize = true;
            this.radioAcceptGifts2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioAcceptGifts2.Location = new System.Drawing.Point(6, 59);
            this.radioAcceptGifts2.Name = "radioAcceptGifts2";
            this.radioAcceptGifts2.Size = new System.Drawing.Size(142, 17);
            this.radioAcceptGifts2.TabIndex = 2;
            this.radioAcceptGifts2.TabStop = true;
            this.radioAcceptGifts2.Text = "не принимать посылки";
            this.radioAcceptGifts2.UseVisualStyleBackColor = true;
            // 
            // radioAcceptGifts1
            // 
            this.radioAcceptGifts1.AutoSize = true;
            this.radioAcceptGifts1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioAcceptGifts1.Location = new System.Drawing.Point(6, 39);
            this.radioAcceptGifts1.Name = "radioAcceptGifts1";
            this.radioAcceptGifts1.Size = new System.Drawing.Size(167, 17);
            this.radioAcceptGifts1.TabIndex = 1;
            this.radioAcceptGifts1.TabStop = true;
            this.radioAcceptGifts1.Text = "принимать посылки от всех";
            this.radioAcceptGifts1.UseVisualStyleBackColor = true;
            // 
            // radioAcceptGifts0
            // 
            this.radioAcceptGifts0.AutoSize = true;
            this.radioAcceptGifts0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radioAcceptGifts0.Location = new System.Drawing.Point(6, 19);
            this.radioAcceptGifts0.Name = "radioAcceptGifts0";
            this.radioAcceptGifts0.Size = new System.Drawing.Size(179, 17);
            this.radioAcceptGifts0.TabIndex = 0;
            this.radioAcceptGifts0.TabStop = true;
            this.radioAcceptGifts0.Text = "принимать посылки от друзей";
            this.radioAcceptGifts0.UseVisualStyleBackColor = true;
            // 
            // chkDelGiftFriends
            // 
            this.chkDelGiftFriends.AutoSize = true;
            this.chkDelGiftFriends.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkDelGiftFriends.Location = new System.Drawing.Point(205, 47);
            this.chkDelGiftFriends.Name = "chkDelGiftFriends";
            this.chkDelGiftFriends.Size = new System.Drawing.Size(158, 17);
            this.chkDelGiftFriends.TabIndex = 77;
            this.chkDelGiftFriends.Text = "удалять друзей из списка";
            this.chkDelGiftFriends.UseVisualStyleBackColor = true;
            // 
            // btnDelBadGift
            // 
            this.btnDelBadGift.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDelBadGift.Location = new System.Drawing.Point(218, 174);
            this.btnDelBadGift.Name = "btnDelBadGift";
            this.btnDelBadGift.Size = new System.Drawing.Size(75, 23);
            this.btnDelBadGift.TabIndex = 76;
            this.btnDelBadGift.Text = "Удалить";
            this.btnDelBadGift.UseVisualStyleBackColor = true;
            this.btnDelBadGift.Click += new System.EventHandler(this.btnDelBadGift_Click);
            // 
            // lblGoodGift
            // 
            this.lblGoodGift.AutoSize = true;
            this.lblGoodGift.ForeColor = System.Drawing.Color.Blue;
            this.lblGoodGift.Location = new System.Drawing.Point(8, 157);
            this.lblGoodGift.Name = "lblGoodGift";
            this.lblGoodGift.Size = new System.Drawing.Size(43, 13);
            this.lblGoodGift.TabIndex = 73;
            this.lblGoodGift.Text = "            ";
            // 
            // lblBadGift
            // 
            this.lblBadGift.AutoSize = true;
            this.lblBadGift.BackColor = System.Drawing.Color.Yellow;
            this.lblBadGift.ForeColor = System.Drawing.Color.Gray;
            this.lblBadGift.Location = new System.Drawing.Point(8, 179);
            this.lblBadGift.Name = "lblBadGift";
            this.lblBadGift.Size = new System.Drawing.Size(34, 13);
            this.lblBadGift.TabIndex = 74;
            this.lblBadGift.Text = "         ";
            // 
            // btnStopScanGift
            // 
            this.btnStopScanGift.Enabled = false;
            this.btnStopScanGift.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStopScanGift.Location = new System.Drawing.Point(100, 110);
            this.btnStopScanGift.Name = "btnStopScanGift";
            this.btnStopScanGift.Size = new System.Drawing.Size(76, 23);
            this.btnStopScanGift.TabIndex = 71;
            this.btnStopScanGift.Text = "Остановить";
            this.btnStopScanGift.UseVisualStyleBackColor = true;
            this.btnStopScanGift.Click += new System.EventHandler(this.btnStopScanGift_Click);
            // 
            // chkShowFriendsFromList
            // 
            this.chkShowFriendsFromList.AutoSize = true;
            this.chkShowFriendsFromList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowFriendsFromList.Location = new System.Drawing.Point(11, 47);
            this.chkShowFriendsFromList.Name = "chkShowFriendsFromList";
            this.chkShowFriendsFromList.Size = new System.Drawing.Size(179, 17);
            this.chkShowFriendsFromList.TabIndex = 70;
            this.chkShowFriendsFromList.Text = "показывать друзей из списка";
            this.chkShowFriendsFromList.UseVisualStyleBackColor = true;
            // 
            // chkDontSendRequestsGift
            // 
            this.chkDontSendRequestsGift.AutoSize = true;
            this.chkDontSendRequestsGift.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkDontSendRequestsGift.Location = new System.Drawing.Point(386, 6);
            this.chkDontSendRequestsGift.Name = "chkDontSendRequestsGift";
            this.chkDontSendRequestsGift.Size = new System.Drawing.Size(185, 17);
            this.chkDontSendRequestsGift.TabIndex = 69;
            this.chkDontSendRequestsGift.Text = "добавлять только подписчиков";
            this.chkDontSendRequestsGift.UseVisualStyleBackColor = true;
            // 
            // btnAddGoodGift
            // 
            this.btnAddGoodGift.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddGoodGift.Location = new System.Drawing.Point(218, 152);
            this.btnAddGoodGift.Name = "btnAddGoodGift";
            this.btnAddGoodGift.Size = new System.Drawing.Size(75, 23);
            this.btnAddGoodGift.TabIndex = 68;
            this.btnAddGoodGift.Text = "Добавить";
            this.btnAddGoodGift.UseVisualStyleBackColor = true;
            this.btnAddGoodGift.Click += new System.EventHandler(this.btnAddGoodGift_Click);
            // 
            // btnStartScanGift
            // 
            this.btnStartScanGift.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartScanGift.Location = new System.Drawing.Point(11, 110);
            this.btnStartScanGift.Name = "btnStartScanGift";
            this.btnStartScanGift.Size = new System.Drawing.Size(86, 23);
            this.btnStartScanGift.TabIndex = 67;
            this.btnStartScanGift.Text = "Сканировать";
            this.btnStartScanGift.UseVisualStyleBackColor = true;
            this.btnStartScanGift.Click += new System.EventHandler(this.btnStartScanGift_Click);
            // 
            // cbGiftValue
            // 
            this.cbGiftValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGiftValue.FormattingEnabled = true;
            this.cbGiftValue.Items.AddRange(new object[] {
            "рублями",
            "сахаром",
            "бумагой",
            "сигаретами",
            "пофиг с чем"});
            this.cbGiftValue.Location = new System.Drawing.Point(315, 68);
            this.cbGiftValue.Name = "cbGiftValue";
            this.cbGiftValue.Size = new System.Drawing.Size(121, 21);
            this.cbGiftValue.TabIndex = 66;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label89.Location = new System.Drawing.Point(249, 72);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(60, 13);
            this.label89.TabIndex = 65;
            this.label89.Text = "посылок с";
            // 
            // cbGiftType
            // 
            this.cbGiftType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGiftType.FormattingEnabled = true;
            this.cbGiftType.Items.AddRange(new object[] {
            "пацанских",
            "блатных",
            "авторитетных"});
            this.cbGiftType.Location = new System.Drawing.Point(147, 68);
            this.cbGiftType.Name = "cbGiftType";
            this.cbGiftType.Size = new System.Drawing.Size(96, 21);
            this.cbGiftType.TabIndex = 64;
            // 
            // nGift
            // 
            this.nGift.Location = new System.Drawing.Point(92, 70);
            this.nGift.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nGift.Name = "nGift";
            this.nGift.Size = new System.Drawing.Size(48, 20);
            this.nGift.TabIndex = 63;
            this.nGift.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nGift.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label88.Location = new System.Drawing.Point(8, 72);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(78, 13);
            this.label88.TabIndex = 62;
            this.label88.Text = "Добавлять за";
            // 
            // txtAddRequestGift
            // 
            this.txtAddRequestGift.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddRequestGift.Location = new System.Drawing.Point(386, 23);
            this.txtAddRequestGift.Name = "txtAddRequestGift";
            this.txtAddRequestGift.Size = new System.Drawing.Size(148, 20);
            this.txtAddRequestGift.TabIndex = 61;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label87.Location = new System.Drawing.Point(283, 26);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(97, 13);
            this.label87.TabIndex = 60;
            this.label87.Text = "Текст для заявок";
            // 
            // cbGiftList
            // 
            this.cbGiftList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGiftList.FormattingEnabled = true;
            this.cbGiftList.Location = new System.Drawing.Point(156, 23);
            this.cbGiftList.Name = "cbGiftList";
            this.cbGiftList.Size = new System.Drawing.Size(121, 21);
            this.cbGiftList.TabIndex = 59;
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label86.Location = new System.Drawing.Point(8, 26);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(128, 13);
            this.label86.TabIndex = 58;
            this.label86.Text = "Список для добавления";
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.ForeColor = System.Drawing.Color.Blue;
            this.label85.Location = new System.Drawing.Point(3, 7);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(296, 13);
            this.label85.TabIndex = 0;
            this.label85.Text = "Эта закладка работает только для списка \"За посылки\"";
            // 
            // tabPage22
            // 
            this.tabPage22.Controls.Add(this.label98);
            this.tabPage22.Controls.Add(this.txtRestoreUIDList);
            this.tabPage22.Controls.Add(this.chkRestoreUIDList);
            this.tabPage22.Controls.Add(this.chkRestoreGuildMembers);
            this.tabPage22.Controls.Add(this.label97);
            this.tabPage22.Controls.Add(this.label95);
            this.tabPage22.Controls.Add(this.btnCheckFriendsList);
            this.tabPage22.Controls.Add(this.btnRestoreFriendsList);
            this.tabPage22.Controls.Add(this.chkRestoreFriendsList);
            this.tabPage22.Location = new System.Drawing.Point(4, 22);
            this.tabPage22.Name = "tabPage22";
            this.tabPage22.Size = new System.Drawing.Size(632, 228);
            this.tabPage22.TabIndex = 5;
            this.tabPage22.Text = "Список друзей в тюряге";
            this.tabPage22.UseVisualStyleBackColor = true;
            // 
            // label98
            // 
            this.label98.ForeColor = System.Drawing.Color.Blue;
            this.label98.Location = new System.Drawing.Point(137, 111);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(105, 40);
            this.label98.TabIndex = 69;
            this.label98.Text = "Добавьте в этот список ID ваших скрытых друзей.";
            // 
            // txtRestoreUIDList
            // 
            this.txtRestoreUIDList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtRestoreUIDList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRestoreUIDList.Location = new System.Drawing.Point(1, 108);
            this.txtRestoreUIDList.Multiline = true;
            this.txtRestoreUIDList.Name = "txtRestoreUIDList";
            this.txtRestoreUIDList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRestoreUIDList.Size = new System.Drawing.Size(130, 119);
            this.txtRestoreUIDList.TabIndex = 68;
            // 
            // chkRestoreUIDList
            // 
            this.chkRestoreUIDList.AutoSize = true;
            this.chkRestoreUIDList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRestoreUIDList.Location = new System.Drawing.Point(2, 91);
            this.chkRestoreUIDList.Name = "chkRestoreUIDList";
            this.chkRestoreUIDList.Size = new System.Drawing.Size(258, 17);
            this.chkRestoreUIDList.TabIndex = 67;
            this.chkRestoreUIDList.Text = "добавить в список указанных пользователей";
            this.chkRestoreUIDList.UseVisualStyleBackColor = true;
            // 
            // chkRestoreGuildMembers
            // 
            this.chkRestoreGuildMembers.AutoSize = true;
            this.chkRestoreGuildMembers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRestoreGuildMembers.Location = new System.Drawing.Point(2, 73);
            this.chkRestoreGuildMembers.Name = "chkRestoreGuildMembers";
            this.chkRestoreGuildMembers.Size = new System.Drawing.Size(240, 17);
            this.chkRestoreGuildMembers.TabIndex = 66;
            this.chkRestoreGuildMembers.Text = "добавить в список членов вашей бригады";
            this.chkRestoreGuildMembers.UseVisualStyleBackColor = true;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.ForeColor = System.Drawing.Color.Blue;
            this.label97.Location = new System.Drawing.Point(17, 57);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(358, 13);
            this.label97.TabIndex = 65;
            this.label97.Text = "Будет восстановлен список ваших друзей, за исключением скрытых";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label95.Location = new System.Drawing.Point(-1, 0);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(133, 13);
            this.label95.TabIndex = 61;
            this.label95.Text = "Список друзей в тюряге:";
            // 
            // btnCheckFriendsList
            // 
            this.btnCheckFriendsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCheckFriendsList.Location = new System.Drawing.Point(-1, 16);
            this.btnCheckFriendsList.Name = "btnCheckFriendsList";
            this.btnCheckFriendsList.Size = new System.Drawing.Size(94, 23);
            this.btnCheckFriendsList.TabIndex = 62;
            this.btnCheckFriendsList.Text = "Проверить";
            this.btnCheckFriendsList.UseVisualStyleBackColor = true;
            this.btnCheckFriendsList.Click += new System.EventHandler(this.btnCheckFriendsList_Click);
            // 
            // btnRestoreFriendsList
            // 
            this.btnRestoreFriendsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRestoreFriendsList.Location = new System.Drawing.Point(92, 16);
            this.btnRestoreFriendsList.Name = "btnRestoreFriendsList";
            this.btnRestoreFriendsList.Size = new System.Drawing.Size(91, 23);
            this.btnRestoreFriendsList.TabIndex = 63;
            this.btnRestoreFriendsList.Text = "Восстановить";
            this.btnRestoreFriendsList.UseVisualStyleBackColor = true;
            this.btnRestoreFriendsList.Click += new System.EventHandler(this.btnRestoreFriendsList_Click);
            // 
            // chkRestoreFriendsList
            // 
            this.chkRestoreFriendsList.AutoSize = true;
            this.chkRestoreFriendsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRestoreFriendsList.Location = new System.Drawing.Point(-1, 40);
            this.chkRestoreFriendsList.Name = "chkRestoreFriendsList";
            this.chkRestoreFriendsList.Size = new System.Drawing.Size(319, 17);
            this.chkRestoreFriendsList.TabIndex = 64;
            this.chkRestoreFriendsList.Text = "автоматически восстанавливать список друзей в тюряге";
            this.chkRestoreFriendsList.UseVisualStyleBackColor = true;
            // 
            // cbListType
            // 
            this.cbListType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbListType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbListType.FormattingEnabled = true;
            this.cbListType.Items.AddRange(new object[] {
            "Всех и сразу",
            "Хороших (при сканировании)",
            "Плохих (при сканировании)",
            "Всех (при сканировании)"});
            this.cbListType.Location = new System.Drawing.Point(260, 1);
            this.cbListType.Name = "cbListType";
            this.cbListType.Size = new System.Drawing.Size(150, 21);
            this.cbListType.TabIndex = 60;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label50.Location = new System.Drawing.Point(148, 4);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(112, 13);
            this.label50.TabIndex = 59;
            this.label50.Text = "Загружать в список:";
            // 
            // chkAutoLogout
            // 
            this.chkAutoLogout.AutoSize = true;
            this.chkAutoLogout.Enabled = false;
            this.chkAutoLogout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAutoLogout.Location = new System.Drawing.Point(484, 4);
            this.chkAutoLogout.Name = "chkAutoLogout";
            this.chkAutoLogout.Size = new System.Drawing.Size(15, 14);
            this.chkAutoLogout.TabIndex = 45;
            this.chkAutoLogout.UseVisualStyleBackColor = true;
            // 
            // lblGroupUserId
            // 
            this.lblGroupUserId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGroupUserId.AutoSize = true;
            this.lblGroupUserId.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblGroupUserId.Location = new System.Drawing.Point(375, 278);
            this.lblGroupUserId.Name = "lblGroupUserId";
            this.lblGroupUserId.Size = new System.Drawing.Size(41, 13);
            this.lblGroupUserId.TabIndex = 40;
            this.lblGroupUserId.Text = "группа";
            // 
            // btnSearchFriendNext
            // 
            this.btnSearchFriendNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearchFriendNext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSearchFriendNext.Location = new System.Drawing.Point(260, 275);
            this.btnSearchFriendNext.Name = "btnSearchFriendNext";
            this.btnSearchFriendNext.Size = new System.Drawing.Size(37, 23);
            this.btnSearchFriendNext.TabIndex = 38;
            this.btnSearchFriendNext.Text = "еще";
            this.btnSearchFriendNext.UseVisualStyleBackColor = true;
            this.btnSearchFriendNext.Click += new System.EventHandler(this.btnSearchFriendNext_Click);
            // 
            // btnSearchFriend
            // 
            this.btnSearchFriend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearchFriend.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnSearchFriend.Location = new System.Drawing.Point(209, 275);
            this.btnSearchFriend.Name = "btnSearchFriend";
            this.btnSearchFriend.Size = new System.Drawing.Size(52, 23);
            this.btnSearchFriend.TabIndex = 33;
            this.btnSearchFriend.Text = "Искать";
            this.btnSearchFriend.UseVisualStyleBackColor = true;
            this.btnSearchFriend.Click += new System.EventHandler(this.btnSearchFriend_Click);
            // 
            // txtFriend
            // 
            this.txtFriend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtFriend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFriend.Location = new System.Drawing.Point(100, 276);
            this.txtFriend.Name = "txtFriend";
            this.txtFriend.Size = new System.Drawing.Size(109, 20);
            this.txtFriend.TabIndex = 32;
            // 
            // lblFriendsCount
            // 
            this.lblFriendsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFriendsCount.AutoSize = true;
            this.lblFriendsCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFriendsCount.Location = new System.Drawing.Point(49, 278);
            this.lblFriendsCount.Name = "lblFriendsCount";
            this.lblFriendsCount.Size = new System.Drawing.Size(31, 13);
            this.lblFriendsCount.TabIndex = 31;
            this.lblFriendsCount.Text = "        ";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(3, 278);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 13);
            this.label15.TabIndex = 30;
            this.label15.Text = "Всего:";
            // 
            // btnRefreshFriendsList
            // 
            this.btnRefreshFriendsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefreshFriendsList.Location = new System.Drawing.Point(413, 0);
            this.btnRefreshFriendsList.Name = "btnRefreshFriendsList";
            this.btnRefreshFriendsList.Size = new System.Drawing.Size(65, 23);
            this.btnRefreshFriendsList.TabIndex = 21;
            this.btnRefreshFriendsList.Text = "Обновить";
            this.btnRefreshFriendsList.UseVisualStyleBackColor = true;
            this.btnRefreshFriendsList.Click += new System.EventHandler(this.btnRefreshFriendsList_Click);
            // 
            // cbFriendsType
            // 
            this.cbFriendsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFriendsType.FormattingEnabled = true;
            this.cbFriendsType.Items.AddRange(new object[] {
            "Друзья",
            "Заявки",
            "Подписчики",
            "Члены группы",
            "Друзья пользователя",
            "Список из файла",
            "Исходящие заявки",
            "Кидалы из народного суда",
            "Моя бригада",
            "За посылки",
            "Временный список",
            "Мудаки"});
            this.cbFriendsType.Location = new System.Drawing.Point(1, 1);
            this.cbFriendsType.Name = "cbFriendsType";
            this.cbFriendsType.Size = new System.Drawing.Size(143, 21);
            this.cbFriendsType.TabIndex = 2;
            // 
            // lstFriends
            // 
            this.lstFriends.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstFriends.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader14,
            this.columnHeader18,
            this.columnHeader15,
            this.columnHeader61});
            this.lstFriends.FullRowSelect = true;
            this.lstFriends.HideSelection = false;
            this.lstFriends.Location = new System.Drawing.Point(-4, 23);
            this.lstFriends.Name = "lstFriends";
            this.lstFriends.Size = new System.Drawing.Size(644, 252);
            this.lstFriends.TabIndex = 0;
            this.lstFriends.UseCompatibleStateImageBehavior = false;
            this.lstFriends.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "#";
            this.columnHeader16.Width = 35;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "id";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 70;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Имя";
            this.columnHeader14.Width = 130;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "";
            this.columnHeader18.Width = 51;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Сообщение";
            this.columnHeader15.Width = 100;
            // 
            // columnHeader61
            // 
            this.columnHeader61.Text = "Бригада";
            // 
            // tabPage6
            // 
            this.tabPage6.AutoScroll = true;
            this.tabPage6.Controls.Add(this.chkUseVKAPI);
            this.tabPage6.Controls.Add(this.groupBox20);
            this.tabPage6.Controls.Add(this.groupBox19);
            this.tabPage6.Controls.Add(this.groupBox21);
            this.tabPage6.Controls.Add(this.groupBox17);
            this.tabPage6.Controls.Add(this.groupBox7);
            this.tabPage6.Controls.Add(this.groupBox6);
            this.tabPage6.Controls.Add(this.groupBox4);
            this.tabPage6.Controls.Add(this.groupBox3);
            this.tabPage6.Controls.Add(this.groupBox2);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(642, 553);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Разное";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // chkUseVKAPI
            // 
            this.chkUseVKAPI.AutoSize = true;
            this.chkUseVKAPI.Checked = true;
            this.chkUseVKAPI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseVKAPI.Location = new System.Drawing.Point(10, 228);
            this.chkUseVKAPI.Name = "chkUseVKAPI";
            this.chkUseVKAPI.Size = new System.Drawing.Size(136, 17);
            this.chkUseVKAPI.TabIndex = 11;
            this.chkUseVKAPI.Text = "Использовать VK API";
            this.chkUseVKAPI.UseVisualStyleBackColor = true;
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.button1);
            this.groupBox20.Controls.Add(this.lblActGun);
            this.groupBox20.Controls.Add(this.lblActPoison);
            this.groupBox20.Controls.Add(this.label122);
            this.groupBox20.Controls.Add(this.label121);
            this.groupBox20.Controls.Add(this.label120);
            this.groupBox20.Controls.Add(this.label119);
            this.groupBox20.Controls.Add(this.nMyGun);
            this.groupBox20.Controls.Add(this.nMyPoison);
            this.groupBox20.Controls.Add(this.label118);
            this.groupBox20.Controls.Add(this.label117);
            this.groupBox20.Location = new System.Drawing.Point(219, 314);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(236, 76);
            this.groupBox20.TabIndex = 10;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Сравнить урон";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 19);
            this.button1.TabIndex = 10;
            this.button1.Text = "Сравнить";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblActGun
            // 
            this.lblActGun.AutoSize = true;
            this.lblActGun.Location = new System.Drawing.Point(159, 54);
            this.lblActGun.Name = "lblActGun";
            this.lblActGun.Size = new System.Drawing.Size(16, 13);
            this.lblActGun.TabIndex = 9;
            this.lblActGun.Text = "---";
            // 
            // lblActPoison
            // 
            this.lblActPoison.AutoSize = true;
            this.lblActPoison.Location = new System.Drawing.Point(159, 35);
            this.lblActPoison.Name = "lblActPoison";
            this.lblActPoison.Size = new System.Drawing.Size(16, 13);
            this.lblActPoison.TabIndex = 8;
            this.lblActPoison.Text = "---";
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(144, 16);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(80, 13);
            this.label122.TabIndex = 7;
            this.label122.Text = "урон за 18 руб";
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(103, 16);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(37, 13);
            this.label121.TabIndex = 6;
            this.label121.Text = "акция";
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(107, 54);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(39, 13);
            this.label120.TabIndex = 5;
            this.label120.Text = "+200%";
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(107, 35);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(33, 13);
            this.label119.TabIndex = 4;
            this.label119.Text = "+50%";
            // 
            // nMyGun
            // 
            this.nMyGun.Location = new System.Drawing.Point(58, 52);
            this.nMyGun.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nMyGun.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nMyGun.Name = "nMyGun";
            this.nMyGun.Size = new System.Drawing.Size(50, 20);
            this.nMyGun.TabIndex = 3;
            this.nMyGun.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nMyGun.Value = new decimal(new int[] {
            900,
            0,
            0,
            0});
            // 
            // nMyPoison
            // 
            this.nMyPoison.Location = new System.Drawing.Point(58, 33);
            this.nMyPoison.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nMyPoison.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nMyPoison.Name = "nMyPoison";
            this.nMyPoison.Size = new System.Drawing.Size(50, 20);
            this.nMyPoison.TabIndex = 2;
            this.nMyPoison.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nMyPoison.Value = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(6, 54);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(52, 13);
            this.label118.TabIndex = 1;
            this.label118.Text = "Самопал";
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(6, 35);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(21, 13);
            this.label117.TabIndex = 0;
            this.label117.Text = "Яд";
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.label94);
            this.groupBox19.Controls.Add(this.nRequestTime);
            this.groupBox19.Controls.Add(this.nErrorRequestTimeout);
            this.groupBox19.Controls.Add(this.label99);
            this.groupBox19.Location = new System.Drawing.Point(302, 134);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(236, 71);
            this.groupBox19.TabIndex = 9;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Настройка пауз";
            // 
            // label94
            // 
            this.label94.Location = new System.Drawing.Point(89, 37);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(122, 31);
            this.label94.TabIndex = 88;
            this.label94.Text = "таймаут после ошибки запроса (в 1/10 сек)";
            // 
            // nRequestTime
            // 
            this.nRequestTime.Location = new System.Drawing.Point(170, 18);
            this.nRequestTime.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nRequestTime.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nRequestTime.Name = "nRequestTime";
            this.nRequestTime.Size = new System.Drawing.Size(40, 20);
            this.nRequestTime.TabIndex = 98;
            this.nRequestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nRequestTime.Value = new decimal(new int[] {
            130,
            0,
            0,
            0});
            // 
            // nErrorRequestTimeout
            // 
            this.nErrorRequestTimeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nErrorRequestTimeout.Location = new System.Drawing.Point(39, 42);
            this.nErrorRequestTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nErrorRequestTimeout.Name = "nErrorRequestTimeout";
            this.nErrorRequestTimeout.Size = new System.Drawing.Size(50, 20);
            this.nErrorRequestTimeout.TabIndex = 87;
            this.nErrorRequestTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nErrorRequestTimeout.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(8, 20);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(156, 13);
            this.label99.TabIndex = 97;
            this.label99.Text = "Пауза между запросами (мс)";
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.chkAutoOpenGastroPrice);
            this.groupBox21.Controls.Add(this.btnQuest);
            this.groupBox21.Controls.Add(this.lblQuest);
            this.groupBox21.Controls.Add(this.lblQuestTimer);
            this.groupBox21.Controls.Add(this.chkAutoChestRace7Buy);
            this.groupBox21.Location = new System.Drawing.Point(219, 216);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(236, 94);
            this.groupBox21.TabIndex = 8;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "Гастролер";
            // 
            // chkAutoOpenGastroPrice
            // 
            this.chkAutoOpenGastroPrice.AutoSize = true;
            this.chkAutoOpenGastroPrice.Location = new System.Drawing.Point(5, 72);
            this.chkAutoOpenGastroPrice.Name = "chkAutoOpenGastroPrice";
            this.chkAutoOpenGastroPrice.Size = new System.Drawing.Size(193, 17);
            this.chkAutoOpenGastroPrice.TabIndex = 99;
            this.chkAutoOpenGastroPrice.Text = "автоматически открывать сумку";
            this.chkAutoOpenGastroPrice.UseVisualStyleBackColor = true;
            // 
            // btnQuest
            // 
            this.btnQuest.Location = new System.Drawing.Point(129, 28);
            this.btnQuest.Name = "btnQuest";
            this.btnQuest.Size = new System.Drawing.Size(75, 23);
            this.btnQuest.TabIndex = 96;
            this.btnQuest.Text = "Забрать";
            this.btnQuest.UseVisualStyleBackColor = true;
            this.btnQuest.Click += new System.EventHandler(this.btnQuest_Click);
            // 
            // lblQuest
            // 
            this.lblQuest.AutoSize = true;
            this.lblQuest.ForeColor = System.Drawing.Color.Maroon;
            this.lblQuest.Location = new System.Drawing.Point(2, 16);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new System.Drawing.Size(41, 13);
            this.lblQuest.TabIndex = 94;
            this.lblQuest.Text = "label97";
            // 
            // lblQuestTimer
            // 
            this.lblQuestTimer.AutoSize = true;
            this.lblQuestTimer.ForeColor = System.Drawing.Color.Firebrick;
            this.lblQuestTimer.Location = new System.Drawing.Point(2, 34);
            this.lblQuestTimer.Name = "lblQuestTimer";
            this.lblQuestTimer.Size = new System.Drawing.Size(41, 13);
            this.lblQuestTimer.TabIndex = 95;
            this.lblQuestTimer.Text = "label97";
            // 
            // chkAutoChestRace7Buy
            // 
            this.chkAutoChestRace7Buy.AutoSize = true;
            this.chkAutoChestRace7Buy.Location = new System.Drawing.Point(5, 55);
            this.chkAutoChestRace7Buy.Name = "chkAutoChestRace7Buy";
            this.chkAutoChestRace7Buy.Size = new System.Drawing.Size(206, 17);
            this.chkAutoChestRace7Buy.TabIndex = 89;
            this.chkAutoChestRace7Buy.Text = "автопокупка ключей на гастролера";
            this.chkAutoChestRace7Buy.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.lblPinkMatch);
            this.groupBox17.Controls.Add(this.btnPinkMastchExchange);
            this.groupBox17.Controls.Add(this.label106);
            this.groupBox17.Controls.Add(this.nPinkMatch);
            this.groupBox17.Controls.Add(this.label105);
            this.groupBox17.Controls.Add(this.lblRedMatch);
            this.groupBox17.Controls.Add(this.lblGreenMatch);
            this.groupBox17.Controls.Add(this.progressBarSlotGame);
            this.groupBox17.Controls.Add(this.btnRedMastchExchange);
            this.groupBox17.Controls.Add(this.label93);
            this.groupBox17.Controls.Add(this.nRedMatch);
            this.groupBox17.Controls.Add(this.label92);
            this.groupBox17.Controls.Add(this.btnSlotGamePlay);
            this.groupBox17.Controls.Add(this.label84);
            this.groupBox17.Controls.Add(this.nSlotGameCount);
            this.groupBox17.Controls.Add(this.nSlotGameCost);
            this.groupBox17.Controls.Add(this.label83);
            this.groupBox17.Controls.Add(this.btnGreenMatchBuy);
            this.groupBox17.Controls.Add(this.label82);
            this.groupBox17.Controls.Add(this.nGreenMatch);
            this.groupBox17.Controls.Add(this.label31);
            this.groupBox17.Location = new System.Drawing.Point(302, 10);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(334, 118);
            this.groupBox17.TabIndex = 5;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Фартовый";
            // 
            // lblPinkMatch
            // 
            this.lblPinkMatch.ForeColor = System.Drawing.Color.DeepPink;
            this.lblPinkMatch.Location = new System.Drawing.Point(270, 80);
            this.lblPinkMatch.Name = "lblPinkMatch";
            this.lblPinkMatch.Size = new System.Drawing.Size(62, 13);
            this.lblPinkMatch.TabIndex = 20;
            this.lblPinkMatch.Text = "label94";
            this.lblPinkMatch.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnPinkMastchExchange
            // 
            this.btnPinkMastchExchange.Location = new System.Drawing.Point(192, 77);
            this.btnPinkMastchExchange.Name = "btnPinkMastchExchange";
            this.btnPinkMastchExchange.Size = new System.Drawing.Size(75, 23);
            this.btnPinkMastchExchange.TabIndex = 19;
            this.btnPinkMastchExchange.Text = "Слить";
            this.btnPinkMastchExchange.UseVisualStyleBackColor = true;
            this.btnPinkMastchExchange.Click += new System.EventHandler(this.btnPinkMastchExchange_Click);
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(164, 81);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(25, 13);
            this.label106.TabIndex = 18;
            this.label106.Text = "раз";
            // 
            // nPinkMatch
            // 
            this.nPinkMatch.Location = new System.Drawing.Point(112, 79);
            this.nPinkMatch.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nPinkMatch.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nPinkMatch.Name = "nPinkMatch";
            this.nPinkMatch.Size = new System.Drawing.Size(48, 20);
            this.nPinkMatch.TabIndex = 17;
            this.nPinkMatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nPinkMatch.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.ForeColor = System.Drawing.Color.DeepPink;
            this.label105.Location = new System.Drawing.Point(6, 81);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(90, 13);
            this.label105.TabIndex = 16;
            this.label105.Text = "Розовые спички";
            // 
            // lblRedMatch
            // 
            this.lblRedMatch.ForeColor = System.Drawing.Color.Red;
            this.lblRedMatch.Location = new System.Drawing.Point(270, 59);
            this.lblRedMatch.Name = "lblRedMatch";
            this.lblRedMatch.Size = new System.Drawing.Size(62, 13);
            this.lblRedMatch.TabIndex = 15;
            this.lblRedMatch.Text = "label94";
            this.lblRedMatch.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblGreenMatch
            // 
            this.lblGreenMatch.ForeColor = System.Drawing.Color.Green;
            this.lblGreenMatch.Location = new System.Drawing.Point(270, 16);
            this.lblGreenMatch.Name = "lblGreenMatch";
            this.lblGreenMatch.Size = new System.Drawing.Size(62, 13);
            this.lblGreenMatch.TabIndex = 14;
            this.lblGreenMatch.Text = "label94";
            this.lblGreenMatch.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRedMastchExchange
            // 
            this.btnRedMastchExchange.Location = new System.Drawing.Point(193, 54);
            this.btnRedMastchExchange.Name = "btnRedMastchExchange";
            this.btnRedMastchExchange.Size = new System.Drawing.Size(75, 23);
            this.btnRedMastchExchange.TabIndex = 12;
            this.btnRedMastchExchange.Text = "Слить";
            this.btnRedMastchExchange.UseVisualStyleBackColor = true;
            this.btnRedMastchExchange.Click += new System.EventHandler(this.btnRedMastchExchange_Click);
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(164, 59);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(25, 13);
            this.label93.TabIndex = 11;
            this.label93.Text = "раз";
            // 
            // nRedMatch
            // 
            this.nRedMatch.Location = new System.Drawing.Point(112, 57);
            this.nRedMatch.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nRedMatch.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nRedMatch.Name = "nRedMatch";
            this.nRedMatch.Size = new System.Drawing.Size(48, 20);
            this.nRedMatch.TabIndex = 10;
            this.nRedMatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nRedMatch.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.ForeColor = System.Drawing.Color.Red;
            this.label92.Location = new System.Drawing.Point(6, 59);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(90, 13);
            this.label92.TabIndex = 9;
            this.label92.Text = "Красные спички";
            // 
            // btnSlotGamePlay
            // 
            this.btnSlotGamePlay.Location = new System.Drawing.Point(193, 32);
            this.btnSlotGamePlay.Name = "btnSlotGamePlay";
            this.btnSlotGamePlay.Size = new System.Drawing.Size(75, 23);
            this.btnSlotGamePlay.TabIndex = 8;
            this.btnSlotGamePlay.Text = "Играть";
            this.btnSlotGamePlay.UseVisualStyleBackColor = true;
            this.btnSlotGamePlay.Click += new System.EventHandler(this.btnSlotGamePlay_Click);
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(164, 37);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(25, 13);
            this.label84.TabIndex = 7;
            this.label84.Text = "раз";
            // 
            // nSlotGameCount
            // 
            this.nSlotGameCount.Location = new System.Drawing.Point(112, 35);
            this.nSlotGameCount.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nSlotGameCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nSlotGameCount.Name = "nSlotGameCount";
            this.nSlotGameCount.Size = new System.Drawing.Size(48, 20);
            this.nSlotGameCount.TabIndex = 6;
            this.nSlotGameCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nSlotGameCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nSlotGameCost
            // 
            this.nSlotGameCost.Location = new System.Drawing.Point(55, 35);
            this.nSlotGameCost.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nSlotGameCost.Name = "nSlotGameCost";
            this.nSlotGameCost.Size = new System.Drawing.Size(51, 20);
            this.nSlotGameCost.TabIndex = 5;
            this.nSlotGameCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nSlotGameCost.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(6, 37);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(43, 13);
            this.label83.TabIndex = 4;
            this.label83.Text = "Ставка";
            // 
            // btnGreenMatchBuy
            // 
            this.btnGreenMatchBuy.Location = new System.Drawing.Point(193, 10);
            this.btnGreenMatchBuy.Name = "btnGreenMatchBuy";
            this.btnGreenMatchBuy.Size = new System.Drawing.Size(75, 23);
            this.btnGreenMatchBuy.TabIndex = 3;
            this.btnGreenMatchBuy.Text = "Купить";
            this.btnGreenMatchBuy.UseVisualStyleBackColor = true;
            this.btnGreenMatchBuy.Click += new System.EventHandler(this.btnGreenMatchBuy_Click);
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(164, 15);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(23, 13);
            this.label82.TabIndex = 2;
            this.label82.Text = "шт.";
            // 
            // nGreenMatch
            // 
            this.nGreenMatch.Location = new System.Drawing.Point(112, 13);
            this.nGreenMatch.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
        }
    }
}
