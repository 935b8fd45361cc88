using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : Form
    {
        private bool bDataLoaded = false;

        /// <summary>
        /// Takes a getInfo reply (from the logon dialog or btRefresh): builds userInfo, shows the
        /// resources, loads the reference data on the first call only (LoadData can't run twice)
        /// and on later calls rebuilds the bosses list, then the buffs and counters. Returns false on
        /// an empty or broken reply or when LoadData fails; userInfo then keeps its previous value.
        /// </summary>
        public new bool Load(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return false;
            try
            {
                userInfo = new UserInfo(xml);

                lstRes.Items.Clear();
                lstRes.Items.Add(new ListViewItem(new string[] { "Кликуха", userInfo.UserName }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Авторитет", String.Format("{0} ур.{1}", userInfo.Rating, userInfo.Level) }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Сигареты", userInfo.Money }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Рубли", userInfo.Diamond }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Сахар", userInfo.Sugar }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Бумага", userInfo.ToiletPaper }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Мыло", userInfo.Soap }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Молоко", userInfo.Milk }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Энергия", userInfo.Energy.ToString() }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Заварка", userInfo.teeBags }));
                lstRes.Items.Add(new ListViewItem(new string[] { "Шпроты", userInfo.flush }));
                lvItemPoints = new ListViewItem(new string[] { "Очки достижений", userInfo.TotalPoints.ToString() });
                lstRes.Items.Add(lvItemPoints);

                if (!bDataLoaded)
                {
                    if (!LoadData())
                        return false;
                    bDataLoaded = true;
                }
                else
                {
                    ShowBossList();
                    foreach (ListViewItem item in listView1.Items)
                        ColorBossItem(item);
                }

                // One row per buff (name, state, time left), kept up to date by WndProc; the count
                // of the player's flasks shows in the name of cbBuffs.
                listBuffs.Items.Clear();
                foreach (Buff buff in BuffsList.Values)
                {
                    buff.count = userInfo.playerFlasks.ContainsKey(buff.id) ? userInfo.playerFlasks[buff.id] : -1;
                    ListViewItem item = new ListViewItem(new string[] { buff.name, "", "" });
                    item.Tag = buff;
                    listBuffs.Items.Add(item);
                }

                lblEnergy.Text = userInfo.Energy.ToString();
                ShowSlotGame();
                lblNewGiftCount.Text = String.Format("Подарков: {0}", userInfo.newGiftsCount);
                return true;
            }
            catch (Exception ex)
            {
                AddFileLog(ex.ToString());
                return false;
            }
        }
    }
}
