/*
 * Shows the damage distribution for one day, week or month as a graph. UpdateGraph fetches two
 * datasets from DamageController.GetDamageGraphData for the same date and period: one with a null
 * filter for all users, one filtered to the uids list. It then passes both, with the key range for
 * the period, to DamageGraph.Init and repaints. A change of period or date triggers the same path.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace BossManager
{
    /// <summary>
    /// Damage distribution ("Распределение") for a day, week or month: all users against the
    /// friends list shown in the main window.
    /// </summary>
    public class DamageView : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbPeriod;
        private System.Windows.Forms.DateTimePicker dtFor;
        private BossManager.DamageGraph damageGraph;

        /// <summary>
        /// The caller's list itself is kept, not a copy, so later changes to it show up on the next
        /// redraw.
        /// </summary>
        private List<string> uids;

        public DamageView(List<string> uids, string listName)
        {
            InitializeComponent();
            this.uids = uids;
            damageGraph.ListName = listName;
            this.Text = "Распределение урона: " + listName;
            // Selecting the period draws the graph for the first time.
            cbPeriod.SelectedIndex = 0;
        }

        private void UpdateGraph()
        {
            // The combo lists the periods in the order of DamageController.GraphPeriod.
            DamageController.GraphPeriod period = (DamageController.GraphPeriod)cbPeriod.SelectedIndex;
            DateTime dt1, dt2;
            // A null filter asks for all users; the second call reuses the same date and period
            // and overwrites dt1 and dt2.
            ListDictionary ldAll = DamageController.GetDamageGraphData(dtFor.Value.Date, period, out dt1, out dt2, null);
            ListDictionary ldList = DamageController.GetDamageGraphData(dtFor.Value.Date, period, out dt1, out dt2, uids);

            // Keys are hours for a day and days of month for a week or month; a week's keys run on
            // from its Monday (dt1.Day) even past the month's end.
            int minIndex = 0, maxIndex = 23;
            // A day keeps keys 0..23; a week whose Monday is the 29th gets keys 29..35.
            if (period == DamageController.GraphPeriod.Week)
            {
                minIndex = dt1.Day;
                maxIndex = dt1.Day + 6;
            }
            else if (period == DamageController.GraphPeriod.Month)
            {
                minIndex = 1;
                // A month's keys run from 1 to dt2.Day, so dt2 must fall in the shown month.
                maxIndex = dt2.Day;
            }
            damageGraph.Init(dt1, dt2, minIndex, maxIndex, ldAll, ldList);
            // Init only stores the data, and Invalidate makes the graph repaint with it.
            damageGraph.Invalidate();
        }

        private void cbPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGraph();
        }

        private void dtFor_ValueChanged(object sender, EventArgs e)
        {
            UpdateGraph();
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
        /// damageGraph is added before panel1 because WinForms docks later-added controls first, so
        /// the top panel claims its strip and the graph fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbPeriod = new System.Windows.Forms.ComboBox();
            this.dtFor = new System.Windows.Forms.DateTimePicker();
            this.damageGraph = new BossManager.DamageGraph();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbPeriod);
            this.panel1.Controls.Add(this.dtFor);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 30);
            this.panel1.TabIndex = 0;
            // 
            // cbPeriod
            // 
            this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriod.FormattingEnabled = true;
            this.cbPeriod.Items.AddRange(new object[] {
            "День",
            "Неделя",
            "Месяц"});
            this.cbPeriod.Location = new System.Drawing.Point(4, 4);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(100, 21);
            this.cbPeriod.TabIndex = 0;
            this.cbPeriod.SelectedIndexChanged += new System.EventHandler(this.cbPeriod_SelectedIndexChanged);
            // 
            // dtFor
            // 
            this.dtFor.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFor.Location = new System.Drawing.Point(112, 4);
            this.dtFor.Name = "dtFor";
            this.dtFor.Size = new System.Drawing.Size(100, 20);
            this.dtFor.TabIndex = 1;
            this.dtFor.ValueChanged += new System.EventHandler(this.dtFor_ValueChanged);
            // 
            // damageGraph
            // 
            this.damageGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.damageGraph.Location = new System.Drawing.Point(0, 30);
            this.damageGraph.Name = "damageGraph";
            this.damageGraph.Size = new System.Drawing.Size(784, 332);
            this.damageGraph.TabIndex = 1;
            // 
            // DamageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Controls.Add(this.damageGraph);
            this.Controls.Add(this.panel1);
            this.Name = "DamageView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Распределение урона";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
