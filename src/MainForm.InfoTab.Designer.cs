using System;
using System.Windows.Forms;

namespace BossManager
{
    partial class MainForm
    {
        /// <summary>
        /// Sets the last controls, then ends init and resumes layout for every container.
        /// </summary>
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            lblCollectionPVPPoints.Location = new System.Drawing.Point(68, 21);
            lblCollectionPVPPoints.Name = "lblCollectionPVPPoints";
            lblCollectionPVPPoints.Size = new System.Drawing.Size(89, 13);
            lblCollectionPVPPoints.TabIndex = 2;
            lblCollectionPVPPoints.Text = "0";
            lblCollectionPVPPoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label130
            // 
            label130.AutoSize = true;
            label130.Location = new System.Drawing.Point(6, 39);
            label130.Name = "label130";
            label130.Size = new System.Drawing.Size(13, 13);
            label130.TabIndex = 1;
            label130.Text = "1";
            // 
            // lblCollectionPVPMyPlace
            // 
            lblCollectionPVPMyPlace.AutoSize = true;
            lblCollectionPVPMyPlace.ForeColor = System.Drawing.Color.MediumBlue;
            lblCollectionPVPMyPlace.Location = new System.Drawing.Point(6, 21);
            lblCollectionPVPMyPlace.Name = "lblCollectionPVPMyPlace";
            lblCollectionPVPMyPlace.Size = new System.Drawing.Size(13, 13);
            lblCollectionPVPMyPlace.TabIndex = 0;
            lblCollectionPVPMyPlace.Text = "--";
            // 
            // lblCoffee
            // 
            lblCoffee.AutoSize = true;
            lblCoffee.Location = new System.Drawing.Point(499, 6);
            lblCoffee.Name = "lblCoffee";
            lblCoffee.Size = new System.Drawing.Size(13, 13);
            lblCoffee.TabIndex = 22;
            lblCoffee.Text = "0";
            // 
            // label128
            // 
            label128.AutoSize = true;
            label128.Location = new System.Drawing.Point(462, 6);
            label128.Name = "label128";
            label128.Size = new System.Drawing.Size(37, 13);
            label128.TabIndex = 21;
            label128.Text = "Кофе:";
            // 
            // btnExecCollectionPVP
            // 
            btnExecCollectionPVP.Location = new System.Drawing.Point(370, 1);
            btnExecCollectionPVP.Name = "btnExecCollectionPVP";
            btnExecCollectionPVP.Size = new System.Drawing.Size(75, 23);
            btnExecCollectionPVP.TabIndex = 20;
            btnExecCollectionPVP.Text = "Выполнить";
            btnExecCollectionPVP.UseVisualStyleBackColor = true;
            btnExecCollectionPVP.Click += new System.EventHandler(btnExecCollectionPVP_Click);
            // 
            // label124
            // 
            label124.AutoSize = true;
            label124.Location = new System.Drawing.Point(87, 6);
            label124.Name = "label124";
            label124.Size = new System.Drawing.Size(25, 13);
            label124.TabIndex = 19;
            label124.Text = "раз";
            // 
            // lblCollectionPVPDungeonCount
            // 
            lblCollectionPVPDungeonCount.AutoSize = true;
            lblCollectionPVPDungeonCount.ForeColor = System.Drawing.Color.Maroon;
            lblCollectionPVPDungeonCount.Location = new System.Drawing.Point(58, 6);
            lblCollectionPVPDungeonCount.Name = "lblCollectionPVPDungeonCount";
            lblCollectionPVPDungeonCount.Size = new System.Drawing.Size(16, 13);
            lblCollectionPVPDungeonCount.TabIndex = 18;
            lblCollectionPVPDungeonCount.Text = "---";
            // 
            // label127
            // 
            label127.AutoSize = true;
            label127.Location = new System.Drawing.Point(5, 6);
            label127.Name = "label127";
            label127.Size = new System.Drawing.Size(53, 13);
            label127.TabIndex = 17;
            label127.Text = "Сделано:";
            // 
            // btnRestorePVPCollectEnergy
            // 
            btnRestorePVPCollectEnergy.Location = new System.Drawing.Point(253, 1);
            btnRestorePVPCollectEnergy.Name = "btnRestorePVPCollectEnergy";
            btnRestorePVPCollectEnergy.Size = new System.Drawing.Size(98, 23);
            btnRestorePVPCollectEnergy.TabIndex = 16;
            btnRestorePVPCollectEnergy.Text = "Восстановить";
            btnRestorePVPCollectEnergy.UseVisualStyleBackColor = true;
            btnRestorePVPCollectEnergy.Click += new System.EventHandler(btnRestorePVPCollectEnergy_Click);
            // 
            // lblCampEnergy
            // 
            lblCampEnergy.AutoSize = true;
            lblCampEnergy.Location = new System.Drawing.Point(228, 6);
            lblCampEnergy.Name = "lblCampEnergy";
            lblCampEnergy.Size = new System.Drawing.Size(13, 13);
            lblCampEnergy.TabIndex = 15;
            lblCampEnergy.Text = "0";
            // 
            // label129
            // 
            label129.AutoSize = true;
            label129.Location = new System.Drawing.Point(171, 6);
            label129.Name = "label129";
            label129.Size = new System.Drawing.Size(56, 13);
            label129.TabIndex = 14;
            label129.Text = "Дыхалка:";
            // 
            // tabPage27
            // 
            tabPage27.Controls.Add(groupBox24);
            tabPage27.Controls.Add(lblPDDungeon);
            tabPage27.Controls.Add(label139);
            tabPage27.Controls.Add(label136);
            tabPage27.Controls.Add(btnExecPDN);
            tabPage27.Controls.Add(nPD);
            tabPage27.Controls.Add(label138);
            tabPage27.Controls.Add(lblKarma);
            tabPage27.Controls.Add(label135);
            tabPage27.Controls.Add(nMinKarma);
            tabPage27.Controls.Add(radioPD3);
            tabPage27.Controls.Add(radioPD2);
            tabPage27.Controls.Add(radioPD1);
            tabPage27.Controls.Add(prPD);
            tabPage27.Controls.Add(lstPDNodes);
            tabPage27.Controls.Add(chkPDUseCoffee);
            tabPage27.Controls.Add(chkAutoPD);
            tabPage27.Controls.Add(groupBox23);
            tabPage27.Controls.Add(lblPDCoffee);
            tabPage27.Controls.Add(label140);
            tabPage27.Controls.Add(btnExecPD);
            tabPage27.Controls.Add(label141);
            tabPage27.Controls.Add(lblPDCount);
            tabPage27.Controls.Add(label143);
            tabPage27.Controls.Add(btnRestorePDEnergy);
            tabPage27.Controls.Add(lblPDEnergy);
            tabPage27.Controls.Add(label145);
            tabPage27.Controls.Add(cbPDDungeons);
            tabPage27.Location = new System.Drawing.Point(4, 22);
            tabPage27.Name = "tabPage27";
            tabPage27.Size = new System.Drawing.Size(631, 412);
            tabPage27.TabIndex = 3;
            tabPage27.Text = "За дело";
            tabPage27.UseVisualStyleBackColor = true;
            //
            // groupBox24
            //
            groupBox24.Controls.Add(lblEnemyKarma);
            groupBox24.Controls.Add(label109);
            groupBox24.Controls.Add(lblEnemy);
            groupBox24.Controls.Add(label133);
            groupBox24.Controls.Add(lblPDRem);
            groupBox24.Location = new System.Drawing.Point(436, 54);
            groupBox24.Name = "groupBox24";
            groupBox24.Size = new System.Drawing.Size(144, 75);
            groupBox24.TabIndex = 59;
            groupBox24.TabStop = false;
            groupBox24.Text = "Допрос";
            // 
            // lblEnemyKarma
            // 
            lblEnemyKarma.AutoSize = true;
            lblEnemyKarma.Location = new System.Drawing.Point(68, 39);
            lblEnemyKarma.Name = "lblEnemyKarma";
            lblEnemyKarma.Size = new System.Drawing.Size(16, 13);
            lblEnemyKarma.TabIndex = 52;
            lblEnemyKarma.Text = "---";
            // 
            // label109
            // 
            label109.AutoSize = true;
            label109.Location = new System.Drawing.Point(5, 39);
            label109.Name = "label109";
            label109.Size = new System.Drawing.Size(43, 13);
            label109.TabIndex = 51;
            label109.Text = "Карма:";
            // 
            // lblEnemy
            // 
            lblEnemy.AutoSize = true;
            lblEnemy.Location = new System.Drawing.Point(5, 21);
            lblEnemy.Name = "lblEnemy";
            lblEnemy.Size = new System.Drawing.Size(16, 13);
            lblEnemy.TabIndex = 0;
            lblEnemy.Text = "---";
            // 
            // label133
            // 
            label133.AutoSize = true;
            label133.Location = new System.Drawing.Point(5, 54);
            label133.Name = "label133";
            label133.Size = new System.Drawing.Size(59, 13);
            label133.TabIndex = 48;
            label133.Text = "Осталось:";
            // 
            // lblPDRem
            // 
            lblPDRem.AutoSize = true;
            lblPDRem.Location = new System.Drawing.Point(68, 54);
            lblPDRem.Name = "lblPDRem";
            lblPDRem.Size = new System.Drawing.Size(16, 13);
            lblPDRem.TabIndex = 49;
            lblPDRem.Text = "---";
            // 
            // lblPDDungeon
            // 
            lblPDDungeon.AutoSize = true;
            lblPDDungeon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblPDDungeon.ForeColor = System.Drawing.Color.DarkOliveGreen;
            lblPDDungeon.Location = new System.Drawing.Point(4, 27);
            lblPDDungeon.Name = "lblPDDungeon";
            lblPDDungeon.Size = new System.Drawing.Size(20, 16);
            lblPDDungeon.TabIndex = 58;
            lblPDDungeon.Text = "---";
            // 
            // label139
            // 
            label139.AutoSize = true;
            label139.Location = new System.Drawing.Point(247, 28);
            label139.Name = "label139";
            label139.Size = new System.Drawing.Size(41, 13);
            label139.TabIndex = 57;
            label139.Text = "потом:";
            // 
            // label136
            // 
            label136.AutoSize = true;
            label136.Location = new System.Drawing.Point(454, 227);
            label136.Name = "label136";
            label136.Size = new System.Drawing.Size(28, 13);
            label136.TabIndex = 56;
            label136.Text = "раз.";
            // 
            // btnExecPDN
            // 
            btnExecPDN.Location = new System.Drawing.Point(460, 243);
            btnExecPDN.Name = "btnExecPDN";
            btnExecPDN.Size = new System.Drawing.Size(75, 23);
            btnExecPDN.TabIndex = 55;
            btnExecPDN.Text = "Делать";
            btnExecPDN.UseVisualStyleBackColor = true;
            btnExecPDN.Click += new System.EventHandler(btnExecPDN_Click);
            // 
            // nPD
            // 
            nPD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            nPD.Location = new System.Drawing.Point(397, 225);
            nPD.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            nPD.Name = "nPD";
            nPD.Size = new System.Drawing.Size(51, 20);
            nPD.TabIndex = 53;
            nPD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label138
            // 
            label138.AutoSize = true;
            label138.Location = new System.Drawing.Point(261, 227);
            label138.Name = "label138";
            label138.Size = new System.Drawing.Size(135, 13);
            label138.TabIndex = 52;
            label138.Text = "Восстаналивать дыхалку";
            // 
            // lblKarma
            // 
            lblKarma.AutoSize = true;
            lblKarma.Location = new System.Drawing.Point(500, 28);
            lblKarma.Name = "lblKarma";
            lblKarma.Size = new System.Drawing.Size(16, 13);
            lblKarma.TabIndex = 51;
            lblKarma.Text = "---";
            // 
            // label135
            // 
            label135.AutoSize = true;
            label135.Location = new System.Drawing.Point(459, 28);
            label135.Name = "label135";
            label135.Size = new System.Drawing.Size(43, 13);
            label135.TabIndex = 50;
            label135.Text = "Карма:";
            // 
            // nMinKarma
            // 
            nMinKarma.Location = new System.Drawing.Point(482, 167);
            nMinKarma.Name = "nMinKarma";
            nMinKarma.Size = new System.Drawing.Size(36, 20);
            nMinKarma.TabIndex = 47;
            nMinKarma.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // radioPD3
            // 
            radioPD3.AutoSize = true;
            radioPD3.Checked = true;
            radioPD3.Location = new System.Drawing.Point(264, 167);
            radioPD3.Name = "radioPD3";
            radioPD3.Size = new System.Drawing.Size(218, 17);
            radioPD3.TabIndex = 46;
            radioPD3.TabStop = true;
            radioPD3.Text = "минусовать, если карма меньше, чем";
            radioPD3.UseVisualStyleBackColor = true;
            // 
            // radioPD2
            // 
            radioPD2.AutoSize = true;
            radioPD2.Location = new System.Drawing.Point(264, 150);
            radioPD2.Name = "radioPD2";
            radioPD2.Size = new System.Drawing.Size(123, 17);
            radioPD2.TabIndex = 45;
            radioPD2.Text = "всегда минусовать";
            radioPD2.UseVisualStyleBackColor = true;
            // 
            // radioPD1
            // 
            radioPD1.AutoSize = true;
            radioPD1.Location = new System.Drawing.Point(264, 133);
            radioPD1.Name = "radioPD1";
            radioPD1.Size = new System.Drawing.Size(118, 17);
            radioPD1.TabIndex = 44;
            radioPD1.Text = "всегда плюсовать";
            radioPD1.UseVisualStyleBackColor = true;
            // 
            // lstPDNodes
            // 
            lstPDNodes.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            lstPDNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader72,
            columnHeader73,
            columnHeader74});
            lstPDNodes.Location = new System.Drawing.Point(-2, 47);
            lstPDNodes.Name = "lstPDNodes";
            lstPDNodes.Size = new System.Drawing.Size(253, 362);
            lstPDNodes.TabIndex = 43;
            lstPDNodes.UseCompatibleStateImageBehavior = false;
            lstPDNodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader72
            // 
            columnHeader72.Text = "name";
            columnHeader72.Width = 100;
            // 
            // columnHeader73
            // 
            columnHeader73.Text = "type";
            // 
            // columnHeader74
            // 
            columnHeader74.Text = "health";
            columnHeader74.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chkPDUseCoffee
            // 
            chkPDUseCoffee.AutoSize = true;
            chkPDUseCoffee.Location = new System.Drawing.Point(531, 5);
            chkPDUseCoffee.Name = "chkPDUseCoffee";
            chkPDUseCoffee.Size = new System.Drawing.Size(67, 17);
            chkPDUseCoffee.TabIndex = 42;
            chkPDUseCoffee.Text = "сливать";
            chkPDUseCoffee.UseVisualStyleBackColor = true;
            // 
            // chkAutoPD
            // 
            chkAutoPD.AutoSize = true;
            chkAutoPD.Location = new System.Drawing.Point(264, 192);
            chkAutoPD.Name = "chkAutoPD";
            chkAutoPD.Size = new System.Drawing.Size(104, 17);
            chkAutoPD.TabIndex = 41;
            chkAutoPD.Text = "Автоматически";
            chkAutoPD.UseVisualStyleBackColor = true;
            // 
            // groupBox23
            //
            groupBox23.Controls.Add(label132);
            groupBox23.Controls.Add(lblPDPoints100);
            groupBox23.Controls.Add(lblPDPoints1);
            groupBox23.Controls.Add(lblPDPoints);
            groupBox23.Controls.Add(label137);
            groupBox23.Controls.Add(lblPDMyPlace);
            groupBox23.Location = new System.Drawing.Point(264, 54);
            groupBox23.Name = "groupBox23";
            groupBox23.Size = new System.Drawing.Size(166, 75);
            groupBox23.TabIndex = 40;
            groupBox23.TabStop = false;
            groupBox23.Text = "Позиция в рейтинге";
            // 
            // label132
            // 
            label132.AutoSize = true;
            label132.Location = new System.Drawing.Point(6, 54);
            label132.Name = "label132";
            label132.Size = new System.Drawing.Size(25, 13);
            label132.TabIndex = 5;
            label132.Text = "100";
            // 
            // lblPDPoints100
            // 
            lblPDPoints100.Location = new System.Drawing.Point(68, 54);
            lblPDPoints100.Name = "lblPDPoints100";
            lblPDPoints100.Size = new System.Drawing.Size(89, 13);
            lblPDPoints100.TabIndex = 4;
            lblPDPoints100.Text = "0";
            lblPDPoints100.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPDPoints1
            // 
            lblPDPoints1.Location = new System.Drawing.Point(68, 39);
            lblPDPoints1.Name = "lblPDPoints1";
            lblPDPoints1.Size = new System.Drawing.Size(89, 13);
            lblPDPoints1.TabIndex = 3;
            lblPDPoints1.Text = "0";
            lblPDPoints1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPDPoints
            // 
            lblPDPoints.ForeColor = System.Drawing.Color.MediumBlue;
            lblPDPoints.Location = new System.Drawing.Point(68, 21);
            lblPDPoints.Name = "lblPDPoints";
            lblPDPoints.Size = new System.Drawing.Size(89, 13);
            lblPDPoints.TabIndex = 2;
            lblPDPoints.Text = "0";
            lblPDPoints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label137
            // 
            label137.AutoSize = true;
            label137.Location = new System.Drawing.Point(6, 39);
            label137.Name = "label137";
            label137.Size = new System.Drawing.Size(13, 13);
            label137.TabIndex = 1;
            label137.Text = "1";
            // 
            // lblPDMyPlace
            // 
            lblPDMyPlace.AutoSize = true;
            lblPDMyPlace.ForeColor = System.Drawing.Color.MediumBlue;
            lblPDMyPlace.Location = new System.Drawing.Point(6, 21);
            lblPDMyPlace.Name = "lblPDMyPlace";
            lblPDMyPlace.Size = new System.Drawing.Size(13, 13);
            lblPDMyPlace.TabIndex = 0;
            lblPDMyPlace.Text = "--";
            // 
            // lblPDCoffee
            // 
            lblPDCoffee.AutoSize = true;
            lblPDCoffee.Location = new System.Drawing.Point(500, 6);
            lblPDCoffee.Name = "lblPDCoffee";
            lblPDCoffee.Size = new System.Drawing.Size(13, 13);
            lblPDCoffee.TabIndex = 39;
            lblPDCoffee.Text = "0";
            // 
            // label140
            // 
            label140.AutoSize = true;
            label140.Location = new System.Drawing.Point(459, 6);
            label140.Name = "label140";
            label140.Size = new System.Drawing.Size(37, 13);
            label140.TabIndex = 38;
            label140.Text = "Кофе:";
            // 
            // btnExecPD
            // 
            btnExecPD.Location = new System.Drawing.Point(367, 1);
            btnExecPD.Name = "btnExecPD";
            btnExecPD.Size = new System.Drawing.Size(75, 23);
            btnExecPD.TabIndex = 37;
            btnExecPD.Text = "Выполнить";
            btnExecPD.UseVisualStyleBackColor = true;
            btnExecPD.Click += new System.EventHandler(btnExecPD_Click);
            // 
            // label141
            // 
            label141.AutoSize = true;
            label141.Location = new System.Drawing.Point(84, 6);
            label141.Name = "label141";
            label141.Size = new System.Drawing.Size(25, 13);
            label141.TabIndex = 36;
            label141.Text = "раз";
            // 
            // lblPDCount
            // 
            lblPDCount.AutoSize = true;
            lblPDCount.ForeColor = System.Drawing.Color.Maroon;
            lblPDCount.Location = new System.Drawing.Point(55, 6);
            lblPDCount.Name = "lblPDCount";
            lblPDCount.Size = new System.Drawing.Size(16, 13);
            lblPDCount.TabIndex = 35;
            lblPDCount.Text = "---";
            // 
            // label143
            // 
            label143.AutoSize = true;
            label143.Location = new System.Drawing.Point(2, 6);
            label143.Name = "label143";
            label143.Size = new System.Drawing.Size(53, 13);
            label143.TabIndex = 34;
            label143.Text = "Сделано:";
            // 
            // btnRestorePDEnergy
            // 
            btnRestorePDEnergy.Location = new System.Drawing.Point(250, 1);
            btnRestorePDEnergy.Name = "btnRestorePDEnergy";
            btnRestorePDEnergy.Size = new System.Drawing.Size(98, 23);
            btnRestorePDEnergy.TabIndex = 33;
            btnRestorePDEnergy.Text = "Восстановить";
            btnRestorePDEnergy.UseVisualStyleBackColor = true;
            btnRestorePDEnergy.Click += new System.EventHandler(btnRestorePDEnergy_Click);
            // 
            // lblPDEnergy
            // 
            lblPDEnergy.AutoSize = true;
            lblPDEnergy.Location = new System.Drawing.Point(201, 6);
            lblPDEnergy.Name = "lblPDEnergy";
            lblPDEnergy.Size = new System.Drawing.Size(13, 13);
            lblPDEnergy.TabIndex = 32;
            lblPDEnergy.Text = "0";
            // 
            // label145
            // 
            label145.AutoSize = true;
            label145.Location = new System.Drawing.Point(138, 6);
            label145.Name = "label145";
            label145.Size = new System.Drawing.Size(56, 13);
            label145.TabIndex = 31;
            label145.Text = "Дыхалка:";
            // 
            // cbPDDungeons
            // 
            cbPDDungeons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbPDDungeons.FormattingEnabled = true;
            cbPDDungeons.Location = new System.Drawing.Point(321, 25);
            cbPDDungeons.Name = "cbPDDungeons";
            cbPDDungeons.Size = new System.Drawing.Size(121, 21);
            cbPDDungeons.TabIndex = 2;
            // 
            // lstSchedules
            // 
            lstSchedules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lstSchedules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader75,
            columnHeader80,
            columnHeader81,
            columnHeader76,
            columnHeader77,
            columnHeader79});
            lstSchedules.FullRowSelect = true;
            lstSchedules.Location = new System.Drawing.Point(0, 0);
            lstSchedules.Name = "lstSchedules";
            lstSchedules.Size = new System.Drawing.Size(637, 113);
            lstSchedules.TabIndex = 8;
            lstSchedules.UseCompatibleStateImageBehavior = false;
            lstSchedules.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader75
            //   
            columnHeader75.Text = "Событие";
            columnHeader75.Width = 100;
            // 
            // columnHeader80
            // 
            columnHeader80.Text = "Отрицалово";
            columnHeader80.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            columnHeader80.Width = 80;
            // 
            // columnHeader81
            // 
            columnHeader81.Text = "Уровень";
            columnHeader81.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader76
            // 
            columnHeader76.Text = "Начало";
            columnHeader76.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeader76.Width = 120;
            // 
            // columnHeader77
            // 
            columnHeader77.Text = "Конец";
            columnHeader77.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeader77.Width = 120;
            // 
            // columnHeader79
            // 
            columnHeader79.Text = "Действует до";
            columnHeader79.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnHeader79.Width = 120;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(richAsIs);
            tabPage4.Location = new System.Drawing.Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new System.Drawing.Size(642, 553);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Информация";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // richAsIs
            // 
            richAsIs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            richAsIs.Dock = System.Windows.Forms.DockStyle.Fill;
            richAsIs.Location = new System.Drawing.Point(0, 0);
            richAsIs.Name = "richAsIs";
            richAsIs.ReadOnly = true;
            richAsIs.Size = new System.Drawing.Size(642, 553);
            richAsIs.TabIndex = 0;
            richAsIs.Text = "";
            // 
            // label11
            // 
            label11.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(1, 583);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(66, 13);
            label11.TabIndex = 34;
            label11.Text = "Параметры";
            // 
            // btLoad
            // 
            btLoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btLoad.Location = new System.Drawing.Point(224, 579);
            btLoad.Name = "btLoad";
            btLoad.Size = new System.Drawing.Size(75, 23);
            btLoad.TabIndex = 36;
            btLoad.Text = "Загрузить";
            btLoad.UseVisualStyleBackColor = true;
            btLoad.Click += new System.EventHandler(btLoad_Click);
            // 
            // btSave
            // 
            btSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btSave.Location = new System.Drawing.Point(150, 579);
            btSave.Name = "btSave";
            btSave.Size = new System.Drawing.Size(75, 23);
            btSave.TabIndex = 35;
            btSave.Text = "Сохранить";
            btSave.UseVisualStyleBackColor = true;
            btSave.Click += new System.EventHandler(btSave_Click);
            // 
            // btRefresh
            // 
            btRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btRefresh.Location = new System.Drawing.Point(76, 579);
            btRefresh.Name = "btRefresh";
            btRefresh.Size = new System.Drawing.Size(75, 23);
            btRefresh.TabIndex = 1;
            btRefresh.Text = "Обновить";
            btRefresh.UseVisualStyleBackColor = true;
            btRefresh.Click += new System.EventHandler(btRefresh_Click);
            // 
            // linkLabel1
            // 
            linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            linkLabel1.Location = new System.Drawing.Point(305, 583);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(146, 16);
            linkLabel1.TabIndex = 26;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "(c) Степаныч Северный";
            linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // lstLog
            // 
            lstLog.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            lstLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lstLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnLog});
            lstLog.FullRowSelect = true;
            lstLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            lstLog.LabelWrap = false;
            lstLog.Location = new System.Drawing.Point(651, 0);
            lstLog.MultiSelect = false;
            lstLog.Name = "lstLog";
            lstLog.ShowGroups = false;
            lstLog.ShowItemToolTips = true;
            lstLog.Size = new System.Drawing.Size(253, 578);
            lstLog.TabIndex = 27;
            lstLog.UseCompatibleStateImageBehavior = false;
            lstLog.View = System.Windows.Forms.View.Details;
            //
            // columnLog
            // 
            columnLog.Text = "";
            columnLog.Width = 244;
            // 
            // notifyIconBM
            // 
            notifyIconBM.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconBM.Icon")));
            notifyIconBM.Text = "Boss manager";
            notifyIconBM.Visible = true;
            // 
            // lblClock
            // 
            lblClock.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblClock.AutoSize = true;
            lblClock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblClock.ForeColor = System.Drawing.Color.Crimson;
            lblClock.Location = new System.Drawing.Point(710, 584);
            lblClock.Name = "lblClock";
            lblClock.Size = new System.Drawing.Size(83, 13);
            lblClock.TabIndex = 37;
            lblClock.Text = "                   ";
            // 
            // lblUptime
            // 
            lblUptime.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblUptime.AutoSize = true;
            lblUptime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblUptime.ForeColor = System.Drawing.Color.ForestGreen;
            lblUptime.Location = new System.Drawing.Point(527, 584);
            lblUptime.Name = "lblUptime";
            lblUptime.Size = new System.Drawing.Size(103, 13);
            lblUptime.TabIndex = 38;
            lblUptime.Text = "                        ";
            //
            // progressTimeout
            // 
            progressTimeout.BackColor = System.Drawing.Color.Transparent;
            progressTimeout.BackColorBottom = System.Drawing.Color.DarkGray;
            progressTimeout.BackColorTop = System.Drawing.Color.White;
            progressTimeout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressTimeout.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressTimeout.ForeColor = System.Drawing.Color.Brown;
            progressTimeout.ForeColorShadow = System.Drawing.Color.Maroon;
            progressTimeout.Location = new System.Drawing.Point(274, 0);
            progressTimeout.Maximum = ((long)(10000));
            progressTimeout.Minimum = ((long)(0));
            progressTimeout.Name = "progressTimeout";
            progressTimeout.ShowDate = false;
            progressTimeout.ShowElement = Common.ProgressBarEx1.ShowPart.Text;
            progressTimeout.Size = new System.Drawing.Size(177, 18);
            progressTimeout.TabIndex = 12;
            progressTimeout.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressTimeout.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;
            progressTimeout.Value = ((long)(0));
            //
            // progressTime
            // 
            progressTime.BackColor = System.Drawing.Color.Transparent;
            progressTime.BackColorBottom = System.Drawing.Color.DarkGray;
            progressTime.BackColorTop = System.Drawing.Color.White;
            progressTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressTime.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressTime.ForeColor = System.Drawing.Color.DarkGreen;
            progressTime.ForeColorShadow = System.Drawing.Color.DarkGreen;
            progressTime.Location = new System.Drawing.Point(274, 34);
            progressTime.Maximum = ((long)(100));
            progressTime.Minimum = ((long)(0));
            progressTime.Name = "progressTime";
            progressTime.ShowDate = false;
            progressTime.ShowElement = Common.ProgressBarEx1.ShowPart.Text;
            progressTime.Size = new System.Drawing.Size(177, 18);
            progressTime.TabIndex = 10;
            progressTime.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressTime.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;
            progressTime.Value = ((long)(0));
            //
            // progressXP
            // 
            progressXP.BackColor = System.Drawing.Color.Transparent;
            progressXP.BackColorBottom = System.Drawing.Color.DarkGray;
            progressXP.BackColorTop = System.Drawing.Color.White;
            progressXP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressXP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressXP.ForeColor = System.Drawing.Color.Navy;
            progressXP.ForeColorShadow = System.Drawing.Color.DarkBlue;
            progressXP.Location = new System.Drawing.Point(274, 17);
            progressXP.Maximum = ((long)(100));
            progressXP.Minimum = ((long)(0));
            progressXP.Name = "progressXP";
            progressXP.RightToLeft = System.Windows.Forms.RightToLeft.No;
            progressXP.ShowDate = false;
            progressXP.ShowElement = Common.ProgressBarEx1.ShowPart.Text;
            progressXP.Size = new System.Drawing.Size(177, 18);
            progressXP.TabIndex = 8;
            progressXP.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressXP.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            progressXP.Value = ((long)(10));
            //
            // prPayEnergyAction
            // 
            prPayEnergyAction.BackColorBottom = System.Drawing.Color.DarkGray;
            prPayEnergyAction.BackColorTop = System.Drawing.Color.Gainsboro;
            prPayEnergyAction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prPayEnergyAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prPayEnergyAction.ForeColorShadow = System.Drawing.Color.Black;
            prPayEnergyAction.Location = new System.Drawing.Point(9, 83);
            prPayEnergyAction.Maximum = ((long)(100));
            prPayEnergyAction.Minimum = ((long)(0));
            prPayEnergyAction.Name = "prPayEnergyAction";
            prPayEnergyAction.ShowDate = false;
            prPayEnergyAction.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prPayEnergyAction.Size = new System.Drawing.Size(266, 12);
            prPayEnergyAction.TabIndex = 3;
            prPayEnergyAction.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prPayEnergyAction.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prPayEnergyAction.Value = ((long)(0));
            //
            // btnAddToQueue
            // 
            btnAddToQueue.Location = new System.Drawing.Point(112, 277);
            btnAddToQueue.Name = "btnAddToQueue";
            btnAddToQueue.Size = new System.Drawing.Size(75, 23);
            btnAddToQueue.TabIndex = 32;
            btnAddToQueue.Text = "в очередь";
            btnAddToQueue.Tooltip = "Добавление заданного комбо в очередь нападений на закладке \"Боссы\"\nНе забудьте выбрать нужного босса и нужные режимы комбо и боя перед добавлением в очередь.";
            btnAddToQueue.UseVisualStyleBackColor = true;
            btnAddToQueue.Click += new System.EventHandler(btnAddToQueue_Click);
            // 
            // btnExportXML
            // 
            btnExportXML.Location = new System.Drawing.Point(452, 102);
            btnExportXML.Name = "btnExportXML";
            btnExportXML.Size = new System.Drawing.Size(103, 23);
            btnExportXML.TabIndex = 65;
            btnExportXML.Text = "Выгрузка XML";
            btnExportXML.Tooltip = "Сохранение в xml-файл профилей отсканированных пользователей.";
            btnExportXML.UseVisualStyleBackColor = true;
            btnExportXML.Click += new System.EventHandler(btnExportXML_Click);
            //
            // prScan
            // 
            prScan.BackColorBottom = System.Drawing.Color.DarkGray;
            prScan.BackColorTop = System.Drawing.Color.WhiteSmoke;
            prScan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prScan.ForeColor = System.Drawing.Color.Black;
            prScan.ForeColorShadow = System.Drawing.Color.Black;
            prScan.Location = new System.Drawing.Point(6, 29);
            prScan.Maximum = ((long)(100));
            prScan.Minimum = ((long)(0));
            prScan.Name = "prScan";
            prScan.ShowDate = false;
            prScan.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prScan.Size = new System.Drawing.Size(206, 22);
            prScan.TabIndex = 18;
            prScan.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prScan.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prScan.Value = ((long)(0));
            //
            // prScanGift
            // 
            prScanGift.BackColorBottom = System.Drawing.Color.DarkGray;
            prScanGift.BackColorTop = System.Drawing.Color.LightGray;
            prScanGift.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prScanGift.ForeColorShadow = System.Drawing.Color.Black;
            prScanGift.Location = new System.Drawing.Point(11, 135);
            prScanGift.Maximum = ((long)(100));
            prScanGift.Minimum = ((long)(0));
            prScanGift.Name = "prScanGift";
            prScanGift.ShowDate = false;
            prScanGift.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prScanGift.Size = new System.Drawing.Size(206, 12);
            prScanGift.TabIndex = 72;
            prScanGift.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prScanGift.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prScanGift.Value = ((long)(0));
            //
            // txtGroupID
            // 
            txtGroupID.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            txtGroupID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtGroupID.Location = new System.Drawing.Point(456, 276);
            txtGroupID.Name = "txtGroupID";
            txtGroupID.Size = new System.Drawing.Size(125, 20);
            txtGroupID.TabIndex = 41;
            txtGroupID.Tooltip = "Здесь должен быть идентификатор или кортокое имя.\nНапример, 123456 или club__358";
            //
            // progressBarSlotGame
            // 
            progressBarSlotGame.BackColorBottom = System.Drawing.Color.DarkGray;
            progressBarSlotGame.BackColorTop = System.Drawing.Color.Gainsboro;
            progressBarSlotGame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressBarSlotGame.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressBarSlotGame.ForeColorShadow = System.Drawing.Color.Black;
            progressBarSlotGame.Location = new System.Drawing.Point(9, 101);
            progressBarSlotGame.Maximum = ((long)(100));
            progressBarSlotGame.Minimum = ((long)(0));
            progressBarSlotGame.Name = "progressBarSlotGame";
            progressBarSlotGame.ShowDate = false;
            progressBarSlotGame.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            progressBarSlotGame.Size = new System.Drawing.Size(259, 12);
            progressBarSlotGame.TabIndex = 13;
            progressBarSlotGame.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressBarSlotGame.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            progressBarSlotGame.Value = ((long)(0));
            //
            // prCardPlay
            // 
            prCardPlay.BackColorBottom = System.Drawing.Color.DarkGray;
            prCardPlay.BackColorTop = System.Drawing.Color.Gainsboro;
            prCardPlay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prCardPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prCardPlay.ForeColorShadow = System.Drawing.Color.Black;
            prCardPlay.Location = new System.Drawing.Point(9, 62);
            prCardPlay.Maximum = ((long)(100));
            prCardPlay.Minimum = ((long)(0));
            prCardPlay.Name = "prCardPlay";
            prCardPlay.ShowDate = false;
            prCardPlay.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prCardPlay.Size = new System.Drawing.Size(141, 12);
            prCardPlay.TabIndex = 4;
            prCardPlay.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prCardPlay.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prCardPlay.Value = ((long)(0));
            //
            // prCraftBuyBooster
            // 
            prCraftBuyBooster.BackColorBottom = System.Drawing.Color.DarkGray;
            prCraftBuyBooster.BackColorTop = System.Drawing.Color.Gainsboro;
            prCraftBuyBooster.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prCraftBuyBooster.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prCraftBuyBooster.ForeColorShadow = System.Drawing.Color.Black;
            prCraftBuyBooster.Location = new System.Drawing.Point(9, 46);
            prCraftBuyBooster.Maximum = ((long)(100));
            prCraftBuyBooster.Minimum = ((long)(0));
            prCraftBuyBooster.Name = "prCraftBuyBooster";
            prCraftBuyBooster.ShowDate = false;
            prCraftBuyBooster.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prCraftBuyBooster.Size = new System.Drawing.Size(127, 12);
            prCraftBuyBooster.TabIndex = 2;
            prCraftBuyBooster.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prCraftBuyBooster.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prCraftBuyBooster.Value = ((long)(0));
            //
            // progressBarCollide
            // 
            progressBarCollide.BackColorBottom = System.Drawing.Color.DarkGray;
            progressBarCollide.BackColorTop = System.Drawing.Color.Gainsboro;
            progressBarCollide.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressBarCollide.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressBarCollide.ForeColorShadow = System.Drawing.Color.Black;
            progressBarCollide.Location = new System.Drawing.Point(9, 63);
            progressBarCollide.Maximum = ((long)(100));
            progressBarCollide.Minimum = ((long)(0));
            progressBarCollide.Name = "progressBarCollide";
            progressBarCollide.ShowDate = false;
            progressBarCollide.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            progressBarCollide.Size = new System.Drawing.Size(127, 12);
            progressBarCollide.TabIndex = 5;
            progressBarCollide.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressBarCollide.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            progressBarCollide.Value = ((long)(0));
            //
            // progressBarExpectorate
            // 
            progressBarExpectorate.BackColorBottom = System.Drawing.Color.DarkGray;
            progressBarExpectorate.BackColorTop = System.Drawing.Color.Gainsboro;
            progressBarExpectorate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressBarExpectorate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            progressBarExpectorate.ForeColorShadow = System.Drawing.Color.Black;
            progressBarExpectorate.Location = new System.Drawing.Point(6, 164);
            progressBarExpectorate.Maximum = ((long)(100));
            progressBarExpectorate.Minimum = ((long)(0));
            progressBarExpectorate.Name = "progressBarExpectorate";
            progressBarExpectorate.ShowDate = false;
            progressBarExpectorate.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            progressBarExpectorate.Size = new System.Drawing.Size(132, 12);
            progressBarExpectorate.TabIndex = 1;
            progressBarExpectorate.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            progressBarExpectorate.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            progressBarExpectorate.Value = ((long)(0));
            //
            // prEventJob
            // 
            prEventJob.BackColorBottom = System.Drawing.Color.DarkGray;
            prEventJob.BackColorTop = System.Drawing.Color.Gainsboro;
            prEventJob.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prEventJob.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prEventJob.ForeColorShadow = System.Drawing.Color.Black;
            prEventJob.Location = new System.Drawing.Point(6, 53);
            prEventJob.Maximum = ((long)(100));
            prEventJob.Minimum = ((long)(0));
            prEventJob.Name = "prEventJob";
            prEventJob.ShowDate = false;
            prEventJob.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prEventJob.Size = new System.Drawing.Size(188, 17);
            prEventJob.TabIndex = 6;
            prEventJob.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prEventJob.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prEventJob.Value = ((long)(0));
            //
            // prTombPVP
            // 
            prTombPVP.BackColorBottom = System.Drawing.Color.DarkGray;
            prTombPVP.BackColorTop = System.Drawing.Color.Gainsboro;
            prTombPVP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prTombPVP.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prTombPVP.ForeColorShadow = System.Drawing.Color.Black;
            prTombPVP.Location = new System.Drawing.Point(365, 287);
            prTombPVP.Maximum = ((long)(100));
            prTombPVP.Minimum = ((long)(0));
            prTombPVP.Name = "prTombPVP";
            prTombPVP.ShowDate = false;
            prTombPVP.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prTombPVP.Size = new System.Drawing.Size(256, 17);
            prTombPVP.TabIndex = 17;
            prTombPVP.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prTombPVP.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prTombPVP.Value = ((long)(0));
            //
            // tumbPVPSchema
            // 
            tumbPVPSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            tumbPVPSchema.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tumbPVPSchema.Location = new System.Drawing.Point(3, 31);
            tumbPVPSchema.Name = "tumbPVPSchema";
            tumbPVPSchema.Size = new System.Drawing.Size(353, 387);
            tumbPVPSchema.TabIndex = 0;
            //
            // prCollectionPVP
            //
            prCollectionPVP.BackColorBottom = System.Drawing.Color.DarkGray;
            prCollectionPVP.BackColorTop = System.Drawing.Color.Gainsboro;
            prCollectionPVP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prCollectionPVP.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prCollectionPVP.ForeColorShadow = System.Drawing.Color.Black;
            prCollectionPVP.Location = new System.Drawing.Point(357, 181);
            prCollectionPVP.Maximum = ((long)(100));
            prCollectionPVP.Minimum = ((long)(0));
            prCollectionPVP.Name = "prCollectionPVP";
            prCollectionPVP.ShowDate = false;
            prCollectionPVP.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prCollectionPVP.Size = new System.Drawing.Size(190, 17);
            prCollectionPVP.TabIndex = 28;
            prCollectionPVP.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prCollectionPVP.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prCollectionPVP.Value = ((long)(0));
            //
            // dsEvent
            //
            dsEvent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            dsEvent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            dsEvent.CurrentNode = null;
            dsEvent.EventMode = true;
            dsEvent.Location = new System.Drawing.Point(0, 26);
            dsEvent.Name = "dsEvent";
            dsEvent.Size = new System.Drawing.Size(351, 386);
            dsEvent.TabIndex = 0;
            //
            // prPD
            // 
            prPD.BackColorBottom = System.Drawing.Color.DarkGray;
            prPD.BackColorTop = System.Drawing.Color.Gainsboro;
            prPD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            prPD.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            prPD.ForeColorShadow = System.Drawing.Color.Black;
            prPD.Location = new System.Drawing.Point(264, 248);
            prPD.Maximum = ((long)(100));
            prPD.Minimum = ((long)(0));
            prPD.Name = "prPD";
            prPD.ShowDate = false;
            prPD.ShowElement = Common.ProgressBarEx1.ShowPart.Timing;
            prPD.Size = new System.Drawing.Size(190, 17);
            prPD.TabIndex = 54;
            prPD.Text3dStyle = Common.ProgressBarEx1.Font3DStyle.None;
            prPD.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            prPD.Value = ((long)(0));
            //
            // MainForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(903, 605);
            Controls.Add(lblUptime);
            Controls.Add(lblClock);
            Controls.Add(lstLog);
            Controls.Add(linkLabel1);
            Controls.Add(tabControl1);
            Controls.Add(btRefresh);
            Controls.Add(btSave);
            Controls.Add(btLoad);
            Controls.Add(label11);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "MainForm";
            ShowInTaskbar = false;
            Text = "Boss manager";
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nBuffCount)).EndInit();
            groupBox16.ResumeLayout(false);
            groupBox16.PerformLayout();
            groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nSpellCount)).EndInit();
            tabBoss.ResumeLayout(false);
            tabPage18.ResumeLayout(false);
            tabPage21.ResumeLayout(false);
            tabPage21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nDefenseSpell)).EndInit();
            tabPage19.ResumeLayout(false);
            tabPage19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nBattleRefreshPeriod)).EndInit();
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nKeyCount)).EndInit();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nMission)).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            grBox1.ResumeLayout(false);
            grBox1.PerformLayout();
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            tabFriends.ResumeLayout(false);
            tabPage14.ResumeLayout(false);
            tabPage14.PerformLayout();
            groupBox18.ResumeLayout(false);
            groupBox18.PerformLayout();
            tabPage15.ResumeLayout(false);
            tabPage15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nGuildLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nR9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nR4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGuildPopulation)).EndInit();
            groupBox15.ResumeLayout(false);
            groupBox15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCombo12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCombo4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nRaiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nTalents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nBeard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nMutualsCount)).EndInit();
            tabPage16.ResumeLayout(false);
            tabPage16.PerformLayout();
            tabPage17.ResumeLayout(false);
            tabPage17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nActualDamage)).EndInit();
            groupBox14.ResumeLayout(false);
            groupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCutDays)).EndInit();
            groupBox13.ResumeLayout(false);
            groupBox13.PerformLayout();
            groupBox12.ResumeLayout(false);
            groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nShowDays)).EndInit();
            tabPage20.ResumeLayout(false);
            tabPage20.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nGift)).EndInit();
            tabPage22.ResumeLayout(false);
            tabPage22.PerformLayout();
            tabPage6.ResumeLayout(false);
            tabPage6.PerformLayout();
            groupBox20.ResumeLayout(false);
            groupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nMyGun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nMyPoison)).EndInit();
            groupBox19.ResumeLayout(false);
            groupBox19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nRequestTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nErrorRequestTimeout)).EndInit();
            groupBox21.ResumeLayout(false);
            groupBox21.PerformLayout();
            groupBox17.ResumeLayout(false);
            groupBox17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nPinkMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nRedMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nSlotGameCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nSlotGameCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGreenMatch)).EndInit();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nPayEnergy)).EndInit();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCardCount)).EndInit();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCrafrCount)).EndInit();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCollideCount)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage7.PerformLayout();
            groupBox10.ResumeLayout(false);
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nInChestRacePeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nOpponentProcente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nMinEnergy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nCheckedRacePeriod)).EndInit();
            tabPage9.ResumeLayout(false);
            tabPage9.PerformLayout();
            tabGuild.ResumeLayout(false);
            tabPage10.ResumeLayout(false);
            tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nLinesPerReportPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nMinDamage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGuildCheckDays)).EndInit();
            tabPage11.ResumeLayout(false);
            tabPage13.ResumeLayout(false);
            tabPage13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nGuildMissionHit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGuildMissionHit1)).EndInit();
            groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nRetreatBattleLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGuildMissionWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nGuildMissionHit2)).EndInit();
            tabPage12.ResumeLayout(false);
            tabPage12.PerformLayout();
            tabPage23.ResumeLayout(false);
            tabEvents.ResumeLayout(false);
            tabPage24.ResumeLayout(false);
            tabPage24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nEventJob)).EndInit();
            tabPage25.ResumeLayout(false);
            tabPage25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nTomb)).EndInit();
            tabPage26.ResumeLayout(false);
            tabPage26.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nCollect)).EndInit();
            groupBox22.ResumeLayout(false);
            groupBox22.PerformLayout();
            tabPage27.ResumeLayout(false);
            tabPage27.PerformLayout();
            groupBox24.ResumeLayout(false);
            groupBox24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nPD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nMinKarma)).EndInit();
            groupBox23.ResumeLayout(false);
            groupBox23.PerformLayout();
            tabPage4.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
