using Welberix.DALNENOR.Data.Manage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Welberix.DALNENOR.Manager.common
{
    /// <summary>
    /// Reads and writes the recent-entries list for a combo box, stored as one string per history
    /// id.
    /// </summary>
    class History
    {
        private ApplicationHistoryData m_dataHistory = new ApplicationHistoryData();

        /// <summary>
        /// Loads the given combo with the given history item
        /// </summary>
        /// <param name="comboLoad"></param>
        /// <param name="nHistoryId"></param>
        /// <returns></returns>
        public void loadHistoryCombo(ComboBox comboLoad, int nHistoryId)
        {
            loadHistoryCombo(comboLoad, nHistoryId, new List<ComboBoxItem<string>>());
        }

        /// <summary>
        /// Loads the given combo with the given history item, with pre pre loaded items that get added ahead.
        /// </summary>
        /// <param name="comboLoad"></param>
        /// <param name="nHistoryId"></param>
        /// <param name="listPreItems"></param>
        public void loadHistoryCombo(ComboBox comboLoad, int nHistoryId, List<ComboBoxItem<string>> listPreItems)
        {
            // Existing bindings are cleared before DataSource is replaced.
            comboLoad.DataBindings.Clear();

            //get data from data source
            String strHistory = m_dataHistory.getHistoryItem(nHistoryId);

            //update combo box selections
            BindingList<ComboBoxItem<string>> bindingList = new BindingList<ComboBoxItem<string>>();

            foreach (ComboBoxItem<string> cbx in listPreItems)
            {
                bindingList.Add(cbx);
            }

            // The "----" separator carries empty data and appears only when pre-items exist,
            // keeping them apart from the history entries.
            if (listPreItems.Count > 0)
                bindingList.Add(new ComboBoxItem<string>("", "----"));

            //parse data
            if (strHistory.Length > 0)
            {
                HistoryList history = new HistoryList();
                history.load(strHistory);

                //update combo box selections
                foreach (String strItem in history.m_list)
                {
                    bindingList.Add(new ComboBoxItem<string>(strItem, strItem));
                }
            }

            //update combo box
            comboLoad.DataSource = bindingList;
            // These names must match the ComboBoxItem properties, or the combo shows the wrong
            // text and value.
            comboLoad.DisplayMember = "Name";
            comboLoad.ValueMember = "Data";
        }

        /// <summary>
        /// Adds the value of the given combo into a history item
        /// </summary>
        /// <param name="comboLoad"></param>
        /// <param name="nHistoryId"></param>
        /// <returns></returns>
        public void updateHistoryCombo(ComboBox comboLoad, int nHistoryId)
        {
            //get new history item
            String strNew = comboLoad.Text;
            // Empty text is never stored.
            if (strNew.Length > 0)
            {
                //get data from data source
                String strHistory = m_dataHistory.getHistoryItem(nHistoryId);

                //parse data
                HistoryList history = new HistoryList();
                if (strHistory.Length > 0)
                {
                    history.load(strHistory);
                }

                //update combo box selections
                history.addItem(strNew);
                // Trimming happens after the add, so the newest entry always survives. With a
                // limit of 30, at most 29 entries are kept.
                history.truncate(30);

                //get db string
                String strHistoryNew = history.getXml();

                //save the new data into the database
                m_dataHistory.updateHistoryItem(nHistoryId, strHistoryNew);
            }
        }

        /// <summary>
        /// Most recent first; matching ignores case, so each entry appears only once.
        /// </summary>
        class HistoryList
        {
            public LinkedList<String> m_list = new LinkedList<string>();

            public void addItem(String strAdd)
            {
                String strAddCompare = strAdd.ToLower();
                List<String> listRemove = new List<String>();
                // Matches are collected first because a LinkedList cannot be changed while it is
                // being enumerated.
                foreach (String strItem in m_list)
                {
                    if (strAddCompare.ToLower() == strItem.ToLower())
                        listRemove.Add(strItem);
                }

                foreach (String strItem in listRemove)
                {
                    m_list.Remove(strItem);
                }

                // Re-adding an existing entry moves it to the front in the casing just typed.
                m_list.AddFirst(strAdd);
            }

            public String getXml()
            {
                StringBuilder build = new StringBuilder();
                build.Append("<history>");
                foreach (String strItem in m_list)
                {
                    // Each entry is Base64 encoded, so characters like "<" or "&" cannot break the
                    // XML.
                    build.AppendFormat("<entry>{0}</entry>", Convert.ToBase64String(Encoding.UTF8.GetBytes(strItem)));
                }
                build.Append("</history>");

                return build.ToString();
            }

            public void load(String strXML)
            {
                System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
                // A null resolver stops external entities or DTDs from being fetched while
                // parsing.
                dom.XmlResolver = null;
                dom.LoadXml(strXML);
                System.Xml.XmlNode nodeRoot = dom["history"];

                m_list.Clear();
                // Throws if the root is not "history" or an entry is not valid Base64.
                foreach (System.Xml.XmlNode node in nodeRoot)
                {
                    byte[] buffer = Convert.FromBase64String(node.InnerXml);
                    m_list.AddLast(Encoding.UTF8.GetString(buffer));
                }
            }

            public void truncate(int nMaxSize)
            {
                // The loop runs while Count >= nMaxSize, leaving nMaxSize - 1 items; a limit of 0
                // or less would try to remove from an empty list.
                while (m_list.Count >= nMaxSize)
                    m_list.RemoveLast();
            }
        }
    }
}
