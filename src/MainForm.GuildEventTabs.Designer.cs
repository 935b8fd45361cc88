namespace BossManager
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Diagnostics.Eventing.Reader;
    using System.Xml.Serialization;
    using System.Runtime.Serialization.Json;


    
    partial class MainForm {
        private void InitializeComponentPart6()
        {
            this.lstGuildList.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader41,
            this.columnHeader37,
            this.columnHeader38,
            this.columnHeader40,
            this.columnHeader39,
            this.columnHeader50,
            this.wins,
            this.columnHeader59,
            this.columnHeader60});
            this.lstGuildList.FullRowSelect = true;
            this.lstGuildList.HideSelection = false;
            this.lstGuildList.Location = new System.Drawing.Point(-1, 81);
            this.lstGuildList.Name = "lstGuildList";
            this.lstGuildList.ShowItemToolTips = true;
            this.lstGuildList.Size = new System.Drawing.Size(636, 427);
            this.lstGuildList.TabIndex = 0;
            this.lstGuildList.UseCompatibleStateImageBehavior = false;
            this.lstGuildList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "#";
            this.columnHeader41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader41.Width = 40;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "имя";
            this.columnHeader37.Width = 120;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "ранг";
            this.columnHeader38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader38.Width = 40;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "звание";
            this.columnHeader40.Width = 80;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "польза";
            this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader50
            // 
            this.columnHeader50.Text = "online";
            this.columnHeader50.Width = 44;
            // 
            // wins
            // 
            this.wins.Text = "wins";
            this.wins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader59
            // 
            this.columnHeader59.Text = "за сегодня";
            this.columnHeader59.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader60
            // 
            this.columnHeader60.Text = "total";
            this.columnHeader60.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.lstGuildRequests);
            this.tabPage11.Location = new System.Drawing.Point(4, 22);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage11.Size = new System.Drawing.Size(635, 506);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Заявки";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // lstGuildRequests
            // 
            this.lstGuildRequests.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstGuildRequests.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader51,
            this.columnHeader52,
            this.columnHeader53,
            this.columnHeader54,
            this.columnHeader55,
            this.columnHeader56,
            this.columnHeader57,
            this.columnHeader58});
            this.lstGuildRequests.FullRowSelect = true;
            this.lstGuildRequests.Location = new System.Drawing.Point(-1, 0);
            this.lstGuildRequests.Name = "lstGuildRequests";
            this.lstGuildRequests.ShowItemToolTips = true;
            this.lstGuildRequests.Size = new System.Drawing.Size(634, 500);
            this.lstGuildRequests.TabIndex = 0;
            this.lstGuildRequests.UseCompatibleStateImageBehavior = false;
            this.lstGuildRequests.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader51
            // 
            this.columnHeader51.Text = "имя";
            this.columnHeader51.Width = 120;
            // 
            // columnHeader52
            // 
            this.columnHeader52.Text = "Т";
            this.columnHeader52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader52.Width = 30;
            // 
            // columnHeader53
            // 
            this.columnHeader53.Text = "Ш";
            this.columnHeader53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader53.Width = 40;
            // 
            // columnHeader54
            // 
            this.columnHeader54.Text = "Д";
            this.columnHeader54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader54.Width = 40;
            // 
            // columnHeader55
            // 
            this.columnHeader55.Text = "ф.";
            this.columnHeader55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader55.Width = 40;
            // 
            // columnHeader56
            // 
            this.columnHeader56.Text = "с.";
            this.columnHeader56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader56.Width = 40;
            // 
            // columnHeader57
            // 
            this.columnHeader57.Text = "яд";
            this.columnHeader57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader57.Width = 40;
            // 
            // columnHeader58
            // 
            this.columnHeader58.Text = "действует до";
            this.columnHeader58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader58.Width = 140;
            // 
            // tabPage13
            // 
            this.tabPage13.AutoScroll = true;
            this.tabPage13.Controls.Add(this.dtGuildCheckTo);
            this.tabPage13.Controls.Add(this.label57);
            this.tabPage13.Controls.Add(this.dtGuildCheckFrom);
            this.tabPage13.Controls.Add(this.label56);
            this.tabPage13.Controls.Add(this.btnDeleteGuildMission);
            this.tabPage13.Controls.Add(this.btnCreateGuildMission);
            this.tabPage13.Controls.Add(this.lblGuildProfileMode);
            this.tabPage13.Controls.Add(this.cbGuildProfile);
            this.tabPage13.Controls.Add(this.label12);
            this.tabPage13.Controls.Add(this.cbGuildBuffs);
            this.tabPage13.Controls.Add(this.chkGuildBuffs);
            this.tabPage13.Controls.Add(this.nGuildMissionHit4);
            this.tabPage13.Controls.Add(this.label91);
            this.tabPage13.Controls.Add(this.cbGuildMissionHit4);
            this.tabPage13.Controls.Add(this.chkGuildMissionHit4);
            this.tabPage13.Controls.Add(this.cbGuildMissionItemsProfile4);
            this.tabPage13.Controls.Add(this.chkGuildMissionItemsProfile4);
            this.tabPage13.Controls.Add(this.label90);
            this.tabPage13.Controls.Add(this.label63);
            this.tabPage13.Controls.Add(this.nGuildMissionHit1);
            this.tabPage13.Controls.Add(this.label62);
            this.tabPage13.Controls.Add(this.chkAddToTopQueue);
            this.tabPage13.Controls.Add(this.btnPrepareBossList);
            this.tabPage13.Controls.Add(this.dtPrepareGuildMissionTime);
            this.tabPage13.Controls.Add(this.chkPrepareGuildMissionTime);
            this.tabPage13.Controls.Add(this.label61);
            this.tabPage13.Controls.Add(this.groupBox11);
            this.tabPage13.Controls.Add(this.chkClearQueueBefore);
            this.tabPage13.Controls.Add(this.chkAddRecidivistsToQueue);
            this.tabPage13.Controls.Add(this.label60);
            this.tabPage13.Controls.Add(this.nRetreatBattleLevel);
            this.tabPage13.Controls.Add(this.chkRetreatBattle);
            this.tabPage13.Controls.Add(this.lblGuildMissionTimeToCraft);
            this.tabPage13.Controls.Add(this.label55);
            this.tabPage13.Controls.Add(this.btnGuildMissionStop);
            this.tabPage13.Controls.Add(this.label53);
            this.tabPage13.Controls.Add(this.nGuildMissionWait);
            this.tabPage13.Controls.Add(this.chkGuldMissionWait);
            this.tabPage13.Controls.Add(this.btnExecGuildMission);
            this.tabPage13.Controls.Add(this.txtGuildMissionMessageText);
            this.tabPage13.Controls.Add(this.chkGuildMissionSendMessage);
            this.tabPage13.Controls.Add(this.cbGuildMissionItemsProfile3);
            this.tabPage13.Controls.Add(this.chkGuildMissionItemsProfile3);
            this.tabPage13.Controls.Add(this.cbGuildMissionHit2);
            this.tabPage13.Controls.Add(this.label54);
            this.tabPage13.Controls.Add(this.nGuildMissionHit2);
            this.tabPage13.Controls.Add(this.chkGuildMissionHit2);
            this.tabPage13.Controls.Add(this.cbGuildMissionItemsProfile2);
            this.tabPage13.Controls.Add(this.chkGuildMissionItemsProfile2);
            this.tabPage13.Controls.Add(this.cbGuildMissionHit1);
            this.tabPage13.Controls.Add(this.chkGuildMissionHit1);
            this.tabPage13.Controls.Add(this.chkActiveteItems);
            this.tabPage13.Controls.Add(this.cbGuildMissionItemsProfile1);
            this.tabPage13.Controls.Add(this.chkGuildMissionItemsProfile1);
            this.tabPage13.Controls.Add(this.label52);
            this.tabPage13.Controls.Add(this.cbGuildMissionBoss);
            this.tabPage13.Controls.Add(this.chkGuildMissionBoss);
            this.tabPage13.Controls.Add(this.dtGuildMissionTime);
            this.tabPage13.Controls.Add(this.chkGuildMissionTime);
            this.tabPage13.Location = new System.Drawing.Point(4, 22);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(635, 506);
            this.tabPage13.TabIndex = 3;
            this.tabPage13.Text = "Рейды";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // dtGuildCheckTo
            // 
            this.dtGuildCheckTo.CustomFormat = "HH:mm";
            this.dtGuildCheckTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtGuildCheckTo.Location = new System.Drawing.Point(202, 25);
            this.dtGuildCheckTo.Name = "dtGuildCheckTo";
            this.dtGuildCheckTo.ShowUpDown = true;
            this.dtGuildCheckTo.Size = new System.Drawing.Size(50, 20);
            this.dtGuildCheckTo.TabIndex = 63;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(179, 28);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(19, 13);
            this.label57.TabIndex = 62;
            this.label57.Text = "по";
            // 
            // dtGuildCheckFrom
            // 
            this.dtGuildCheckFrom.CustomFormat = "HH:mm";
            this.dtGuildCheckFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtGuildCheckFrom.Location = new System.Drawing.Point(126, 25);
            this.dtGuildCheckFrom.Name = "dtGuildCheckFrom";
            this.dtGuildCheckFrom.ShowUpDown = true;
            this.dtGuildCheckFrom.Size = new System.Drawing.Size(50, 20);
            this.dtGuildCheckFrom.TabIndex = 61;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(4, 28);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(113, 13);
            this.label56.TabIndex = 60;
            this.label56.Text = "время учета урона: с";
            // 
            // btnDeleteGuildMission
            // 
            this.btnDeleteGuildMission.Location = new System.Drawing.Point(306, 0);
            this.btnDeleteGuildMission.Name = "btnDeleteGuildMission";
            this.btnDeleteGuildMission.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteGuildMission.TabIndex = 59;
            this.btnDeleteGuildMission.Text = "Удалить";
            this.btnDeleteGuildMission.UseVisualStyleBackColor = true;
            this.btnDeleteGuildMission.Click += new System.EventHandler(this.btnDeleteGuildMission_Click);
            // 
            // btnCreateGuildMission
            // 
            this.btnCreateGuildMission.Location = new System.Drawing.Point(231, 0);
            this.btnCreateGuildMission.Name = "btnCreateGuildMission";
            this.btnCreateGuildMission.Size = new System.Drawing.Size(75, 23);
            this.btnCreateGuildMission.TabIndex = 58;
            this.btnCreateGuildMission.Text = "Создать";
            this.btnCreateGuildMission.UseVisualStyleBackColor = true;
            this.btnCreateGuildMission.Click += new System.EventHandler(this.btnCreateGuildMission_Click);
            // 
            // lblGuildProfileMode
            // 
            this.lblGuildProfileMode.AutoSize = true;
            this.lblGuildProfileMode.Location = new System.Drawing.Point(404, 5);
            this.lblGuildProfileMode.Name = "lblGuildProfileMode";
            this.lblGuildProfileMode.Size = new System.Drawing.Size(41, 13);
            this.lblGuildProfileMode.TabIndex = 57;
            this.lblGuildProfileMode.Text = "label13";
            // 
            // cbGuildProfile
            // 
            this.cbGuildProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildProfile.FormattingEnabled = true;
            this.cbGuildProfile.Items.AddRange(new object[] {
            "Основной",
            "Понедельник",
            "Вторник",
            "Среда",
            "Четверг",
            "Пятница",
            "Суббота",
            "Воскресенье"});
            this.cbGuildProfile.Location = new System.Drawing.Point(104, 2);
            this.cbGuildProfile.Name = "cbGuildProfile";
            this.cbGuildProfile.Size = new System.Drawing.Size(121, 21);
            this.cbGuildProfile.TabIndex = 56;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(4, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(94, 13);
            this.label12.TabIndex = 55;
            this.label12.Text = "Профиль миссии";
            // 
            // cbGuildBuffs
            // 
            this.cbGuildBuffs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildBuffs.FormattingEnabled = true;
            this.cbGuildBuffs.Location = new System.Drawing.Point(156, 215);
            this.cbGuildBuffs.Name = "cbGuildBuffs";
            this.cbGuildBuffs.Size = new System.Drawing.Size(121, 21);
            this.cbGuildBuffs.TabIndex = 54;
            // 
            // chkGuildBuffs
            // 
            this.chkGuildBuffs.AutoSize = true;
            this.chkGuildBuffs.Location = new System.Drawing.Point(4, 218);
            this.chkGuildBuffs.Name = "chkGuildBuffs";
            this.chkGuildBuffs.Size = new System.Drawing.Size(146, 17);
            this.chkGuildBuffs.TabIndex = 53;
            this.chkGuildBuffs.Text = "активировать усиление";
            this.chkGuildBuffs.UseVisualStyleBackColor = true;
            // 
            // nGuildMissionHit4
            // 
            this.nGuildMissionHit4.Location = new System.Drawing.Point(156, 320);
            this.nGuildMissionHit4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nGuildMissionHit4.Name = "nGuildMissionHit4";
            this.nGuildMissionHit4.Size = new System.Drawing.Size(45, 20);
            this.nGuildMissionHit4.TabIndex = 50;
            this.nGuildMissionHit4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nGuildMissionHit4.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(209, 322);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(90, 13);
            this.label91.TabIndex = 49;
            this.label91.Text = "ударов оружием";
            // 
            // cbGuildMissionHit4
            // 
            this.cbGuildMissionHit4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionHit4.FormattingEnabled = true;
            this.cbGuildMissionHit4.Items.AddRange(new object[] {
            "финка",
            "самопал",
            "яд"});
            this.cbGuildMissionHit4.Location = new System.Drawing.Point(300, 318);
            this.cbGuildMissionHit4.Name = "cbGuildMissionHit4";
            this.cbGuildMissionHit4.Size = new System.Drawing.Size(68, 21);
            this.cbGuildMissionHit4.TabIndex = 48;
            // 
            // chkGuildMissionHit4
            // 
            this.chkGuildMissionHit4.AutoSize = true;
            this.chkGuildMissionHit4.Location = new System.Drawing.Point(74, 321);
            this.chkGuildMissionHit4.Name = "chkGuildMissionHit4";
            this.chkGuildMissionHit4.Size = new System.Drawing.Size(76, 17);
            this.chkGuildMissionHit4.TabIndex = 47;
            this.chkGuildMissionHit4.Text = "и нанести";
            this.chkGuildMissionHit4.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionItemsProfile4
            // 
            this.cbGuildMissionItemsProfile4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionItemsProfile4.FormattingEnabled = true;
            this.cbGuildMissionItemsProfile4.Location = new System.Drawing.Point(243, 297);
            this.cbGuildMissionItemsProfile4.Name = "cbGuildMissionItemsProfile4";
            this.cbGuildMissionItemsProfile4.Size = new System.Drawing.Size(245, 21);
            this.cbGuildMissionItemsProfile4.TabIndex = 46;
            // 
            // chkGuildMissionItemsProfile4
            // 
            this.chkGuildMissionItemsProfile4.AutoSize = true;
            this.chkGuildMissionItemsProfile4.Location = new System.Drawing.Point(74, 301);
            this.chkGuildMissionItemsProfile4.Name = "chkGuildMissionItemsProfile4";
            this.chkGuildMissionItemsProfile4.Size = new System.Drawing.Size(166, 17);
            this.chkGuildMissionItemsProfile4.TabIndex = 45;
            this.chkGuildMissionItemsProfile4.Text = "установить ЗШ по профилю";
            this.chkGuildMissionItemsProfile4.UseVisualStyleBackColor = true;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(30, 302);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(38, 13);
            this.label90.TabIndex = 44;
            this.label90.Text = "потом";
            // 
            // label63
            // 
            this.label63.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label63.Location = new System.Drawing.Point(4, 148);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(626, 2);
            this.label63.TabIndex = 43;
            // 
            // nGuildMissionHit1
            // 
            this.nGuildMissionHit1.Location = new System.Drawing.Point(112, 278);
            this.nGuildMissionHit1.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nGuildMissionHit1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nGuildMissionHit1.Name = "nGuildMissionHit1";
            this.nGuildMissionHit1.Size = new System.Drawing.Size(45, 20);
            this.nGuildMissionHit1.TabIndex = 42;
            this.nGuildMissionHit1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nGuildMissionHit1.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(165, 280);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(90, 13);
            this.label62.TabIndex = 41;
            this.label62.Text = "ударов оружием";
            // 
            // chkAddToTopQueue
            // 
            this.chkAddToTopQueue.AutoSize = true;
            this.chkAddToTopQueue.Location = new System.Drawing.Point(30, 109);
            this.chkAddToTopQueue.Name = "chkAddToTopQueue";
            this.chkAddToTopQueue.Size = new System.Drawing.Size(279, 17);
            this.chkAddToTopQueue.TabIndex = 40;
            this.chkAddToTopQueue.Text = "добавлять сохраненный список в начало очереди";
            this.chkAddToTopQueue.UseVisualStyleBackColor = true;
            // 
            // btnPrepareBossList
            // 
            this.btnPrepareBossList.Location = new System.Drawing.Point(157, 50);
            this.btnPrepareBossList.Name = "btnPrepareBossList";
            this.btnPrepareBossList.Size = new System.Drawing.Size(126, 23);
            this.btnPrepareBossList.TabIndex = 39;
            this.btnPrepareBossList.Text = "Выполнить сейчас";
            this.btnPrepareBossList.UseVisualStyleBackColor = true;
            this.btnPrepareBossList.Click += new System.EventHandler(this.btnPrepareBossList_Click);
            // 
            // dtPrepareGuildMissionTime
            // 
            this.dtPrepareGuildMissionTime.CustomFormat = "HH:mm";
            this.dtPrepareGuildMissionTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPrepareGuildMissionTime.Location = new System.Drawing.Point(91, 52);
            this.dtPrepareGuildMissionTime.Name = "dtPrepareGuildMissionTime";
            this.dtPrepareGuildMissionTime.ShowUpDown = true;
            this.dtPrepareGuildMissionTime.Size = new System.Drawing.Size(52, 20);
            this.dtPrepareGuildMissionTime.TabIndex = 38;
            // 
            // chkPrepareGuildMissionTime
            // 
            this.chkPrepareGuildMissionTime.AutoSize = true;
            this.chkPrepareGuildMissionTime.Location = new System.Drawing.Point(4, 54);
            this.chkPrepareGuildMissionTime.Name = "chkPrepareGuildMissionTime";
            this.chkPrepareGuildMissionTime.Size = new System.Drawing.Size(87, 17);
            this.chkPrepareGuildMissionTime.TabIndex = 37;
            this.chkPrepareGuildMissionTime.Text = "в это время";
            this.chkPrepareGuildMissionTime.UseVisualStyleBackColor = true;
            // 
            // label61
            // 
            this.label61.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label61.ForeColor = System.Drawing.Color.Blue;
            this.label61.Location = new System.Drawing.Point(475, 61);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(153, 48);
            this.label61.TabIndex = 36;
            this.label61.Text = "сохраняется список боссов из очереди нападений на закладке \"Боссы\"";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.btnLoadAttackForMissionList);
            this.groupBox11.Controls.Add(this.btnSaveAttackForMissionList);
            this.groupBox11.Location = new System.Drawing.Point(301, 69);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(169, 41);
            this.groupBox11.TabIndex = 35;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "список для миссии";
            // 
            // btnLoadAttackForMissionList
            // 
            this.btnLoadAttackForMissionList.Location = new System.Drawing.Point(89, 14);
            this.btnLoadAttackForMissionList.Name = "btnLoadAttackForMissionList";
            this.btnLoadAttackForMissionList.Size = new System.Drawing.Size(75, 23);
            this.btnLoadAttackForMissionList.TabIndex = 35;
            this.btnLoadAttackForMissionList.Text = "Загрузить";
            this.btnLoadAttackForMissionList.UseVisualStyleBackColor = true;
            this.btnLoadAttackForMissionList.Click += new System.EventHandler(this.btnLoadAttackForMissionList_Click);
            // 
            // btnSaveAttackForMissionList
            // 
            this.btnSaveAttackForMissionList.Location = new System.Drawing.Point(6, 14);
            this.btnSaveAttackForMissionList.Name = "btnSaveAttackForMissionList";
            this.btnSaveAttackForMissionList.Size = new System.Drawing.Size(74, 23);
            this.btnSaveAttackForMissionList.TabIndex = 34;
            this.btnSaveAttackForMissionList.Text = "Сохранить";
            this.btnSaveAttackForMissionList.UseVisualStyleBackColor = true;
            this.btnSaveAttackForMissionList.Click += new System.EventHandler(this.btnSaveAttackForMissionList_Click);
            // 
            // chkClearQueueBefore
            // 
            this.chkClearQueueBefore.AutoSize = true;
            this.chkClearQueueBefore.Location = new System.Drawing.Point(30, 91);
            this.chkClearQueueBefore.Name = "chkClearQueueBefore";
            this.chkClearQueueBefore.Size = new System.Drawing.Size(242, 17);
            this.chkClearQueueBefore.TabIndex = 33;
            this.chkClearQueueBefore.Text = "предварительно очистив то, что там было.";
            this.chkClearQueueBefore.UseVisualStyleBackColor = true;
            // 
            // chkAddRecidivistsToQueue
            // 
            this.chkAddRecidivistsToQueue.AutoSize = true;
            this.chkAddRecidivistsToQueue.Location = new System.Drawing.Point(4, 72);
            this.chkAddRecidivistsToQueue.Name = "chkAddRecidivistsToQueue";
            this.chkAddRecidivistsToQueue.Size = new System.Drawing.Size(297, 17);
            this.chkAddRecidivistsToQueue.TabIndex = 32;
            this.chkAddRecidivistsToQueue.Text = "поставить в очередь нападений сохраненный список";
            this.chkAddRecidivistsToQueue.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(430, 128);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(66, 13);
            this.label60.TabIndex = 31;
            this.label60.Text = "- слить бой.";
            // 
            // nRetreatBattleLevel
            // 
            this.nRetreatBattleLevel.Location = new System.Drawing.Point(369, 126);
            this.nRetreatBattleLevel.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.nRetreatBattleLevel.Name = "nRetreatBattleLevel";
            this.nRetreatBattleLevel.Size = new System.Drawing.Size(56, 20);
            this.nRetreatBattleLevel.TabIndex = 30;
            this.nRetreatBattleLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nRetreatBattleLevel.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // chkRetreatBattle
            // 
            this.chkRetreatBattle.AutoSize = true;
            this.chkRetreatBattle.Location = new System.Drawing.Point(4, 126);
            this.chkRetreatBattle.Name = "chkRetreatBattle";
            this.chkRetreatBattle.Size = new System.Drawing.Size(365, 17);
            this.chkRetreatBattle.TabIndex = 29;
            this.chkRetreatBattle.Text = "если текущий босс - не рецедивист и у него осталось больше, чем";
            this.chkRetreatBattle.UseVisualStyleBackColor = true;
            // 
            // lblGuildMissionTimeToCraft
            // 
            this.lblGuildMissionTimeToCraft.AutoSize = true;
            this.lblGuildMissionTimeToCraft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblGuildMissionTimeToCraft.ForeColor = System.Drawing.Color.DarkRed;
            this.lblGuildMissionTimeToCraft.Location = new System.Drawing.Point(449, 177);
            this.lblGuildMissionTimeToCraft.Name = "lblGuildMissionTimeToCraft";
            this.lblGuildMissionTimeToCraft.Size = new System.Drawing.Size(88, 16);
            this.lblGuildMissionTimeToCraft.TabIndex = 28;
            this.lblGuildMissionTimeToCraft.Text = "                    ";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(2, 240);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(153, 13);
            this.label55.TabIndex = 27;
            this.label55.Text = "Если усиление ЗШ доступно ";
            // 
            // btnGuildMissionStop
            // 
            this.btnGuildMissionStop.Enabled = false;
            this.btnGuildMissionStop.Location = new System.Drawing.Point(289, 154);
            this.btnGuildMissionStop.Name = "btnGuildMissionStop";
            this.btnGuildMissionStop.Size = new System.Drawing.Size(75, 23);
            this.btnGuildMissionStop.TabIndex = 26;
            this.btnGuildMissionStop.Text = "Остановить";
            this.btnGuildMissionStop.UseVisualStyleBackColor = true;
            this.btnGuildMissionStop.Click += new System.EventHandler(this.btnGuildMissionStop_Click);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(387, 179);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(37, 13);
            this.label53.TabIndex = 25;
            this.label53.Text = "минут";
            // 
            // nGuildMissionWait
            // 
            this.nGuildMissionWait.Location = new System.Drawing.Point(329, 177);
            this.nGuildMissionWait.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nGuildMissionWait.Name = "nGuildMissionWait";
            this.nGuildMissionWait.Size = new System.Drawing.Size(53, 20);
            this.nGuildMissionWait.TabIndex = 24;
            this.nGuildMissionWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chkGuldMissionWait
            // 
            this.chkGuldMissionWait.AutoSize = true;
            this.chkGuldMissionWait.Location = new System.Drawing.Point(4, 178);
            this.chkGuldMissionWait.Name = "chkGuldMissionWait";
            this.chkGuldMissionWait.Size = new System.Drawing.Size(328, 17);
            this.chkGuldMissionWait.TabIndex = 23;
            this.chkGuldMissionWait.Text = "подождать перезарядки ЗШ, если до нее осталось меньше";
            this.chkGuldMissionWait.UseVisualStyleBackColor = true;
            // 
            // btnExecGuildMission
            // 
            this.btnExecGuildMission.Location = new System.Drawing.Point(157, 154);
            this.btnExecGuildMission.Name = "btnExecGuildMission";
            this.btnExecGuildMission.Size = new System.Drawing.Size(126, 23);
            this.btnExecGuildMission.TabIndex = 22;
            this.btnExecGuildMission.Text = "Выполнить сейчас";
            this.btnExecGuildMission.UseVisualStyleBackColor = true;
            this.btnExecGuildMission.Click += new System.EventHandler(this.btnExecGuildMission_Click);
            // 
            // txtGuildMissionMessageText
            // 
            this.txtGuildMissionMessageText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGuildMissionMessageText.Location = new System.Drawing.Point(243, 402);
            this.txtGuildMissionMessageText.Name = "txtGuildMissionMessageText";
            this.txtGuildMissionMessageText.Size = new System.Drawing.Size(368, 20);
            this.txtGuildMissionMessageText.TabIndex = 21;
            // 
            // chkGuildMissionSendMessage
            // 
            this.chkGuildMissionSendMessage.AutoSize = true;
            this.chkGuildMissionSendMessage.Location = new System.Drawing.Point(4, 404);
            this.chkGuildMissionSendMessage.Name = "chkGuildMissionSendMessage";
            this.chkGuildMissionSendMessage.Size = new System.Drawing.Size(233, 17);
            this.chkGuildMissionSendMessage.TabIndex = 20;
            this.chkGuildMissionSendMessage.Text = "и написать в группу бригады сообщение";
            this.chkGuildMissionSendMessage.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionItemsProfile3
            // 
            this.cbGuildMissionItemsProfile3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionItemsProfile3.FormattingEnabled = true;
            this.cbGuildMissionItemsProfile3.Location = new System.Drawing.Point(230, 381);
            this.cbGuildMissionItemsProfile3.Name = "cbGuildMissionItemsProfile3";
            this.cbGuildMissionItemsProfile3.Size = new System.Drawing.Size(245, 21);
            this.cbGuildMissionItemsProfile3.TabIndex = 19;
            // 
            // chkGuildMissionItemsProfile3
            // 
            this.chkGuildMissionItemsProfile3.AutoSize = true;
            this.chkGuildMissionItemsProfile3.Location = new System.Drawing.Point(4, 383);
            this.chkGuildMissionItemsProfile3.Name = "chkGuildMissionItemsProfile3";
            this.chkGuildMissionItemsProfile3.Size = new System.Drawing.Size(230, 17);
            this.chkGuildMissionItemsProfile3.TabIndex = 18;
            this.chkGuildMissionItemsProfile3.Text = "после этого установить ЗШ по профилю";
            this.chkGuildMissionItemsProfile3.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionHit2
            // 
            this.cbGuildMissionHit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionHit2.FormattingEnabled = true;
            this.cbGuildMissionHit2.Items.AddRange(new object[] {
            "финка",
            "самопал",
            "яд"});
            this.cbGuildMissionHit2.Location = new System.Drawing.Point(256, 360);
            this.cbGuildMissionHit2.Name = "cbGuildMissionHit2";
            this.cbGuildMissionHit2.Size = new System.Drawing.Size(68, 21);
            this.cbGuildMissionHit2.TabIndex = 17;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(165, 364);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(90, 13);
            this.label54.TabIndex = 16;
            this.label54.Text = "ударов оружием";
            // 
            // nGuildMissionHit2
            // 
            this.nGuildMissionHit2.Location = new System.Drawing.Point(112, 363);
            this.nGuildMissionHit2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nGuildMissionHit2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nGuildMissionHit2.Name = "nGuildMissionHit2";
            this.nGuildMissionHit2.Size = new System.Drawing.Size(45, 20);
            this.nGuildMissionHit2.TabIndex = 15;
            this.nGuildMissionHit2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nGuildMissionHit2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkGuildMissionHit2
            // 
            this.chkGuildMissionHit2.AutoSize = true;
            this.chkGuildMissionHit2.Location = new System.Drawing.Point(30, 364);
            this.chkGuildMissionHit2.Name = "chkGuildMissionHit2";
            this.chkGuildMissionHit2.Size = new System.Drawing.Size(76, 17);
            this.chkGuildMissionHit2.TabIndex = 14;
            this.chkGuildMissionHit2.Text = "и нанести";
            this.chkGuildMissionHit2.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionItemsProfile2
            // 
            this.cbGuildMissionItemsProfile2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionItemsProfile2.FormattingEnabled = true;
            this.cbGuildMissionItemsProfile2.Location = new System.Drawing.Point(230, 339);
            this.cbGuildMissionItemsProfile2.Name = "cbGuildMissionItemsProfile2";
            this.cbGuildMissionItemsProfile2.Size = new System.Drawing.Size(245, 21);
            this.cbGuildMissionItemsProfile2.TabIndex = 13;
            // 
            // chkGuildMissionItemsProfile2
            // 
            this.chkGuildMissionItemsProfile2.AutoSize = true;
            this.chkGuildMissionItemsProfile2.Location = new System.Drawing.Point(4, 341);
            this.chkGuildMissionItemsProfile2.Name = "chkGuildMissionItemsProfile2";
            this.chkGuildMissionItemsProfile2.Size = new System.Drawing.Size(201, 17);
            this.chkGuildMissionItemsProfile2.TabIndex = 12;
            this.chkGuildMissionItemsProfile2.Text = "иначе, установить ЗШ по профилю";
            this.chkGuildMissionItemsProfile2.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionHit1
            // 
            this.cbGuildMissionHit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionHit1.FormattingEnabled = true;
            this.cbGuildMissionHit1.Items.AddRange(new object[] {
            "финка",
            "самопал",
            "яд"});
            this.cbGuildMissionHit1.Location = new System.Drawing.Point(256, 276);
            this.cbGuildMissionHit1.Name = "cbGuildMissionHit1";
            this.cbGuildMissionHit1.Size = new System.Drawing.Size(68, 21);
            this.cbGuildMissionHit1.TabIndex = 11;
            // 
            // chkGuildMissionHit1
            // 
            this.chkGuildMissionHit1.AutoSize = true;
            this.chkGuildMissionHit1.Location = new System.Drawing.Point(30, 279);
            this.chkGuildMissionHit1.Name = "chkGuildMissionHit1";
            this.chkGuildMissionHit1.Size = new System.Drawing.Size(76, 17);
            this.chkGuildMissionHit1.TabIndex = 8;
            this.chkGuildMissionHit1.Text = "и нанести";
            this.chkGuildMissionHit1.UseVisualStyleBackColor = true;
            // 
            // chkActiveteItems
            // 
            this.chkActiveteItems.AutoSize = true;
            this.chkActiveteItems.Location = new System.Drawing.Point(452, 258);
            this.chkActiveteItems.Name = "chkActiveteItems";
            this.chkActiveteItems.Size = new System.Drawing.Size(165, 17);
            this.chkActiveteItems.TabIndex = 7;
            this.chkActiveteItems.Text = "активировать усиление ЗШ";
            this.chkActiveteItems.UseVisualStyleBackColor = true;
            // 
            // cbGuildMissionItemsProfile1
            // 
            this.cbGuildMissionItemsProfile1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionItemsProfile1.FormattingEnabled = true;
            this.cbGuildMissionItemsProfile1.Location = new System.Drawing.Point(200, 255);
            this.cbGuildMissionItemsProfile1.Name = "cbGuildMissionItemsProfile1";
            this.cbGuildMissionItemsProfile1.Size = new System.Drawing.Size(245, 21);
            this.cbGuildMissionItemsProfile1.TabIndex = 6;
            // 
            // chkGuildMissionItemsProfile1
            // 
            this.chkGuildMissionItemsProfile1.AutoSize = true;
            this.chkGuildMissionItemsProfile1.Location = new System.Drawing.Point(30, 258);
            this.chkGuildMissionItemsProfile1.Name = "chkGuildMissionItemsProfile1";
            this.chkGuildMissionItemsProfile1.Size = new System.Drawing.Size(166, 17);
            this.chkGuildMissionItemsProfile1.TabIndex = 5;
            this.chkGuildMissionItemsProfile1.Text = "установить ЗШ по профилю";
            this.chkGuildMissionItemsProfile1.UseVisualStyleBackColor = true;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(194, 199);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(290, 13);
            this.label52.TabIndex = 4;
            this.label52.Text = "(если нет босса, а иначе бьем того, который уже стоит)";
            // 
            // cbGuildMissionBoss
            // 
            this.cbGuildMissionBoss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGuildMissionBoss.FormattingEnabled = true;
            this.cbGuildMissionBoss.Location = new System.Drawing.Point(85, 195);
            this.cbGuildMissionBoss.Name = "cbGuildMissionBoss";
            this.cbGuildMissionBoss.Size = new System.Drawing.Size(103, 21);
            this.cbGuildMissionBoss.TabIndex = 3;
            // 
            // chkGuildMissionBoss
            // 
            this.chkGuildMissionBoss.AutoSize = true;
            this.chkGuildMissionBoss.Location = new System.Drawing.Point(4, 198);
            this.chkGuildMissionBoss.Name = "chkGuildMissionBoss";
            this.chkGuildMissionBoss.Size = new System.Drawing.Size(82, 17);
            this.chkGuildMissionBoss.TabIndex = 2;
            this.chkGuildMissionBoss.Text = "напасть на";
            this.chkGuildMissionBoss.UseVisualStyleBackColor = true;
            // 
            // dtGuildMissionTime
            // 
            this.dtGuildMissionTime.CustomFormat = "HH:mm";
            this.dtGuildMissionTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtGuildMissionTime.Location = new System.Drawing.Point(91, 157);
            this.dtGuildMissionTime.Name = "dtGuildMissionTime";
            this.dtGuildMissionTime.ShowUpDown = true;
            this.dtGuildMissionTime.Size = new System.Drawing.Size(52, 20);
            this.dtGuildMissionTime.TabIndex = 1;
            // 
            // chkGuildMissionTime
            // 
            this.chkGuildMissionTime.AutoSize = true;
            this.chkGuildMissionTime.Location = new System.Drawing.Point(4, 159);
            this.chkGuildMissionTime.Name = "chkGuildMissionTime";
            this.chkGuildMissionTime.Size = new System.Drawing.Size(87, 17);
            this.chkGuildMissionTime.TabIndex = 0;
            this.chkGuildMissionTime.Text = "в это время";
            this.chkGuildMissionTime.UseVisualStyleBackColor = true;
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.lstGuilsSearchResult);
            this.tabPage12.Controls.Add(this.btnGuildSearch);
            this.tabPage12.Controls.Add(this.txtGuildid);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(635, 506);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Другие бригады";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // lstGuilsSearchResult
            // 
            this.lstGuilsSearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstGuilsSearchResult.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader42,
            this.columnHeader43,
            this.columnHeader11,
            this.columnHeader44,
            this.columnHeader45,
            this.columnHeader46,
            this.columnHeader47,
            this.columnHeader48,
            this.columnHeader49});
            this.lstGuilsSearchResult.FullRowSelect = true;
            this.lstGuilsSearchResult.Location = new System.Drawing.Point(0, 19);
            this.lstGuilsSearchResult.Name = "lstGuilsSearchResult";
            this.lstGuilsSearchResult.ShowItemToolTips = true;
            this.lstGuilsSearchResult.Size = new System.Drawing.Size(630, 483);
            this.lstGuilsSearchResult.TabIndex = 2;
            this.lstGuilsSearchResult.UseCompatibleStateImageBehavior = false;
            this.lstGuilsSearchResult.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "";
            this.columnHeader42.Width = 34;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "имя";
            this.columnHeader43.Width = 97;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "ур.";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader44
            // 
            this.columnHeader44.Text = "описание";
            this.columnHeader44.Width = 103;
            // 
            // columnHeader45
            // 
            this.columnHeader45.Text = "зеков";
            this.columnHeader45.Width = 50;
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "лидер";
            this.columnHeader46.Width = 97;
            // 
            // columnHeader47
            // 
            this.columnHeader47.Text = "основатель";
            this.columnHeader47.Width = 92;
            // 
            // columnHeader48
            // 
            this.columnHeader48.Text = "создана";
            this.columnHeader48.Width = 77;
            // 
            // columnHeader49
            // 
            this.columnHeader49.Text = "набор";
            this.columnHeader49.Width = 49;
            // 
            // btnGuildSearch
            // 
            this.btnGuildSearch.Location = new System.Drawing.Point(100, 0);
            this.btnGuildSearch.Name = "btnGuildSearch";
            this.btnGuildSearch.Size = new System.Drawing.Size(75, 20);
            this.btnGuildSearch.TabIndex = 1;
            this.btnGuildSearch.Text = "Поиск";
            this.btnGuildSearch.UseVisualStyleBackColor = true;
            this.btnGuildSearch.Click += new System.EventHandler(this.btnGuildSearch_Click);
            // 
            // txtGuildid
            // 
            this.txtGuildid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGuildid.Location = new System.Drawing.Point(0, 0);
            this.txtGuildid.Name = "txtGuildid";
            this.txtGuildid.Size = new System.Drawing.Size(100, 20);
            this.txtGuildid.TabIndex = 0;
            // 
            // btnRefreshGuildList
            // 
            this.btnRefreshGuildList.Location = new System.Drawing.Point(0, 0);
            this.btnRefreshGuildList.Name = "btnRefreshGuildList";
            this.btnRefreshGuildList.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshGuildList.TabIndex = 1;
            this.btnRefreshGuildList.Text = "Обновить";
            this.btnRefreshGuildList.UseVisualStyleBackColor = true;
            this.btnRefreshGuildList.Click += new System.EventHandler(this.btnRefreshGuildList_Click);
            // 
            // txtGroupForGuildCheck
            // 
            this.txtGroupForGuildCheck.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGroupForGuildCheck.Location = new System.Drawing.Point(177, 0);
            this.txtGroupForGuildCheck.Name = "txtGroupForGuildCheck";
            this.txtGroupForGuildCheck.Size = new System.Drawing.Size(100, 20);
            this.txtGroupForGuildCheck.TabIndex = 2;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(84, 3);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(87, 13);
            this.label51.TabIndex = 1;
            this.label51.Text = "группа бригады";
            // 
            // tabPage23
            // 
            this.tabPage23.Controls.Add(this.tabEvents);
            this.tabPage23.Controls.Add(this.lstSchedules);
            this.tabPage23.Location = new System.Drawing.Point(4, 22);
            this.tabPage23.Name = "tabPage23";
            this.tabPage23.Size = new System.Drawing.Size(642, 553);
            this.tabPage23.TabIndex = 9;
            this.tabPage23.Text = "События";
            this.tabPage23.UseVisualStyleBackColor = true;
            // 
            // tabEvents
            // 
            this.tabEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabEvents.Controls.Add(this.tabPage24);
            this.tabEvents.Controls.Add(this.tabPage25);
            this.tabEvents.Controls.Add(this.tabPage26);
            this.tabEvents.Controls.Add(this.tabPage27);
            this.tabEvents.Location = new System.Drawing.Point(0, 115);
            this.tabEvents.Margin = new System.Windows.Forms.Padding(0);
            this.tabEvents.Name = "tabEvents";
            this.tabEvents.SelectedIndex = 0;
            this.tabEvents.Size = new System.Drawing.Size(639, 438);
            this.tabEvents.TabIndex = 11;
            // 
            // tabPage24
            // 
            this.tabPage24.Controls.Add(this.lblEventExp);
            this.tabPage24.Controls.Add(this.label101);
            this.tabPage24.Controls.Add(this.lblEventLevel);
            this.tabPage24.Controls.Add(this.label100);
            this.tabPage24.Controls.Add(this.lblEventPoints);
            this.tabPage24.Controls.Add(this.cbEventJob);
            this.tabPage24.Controls.Add(this.lblEventInfo);
            this.tabPage24.Controls.Add(this.nEventJob);
            this.tabPage24.Controls.Add(this.chkAutoAcceptEventGift);
            this.tabPage24.Controls.Add(this.label102);
            this.tabPage24.Controls.Add(this.prEventJob);
            this.tabPage24.Controls.Add(this.listEventJob);
            this.tabPage24.Controls.Add(this.chkAutoCheckEventJob);
            this.tabPage24.Controls.Add(this.btnEventJob);
            this.tabPage24.Location = new System.Drawing.Point(4, 22);
            this.tabPage24.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage24.Name = "tabPage24";
            this.tabPage24.Size = new System.Drawing.Size(631, 412);
            this.tabPage24.TabIndex = 0;
            this.tabPage24.Text = "Готовь смену";
            this.tabPage24.UseVisualStyleBackColor = true;
            // 
            // lblEventExp
            // 
            this.lblEventExp.AutoSize = true;
            this.lblEventExp.Location = new System.Drawing.Point(3, 111);
            this.lblEventExp.Name = "lblEventExp";
            this.lblEventExp.Size = new System.Drawing.Size(47, 13);
            this.lblEventExp.TabIndex = 14;
            this.lblEventExp.Text = "label103";
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(3, 10);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(63, 13);
            this.label101.TabIndex = 2;
            this.label101.Text = "Выполнять";
            // 
            // lblEventLevel
            // 
            this.lblEventLevel.AutoSize = true;
            this.lblEventLevel.Location = new System.Drawing.Point(3, 95);
            this.lblEventLevel.Name = "lblEventLevel";
            this.lblEventLevel.Size = new System.Drawing.Size(47, 13);
            this.lblEventLevel.TabIndex = 13;
            this.lblEventLevel.Text = "label103";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(3, 32);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(50, 13);
            this.label100.TabIndex = 0;
            this.label100.Text = "Задание";
            // 
            // lblEventPoints
            // 
            this.lblEventPoints.AutoSize = true;
            this.lblEventPoints.Location = new System.Drawing.Point(3, 79);
            this.lblEventPoints.Name = "lblEventPoints";
            this.lblEventPoints.Size = new System.Drawing.Size(47, 13);
            this.lblEventPoints.TabIndex = 12;
            this.lblEventPoints.Text = "label103";
            // 
            // cbEventJob
            // 
            this.cbEventJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEventJob.FormattingEnabled = true;
            this.cbEventJob.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cbEventJob.Location = new System.Drawing.Point(68, 29);
            this.cbEventJob.Name = "cbEventJob";
            this.cbEventJob.Size = new System.Drawing.Size(50, 21);
            this.cbEventJob.TabIndex = 1;
            // 
            // lblEventInfo
            // 
            this.lblEventInfo.AutoSize = true;
            this.lblEventInfo.Location = new System.Drawing.Point(196, 5);
            this.lblEventInfo.Name = "lblEventInfo";
            this.lblEventInfo.Size = new System.Drawing.Size(47, 13);
            this.lblEventInfo.TabIndex = 11;
            this.lblEventInfo.Text = "label103";
            // 
            // nEventJob
            // 
            this.nEventJob.Location = new System.Drawing.Point(68, 8);
            this.nEventJob.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nEventJob.Name = "nEventJob";
            this.nEventJob.Size = new System.Drawing.Size(50, 20);
            this.nEventJob.TabIndex = 3;
            this.nEventJob.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkAutoAcceptEventGift
            // 
            this.chkAutoAcceptEventGift.AutoSize = true;
            this.chkAutoAcceptEventGift.Location = new System.Drawing.Point(199, 125);
            this.chkAutoAcceptEventGift.Name = "chkAutoAcceptEventGift";
            this.chkAutoAcceptEventGift.Size = new System.Drawing.Size(197, 17);
            this.chkAutoAcceptEventGift.TabIndex = 10;
            this.chkAutoAcceptEventGift.Text = "автоматически получать подгоны";
            this.chkAutoAcceptEventGift.UseVisualStyleBackColor = true;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(126, 10);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(25, 13);
            this.label102.TabIndex = 4;
            this.label102.Text = "раз";
            // 
            // listEventJob
            // 
            this.listEventJob.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader69,
            this.columnHeader70,
            this.columnHeader71});
            this.listEventJob.FullRowSelect = true;
            this.listEventJob.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listEventJob.Location = new System.Drawing.Point(199, 21);
            this.listEventJob.Name = "listEventJob";
            this.listEventJob.ShowItemToolTips = true;
            this.listEventJob.Size = new System.Drawing.Size(273, 87);
            this.listEventJob.TabIndex = 8;
            this.listEventJob.UseCompatibleStateImageBehavior = false;
            this.listEventJob.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader69
            // 
            this.columnHeader69.Text = "id";
            // 
            // columnHeader70
            // 
            this.columnHeader70.Text = "time";
            this.columnHeader70.Width = 120;
            // 
            // columnHeader71
            // 
            this.columnHeader71.Text = "count";
            // 
            // chkAutoCheckEventJob
            // 
            this.chkAutoCheckEventJob.AutoSize = true;
            this.chkAutoCheckEventJob.Location = new System.Drawing.Point(199, 110);
            this.chkAutoCheckEventJob.Name = "chkAutoCheckEventJob";
            this.chkAutoCheckEventJob.Size = new System.Drawing.Size(204, 17);
            this.chkAutoCheckEventJob.TabIndex = 9;
            this.chkAutoCheckEventJob.Text = "автоматически проверять задания";
            this.chkAutoCheckEventJob.UseVisualStyleBackColor = true;
            // 
            // btnEventJob
            // 
            this.btnEventJob.Location = new System.Drawing.Point(119, 27);
            this.btnEventJob.Name = "btnEventJob";
            this.btnEventJob.Size = new System.Drawing.Size(77, 23);
            this.btnEventJob.TabIndex = 5;
            this.btnEventJob.Text = "Выполнить";
            this.btnEventJob.UseVisualStyleBackColor = true;
            this.btnEventJob.Click += new System.EventHandler(this.btnEventJob_Click);
            // 
            // tabPage25
            // 
            this.tabPage25.Controls.Add(this.btnExecTombN);
            this.tabPage25.Controls.Add(this.label104);
            this.tabPage25.Controls.Add(this.nTomb);
            this.tabPage25.Controls.Add(this.label32);
            this.tabPage25.Controls.Add(this.label125);
            this.tabPage25.Controls.Add(this.lblTombMAPCount);
            this.tabPage25.Controls.Add(this.label123);
            this.tabPage25.Controls.Add(this.btnResetTumbAlart);
            this.tabPage25.Controls.Add(this.chkAutoTombPVP);
            this.tabPage25.Controls.Add(this.prTombPVP);
            this.tabPage25.Controls.Add(this.listItems);
            this.tabPage25.Controls.Add(this.label115);
            this.tabPage25.Controls.Add(this.btnExecTomb);
            this.tabPage25.Controls.Add(this.chkListItems);
            this.tabPage25.Controls.Add(this.label114);
            this.tabPage25.Controls.Add(this.lblAlarm);
            this.tabPage25.Controls.Add(this.label113);
            this.tabPage25.Controls.Add(this.cbTombMaps);
            this.tabPage25.Controls.Add(this.tumbPVPSchema);
            this.tabPage25.Location = new System.Drawing.Point(4, 22);
            this.tabPage25.Name = "tabPage25";
            this.tabPage25.Size = new System.Drawing.Size(631, 412);
            this.tabPage25.TabIndex = 1;
            this.tabPage25.Text = "Отработка";
            this.tabPage25.UseVisualStyleBackColor = true;
            // 
            // btnExecTombN
            // 
            this.btnExecTombN.Location = new System.Drawing.Point(546, 258);
            this.btnExecTombN.Name = "btnExecTombN";
            this.btnExecTombN.Size = new System.Drawing.Size(75, 23);
            this.btnExecTombN.TabIndex = 18;
            this.btnExecTombN.Text = "Делать";
            this.btnExecTombN.UseVisualStyleBackColor = true;
            this.btnExecTombN.Click += new System.EventHandler(this.btnExecTombN_Click);
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(521, 263);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(25, 13);
            this.label104.TabIndex = 16;
            this.label104.Text = "раз";
            // 
            // nTomb
            // 
            this.nTomb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nTomb.Location = new System.Drawing.Point(464, 261);
            this.nTomb.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nTomb.Name = "nTomb";
            this.nTomb.Size = new System.Drawing.Size(51, 20);
            this.nTomb.TabIndex = 15;
            this.nTomb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(362, 263);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(102, 13);
            this.label32.TabIndex = 14;
            this.label32.Text = "Скидывать палево";
            // 
            // label125
            // 
            this.label125.AutoSize = true;
            this.label125.Location = new System.Drawing.Point(212, 7);
            this.label125.Name = "label125";
            this.label125.Size = new System.Drawing.Size(25, 13);
            this.label125.TabIndex = 13;
            this.label125.Text = "раз";
            // 
            // lblTombMAPCount
            // 
            this.lblTombMAPCount.AutoSize = true;
            this.lblTombMAPCount.ForeColor = System.Drawing.Color.Maroon;
            this.lblTombMAPCount.Location = new System.Drawing.Point(183, 7);
            this.lblTombMAPCount.Name = "lblTombMAPCount";
            this.lblTombMAPCount.Size = new System.Drawing.Size(16, 13);
            this.lblTombMAPCount.TabIndex = 12;
            this.lblTombMAPCount.Text = "---";
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Location = new System.Drawing.Point(130, 7);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(53, 13);
            this.label123.TabIndex = 11;
            this.label123.Text = "Сделано:";
            // 
            // btnResetTumbAlart
            // 
            this.btnResetTumbAlart.Location = new System.Drawing.Point(378, 2);
            this.btnResetTumbAlart.Name = "btnResetTumbAlart";
            this.btnResetTumbAlart.Size = new System.Drawing.Size(75, 23);
            this.btnResetTumbAlart.TabIndex = 10;
            this.btnResetTumbAlart.Text = "Скинуть";
            this.btnResetTumbAlart.UseVisualStyleBackColor = true;
            this.btnResetTumbAlart.Click += new System.EventHandler(this.btnResetTumbAlart_Click);
            // 
            // chkAutoTombPVP
            // 
            this.chkAutoTombPVP.AutoSize = true;
            this.chkAutoTombPVP.Location = new System.Drawing.Point(486, 224);
            this.chkAutoTombPVP.Name = "chkAutoTombPVP";
            this.chkAutoTombPVP.Size = new System.Drawing.Size(104, 17);
            this.chkAutoTombPVP.TabIndex = 9;
            this.chkAutoTombPVP.Text = "Автоматически";
            this.chkAutoTombPVP.UseVisualStyleBackColor = true;
            // 
            // listItems
            // 
            this.listItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listItems.FormattingEnabled = true;
            this.listItems.Location = new System.Drawing.Point(486, 47);
            this.listItems.Name = "listItems";
            this.listItems.Size = new System.Drawing.Size(120, 171);
            this.listItems.TabIndex = 8;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(494, 31);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(53, 13);
            this.label115.TabIndex = 7;
            this.label115.Text = "Собрано:";
            // 
            // btnExecTomb
            // 
            this.btnExecTomb.Location = new System.Drawing.Point(497, 2);
            this.btnExecTomb.Name = "btnExecTomb";
            this.btnExecTomb.Size = new System.Drawing.Size(75, 23);
            this.btnExecTomb.TabIndex = 6;
            this.btnExecTomb.Text = "Выполнить";
            this.btnExecTomb.UseVisualStyleBackColor = true;
            this.btnExecTomb.Click += new System.EventHandler(this.btnExecTomb_Click);
            // 
            // chkListItems
            // 
            this.chkListItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.chkListItems.FormattingEnabled = true;
            this.chkListItems.Location = new System.Drawing.Point(360, 47);
            this.chkListItems.Name = "chkListItems";
            this.chkListItems.Size = new System.Drawing.Size(120, 182);
            this.chkListItems.TabIndex = 5;
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(358, 31);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(112, 13);
            this.label114.TabIndex = 4;
            this.label114.Text = "Собирать предметы:";
            // 
            // lblAlarm
            // 
            this.lblAlarm.AutoSize = true;
            this.lblAlarm.Location = new System.Drawing.Point(353, 7);
            this.lblAlarm.Name = "lblAlarm";
            this.lblAlarm.Size = new System.Drawing.Size(13, 13);
            this.lblAlarm.TabIndex = 3;
            this.lblAlarm.Text = "0";
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(296, 7);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(48, 13);
            this.label113.TabIndex = 2;
            this.label113.Text = "Палево:";
            // 
            // cbTombMaps
            // 
            this.cbTombMaps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTombMaps.FormattingEnabled = true;
            this.cbTombMaps.Location = new System.Drawing.Point(3, 4);
            this.cbTombMaps.Name = "cbTombMaps";
            this.cbTombMaps.Size = new System.Drawing.Size(121, 21);
            this.cbTombMaps.TabIndex = 1;
            // 
            // tabPage26
            // 
            this.tabPage26.Controls.Add(this.label126);
            this.tabPage26.Controls.Add(this.chkCollectionPVPUseCoffee);
            this.tabPage26.Controls.Add(this.btnExecCollectN);
            this.tabPage26.Controls.Add(this.nCollect);
            this.tabPage26.Controls.Add(this.label131);
            this.tabPage26.Controls.Add(this.chkAutoCollectionPVP);
            this.tabPage26.Controls.Add(this.groupBox22);
            this.tabPage26.Controls.Add(this.lblCoffee);
            this.tabPage26.Controls.Add(this.label128); 
            this.tabPage26.Controls.Add(this.btnExecCollectionPVP);
            this.tabPage26.Controls.Add(this.label124);
            this.tabPage26.Controls.Add(this.lblCollectionPVPDungeonCount);
            this.tabPage26.Controls.Add(this.label127);
            this.tabPage26.Controls.Add(this.btnRestorePVPCollectEnergy);
            this.tabPage26.Controls.Add(this.lblCampEnergy);
            this.tabPage26.Controls.Add(this.label129);
            this.tabPage26.Controls.Add(this.prCollectionPVP);
            this.tabPage26.Controls.Add(this.dsEvent);
            this.tabPage26.Location = new System.Drawing.Point(4, 22);
            this.tabPage26.Name = "tabPage26";
            this.tabPage26.Size = new System.Drawing.Size(631, 412);
            this.tabPage26.TabIndex = 2;
            this.tabPage26.Text = "Лагеря";
            this.tabPage26.UseVisualStyleBackColor = true;
            // 
            // label126
            // 
            this.label126.AutoSize = true;
            this.label126.Location = new System.Drawing.Point(547, 160);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(28, 13);
            this.label126.TabIndex = 31;
            this.label126.Text = "раз.";
            // 
            // chkCollectionPVPUseCoffee
            // 
            this.chkCollectionPVPUseCoffee.AutoSize = true;
            this.chkCollectionPVPUseCoffee.Location = new System.Drawing.Point(534, 5);
            this.chkCollectionPVPUseCoffee.Name = "chkCollectionPVPUseCoffee";
            this.chkCollectionPVPUseCoffee.Size = new System.Drawing.Size(67, 17);
            this.chkCollectionPVPUseCoffee.TabIndex = 30;
            this.chkCollectionPVPUseCoffee.Text = "сливать";
            this.chkCollectionPVPUseCoffee.UseVisualStyleBackColor = true;
            // 
            // btnExecCollectN
            // 
            this.btnExecCollectN.Location = new System.Drawing.Point(553, 176);
            this.btnExecCollectN.Name = "btnExecCollectN";
            this.btnExecCollectN.Size = new System.Drawing.Size(75, 23);
            this.btnExecCollectN.TabIndex = 29;
            this.btnExecCollectN.Text = "Делать";
            this.btnExecCollectN.UseVisualStyleBackColor = true;
            this.btnExecCollectN.Click += new System.EventHandler(this.btnExecCollectN_Click);
            // 
            // nCollect
            // 
            this.nCollect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nCollect.Location = new System.Drawing.Point(490, 158);
            this.nCollect.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nCollect.Name = "nCollect";
            this.nCollect.Size = new System.Drawing.Size(51, 20);
            this.nCollect.TabIndex = 26;
            this.nCollect.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label131
            // 
            this.label131.AutoSize = true;
            this.label131.Location = new System.Drawing.Point(354, 160);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(135, 13);
            this.label131.TabIndex = 25;
            this.label131.Text = "Восстаналивать дыхалку";
            // 
            // chkAutoCollectionPVP
            // 
            this.chkAutoCollectionPVP.AutoSize = true;
            this.chkAutoCollectionPVP.Location = new System.Drawing.Point(370, 111);
            this.chkAutoCollectionPVP.Name = "chkAutoCollectionPVP";
            this.chkAutoCollectionPVP.Size = new System.Drawing.Size(104, 17);
            this.chkAutoCollectionPVP.TabIndex = 24;
            this.chkAutoCollectionPVP.Text = "Автоматически";
            this.chkAutoCollectionPVP.UseVisualStyleBackColor = true;
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.label134);
            this.groupBox22.Controls.Add(this.lblCollectionPVPPoints100);
            this.groupBox22.Controls.Add(this.lblCollectionPVPPoints1);
            this.groupBox22.Controls.Add(this.lblCollectionPVPPoints);
            this.groupBox22.Controls.Add(this.label130);
            this.groupBox22.Controls.Add(this.lblCollectionPVPMyPlace);
            this.groupBox22.Location = new System.Drawing.Point(370, 30);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(166, 75);
            this.groupBox22.TabIndex = 23;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "Позиция в рейтинге";
            // 
            // label134
            // 
            this.label134.AutoSize = true;
            this.label134.Location = new System.Drawing.Point(6, 54);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(25, 13);
            this.label134.TabIndex = 5;
            this.label134.Text = "100";
            // 
            // lblCollectionPVPPoints100
            // 
            this.lblCollectionPVPPoints100.Location = new System.Drawing.Point(68, 54);
            this.lblCollectionPVPPoints100.Name = "lblCollectionPVPPoints100";
            this.lblCollectionPVPPoints100.Size = new System.Drawing.Size(89, 13);
            this.lblCollectionPVPPoints100.TabIndex = 4;
            this.lblCollectionPVPPoints100.Text = "0";
            this.lblCollectionPVPPoints100.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCollectionPVPPoints1
            // 
            this.lblCollectionPVPPoints1.Location = new System.Drawing.Point(68, 39);
            this.lblCollectionPVPPoints1.Name = "lblCollectionPVPPoints1";
            this.lblCollectionPVPPoints1.Size = new System.Drawing.Size(89, 13);
            this.lblCollectionPVPPoints1.TabIndex = 3;
            this.lblCollectionPVPPoints1.Text = "0";
            this.lblCollectionPVPPoints1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCollectionPVPPoints
            // 
            this.lblCollectionPVPPoints.ForeColor = System.Drawing.Color.MediumBlue;
        }
    }
}
