/*
 * Lets the user pick a dungeon and view its nodes; the form is built in code with no designer
 * file. The combo is filled from MainForm.DungeonList in dictionary order. Choosing an entry loads
 * the schema into DungeonSchema only if MainForm.DungeonNodeList holds at least one node with that
 * dungeon id; otherwise the label shows "Нет схемы". A click on a node raises CurrentNodeChanged,
 * and the label then shows that node's stats from DungeonNodeList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BossManager
{
    /// <summary>
    /// "Схемы лагерей": pick a dungeon of MainForm.DungeonList and see its nodes in a
    /// DungeonSchema; a click on a node shows its details below.
    /// </summary>
    public class DungeonSchemaForm : Form
    {
        private ComboBox cbDungeons;
        private DungeonSchema dungeonSchema;
        private Label lblNode;

        public DungeonSchemaForm()
        {
            cbDungeons = new ComboBox();
            dungeonSchema = new DungeonSchema();
            lblNode = new Label();
            SuspendLayout();

            cbDungeons.Dock = DockStyle.Top;
            cbDungeons.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDungeons.Name = "cbDungeons";
            // The items are the dungeon objects themselves, so the handler can cast SelectedItem
            // back to MainForm.Dungeon.
            foreach (KeyValuePair<string, MainForm.Dungeon> kvp in MainForm.DungeonList)
                cbDungeons.Items.Add(kvp.Value);
            cbDungeons.SelectedIndexChanged += new EventHandler(cbDungeons_SelectedIndexChanged);

            dungeonSchema.BorderStyle = BorderStyle.FixedSingle;
            dungeonSchema.Dock = DockStyle.Fill;
            dungeonSchema.Name = "dungeonSchema";
            dungeonSchema.CurrentNodeChanged += new DungeonSchema.CurrentNodeChangedHandler(dungeonSchema_CurrentNodeChanged);

            lblNode.Dock = DockStyle.Bottom;
            lblNode.Height = 20;
            lblNode.Name = "lblNode";
            lblNode.Text = "";

            ClientSize = new System.Drawing.Size(640, 520);
            // The Fill control is added first so that the bottom label and the top combo, added
            // later, are docked before it and keep their strips.
            Controls.Add(dungeonSchema);
            Controls.Add(lblNode);
            Controls.Add(cbDungeons);
            Name = "DungeonSchemaForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Схемы лагерей";
            ResumeLayout(false);

            // Setting the index after layout fires the handler and loads the first dungeon; with
            // an empty list nothing is selected.
            if (cbDungeons.Items.Count > 0)
                cbDungeons.SelectedIndex = 0;
        }

        private void cbDungeons_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainForm.Dungeon dungeon = cbDungeons.SelectedItem as MainForm.Dungeon;
            if (dungeon == null)
                return;
            lblNode.Text = "";
            // LoadDungeon needs at least one node of the dungeon.
            foreach (MainForm.DungeonNode node in MainForm.DungeonNodeList.Values)
            {
                if (node.dungeon == dungeon.id)
                {
                    // This clears the previous dungeon's node; the node handler ignores null, so
                    // the label stays blank until a new click.
                    dungeonSchema.CurrentNode = null;
                    dungeonSchema.LoadDungeon(dungeon.id);
                    return;
                }
            }
            lblNode.Text = "Нет схемы";
        }

        private void dungeonSchema_CurrentNodeChanged(object sender, EventArgs args)
        {
            // The key check keeps a node id that is missing from DungeonNodeList from throwing at
            // the indexer below.
            if (dungeonSchema.CurrentNode == null || !MainForm.DungeonNodeList.ContainsKey(dungeonSchema.CurrentNode))
                return;
            MainForm.DungeonNode node = MainForm.DungeonNodeList[dungeonSchema.CurrentNode];
            // The "#,#" format groups thousands, so 1234567 shows as 1,234,567 with the current
            // culture's separator, while a health of 0 prints as an empty string.
            lblNode.Text = string.Format("{0}: здоровье {1:#,#}, защита {2}, задание {3}, нужно взять {4}", node.name, node.health, node.defense, node.task, node.border);
        }
    }
}
