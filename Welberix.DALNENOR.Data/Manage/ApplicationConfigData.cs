using System;
using System.Data;
using System.Globalization;

using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Data.Manage
{
    /// <summary>
    /// Application settings by key (Constant.Config_*): text (numbers and flags as text) or binary values.
    /// The adapter takes the calling thread's connection, so use an instance on the thread that made it.
    /// </summary>
    public class ApplicationConfigData : MarshalByRefObject
    {
        /// <summary>
        /// Saving a row replaces the value kept under its key.
        /// </summary>
        private class ConfigTableAdapter : DbTableAdapter
        {
            public ConfigTableAdapter()
                : base("ApplicationConfig", 1, "ApplicationConfigId", "ApplicationConfigValueDs", "ApplicationConfigBinaryDs")
            {
            }

            protected override string InsertVerb { get { return "INSERT OR REPLACE"; } }

            public object GetValue(string strColumn, int nKey)
            {
                return scalar("SELECT " + strColumn + " FROM ApplicationConfig WHERE ApplicationConfigId = @p0", nKey);
            }
        }

        private ConfigTableAdapter m_adaptConfig;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public ApplicationConfigData()
        {
            m_adaptConfig = new ConfigTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        /// <summary>
        /// The text value, or "" when none is kept.
        /// </summary>
        public string getConfigString(int nKey)
        {
            return m_adaptConfig.GetValue("ApplicationConfigValueDs", nKey) as string ?? "";
        }

        /// <summary>
        /// The number, or Constant.NoId when none is kept.
        /// </summary>
        public int getConfigInteger(int nKey)
        {
            string strValue = getConfigString(nKey);
            return strValue.Length > 0 ? int.Parse(strValue, CultureInfo.InvariantCulture) : Constant.NoId;
        }

        public bool getConfigBoolean(int nKey, bool bDefault)
        {
            string strValue = getConfigString(nKey);
            return strValue.Length > 0 ? strValue == "1" : bDefault;
        }

        public bool getConfigBoolean(int nKey)
        {
            return getConfigBoolean(nKey, false);
        }

        /// <summary>
        /// The binary value, or null when none is kept.
        /// </summary>
        public byte[] getConfigBinary(int nKey)
        {
            return m_adaptConfig.GetValue("ApplicationConfigBinaryDs", nKey) as byte[];
        }

        /// <summary>
        /// Saves the flag now.
        /// </summary>
        public void updateConfig(int nKey, bool bValue)
        {
            UpdateMgr mgrUpd = new UpdateMgr();
            updateConfig(nKey, bValue, mgrUpd);
            mgrUpd.update();
        }

        public void updateConfig(int nKey, bool bValue, UpdateMgr mgrUpd)
        {
            updateConfig(nKey, bValue ? "1" : "0", mgrUpd);
        }

        public void updateConfig(int nKey, int nValue, UpdateMgr mgrUpd)
        {
            updateConfig(nKey, nValue.ToString(CultureInfo.InvariantCulture), mgrUpd);
        }

        public void updateConfig(int nKey, string strValue, UpdateMgr mgrUpd)
        {
            queue(nKey, strValue, null, mgrUpd);
        }

        /// <summary>
        /// Keeps a binary value, such as the keys (Config_PublicKey, Config_PrivateKey).
        /// </summary>
        public void updateConfig(int nKey, byte[] data, UpdateMgr mgrUpd)
        {
            queue(nKey, null, data, mgrUpd);
        }

        private void queue(int nKey, string strValue, byte[] data, UpdateMgr mgrUpd)
        {
            DataTable tableConfig = new DataTable("ApplicationConfig");
            tableConfig.Columns.Add("ApplicationConfigId", typeof(int));
            tableConfig.Columns.Add("ApplicationConfigValueDs", typeof(string));
            tableConfig.Columns.Add("ApplicationConfigBinaryDs", typeof(byte[]));
            tableConfig.Rows.Add(nKey, strValue, data);
            mgrUpd.queue(m_adaptConfig.getAdapter(), tableConfig);
        }
    }
}
