/*
 * Holds client settings (port, server address rule, service install flag, two paths and CPU type)
 * and moves them to and from the ApplicationConfigData store. load() reads every field, with the
 * nested IPAddressValidation reading its own keys. save() hands each value to one UpdateMgr,
 * including the nested save, and calls update() once at the end.
 */
using System;

using Welberix.DALNENOR.Data.Manage;
using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Shared;

namespace Welberix.DALNENOR.Manager.gui.ClientConfigWiz
{
	public class ClientConfig
	{
        public int Port;

		/// <summary>
		/// Created inline so load() and save() can call into it without a null check.
		/// </summary>
		public IPAddressValidation ServerIP = new IPAddressValidation();
		   
        public bool InstallAsService;

        public String SearchClientPath;

        public String CopyToClientPath;
        
        public class IPAddressValidation
        {
            public int Type;
            public String SpecificIP;
            public String RangeStartIP;
            public String RangeEndIP;
            public String RegexIP;

            public void load(ApplicationConfigData dataConfig)
            {
                Type = dataConfig.getConfigInteger(Constant.Config_ServerIPType);                
                RangeStartIP = dataConfig.getConfigString(Constant.Config_ServerIPRangeStart);
                RangeEndIP = dataConfig.getConfigString(Constant.Config_ServerIPRangeEnd);
                SpecificIP = dataConfig.getConfigString(Constant.Config_ServerIPSpecific);
                RegexIP = dataConfig.getConfigString(Constant.Config_ServerIPRegExp);
            }

            /// <summary>
            /// Registers its writes on the caller's UpdateMgr but does not call update(); the outer
            /// save() does that after every field is queued.
            /// </summary>
            public void save(ApplicationConfigData dataConfig, UpdateMgr mgrUpd)
            {
                dataConfig.updateConfig(Constant.Config_ServerIPType, Type, mgrUpd);
                dataConfig.updateConfig(Constant.Config_ServerIPSpecific, SpecificIP, mgrUpd);
                dataConfig.updateConfig(Constant.Config_ServerIPRangeStart, RangeStartIP, mgrUpd);
                dataConfig.updateConfig(Constant.Config_ServerIPRangeEnd, RangeEndIP, mgrUpd);
                dataConfig.updateConfig(Constant.Config_ServerIPRegExp, RegexIP, mgrUpd);
            }
        }

        /// <summary>
        /// These numbers are what gets stored under Config_CPUType, so changing them changes how
        /// saved values are read back.
        /// </summary>
        public enum CPU { DontKnow=0, x64=1, x86=2}
        public CPU CPUType;
        
        public void load()
        {
            ApplicationConfigData dataConfig = new ApplicationConfigData();

            Port = dataConfig.getConfigInteger(Constant.Config_Port);
            ServerIP.load(dataConfig);
            
            InstallAsService = dataConfig.getConfigBoolean(Constant.Config_InstallService);
            
            SearchClientPath = dataConfig.getConfigString(Constant.Config_SearchClientPath);

            CopyToClientPath = dataConfig.getConfigString(Constant.Config_CopyToClientPath);

            int cpu = dataConfig.getConfigInteger(Constant.Config_CPUType);
            // Negative stored values become DontKnow, e.g. -1 gives 0. Larger ones such as 5 are
            // cast as they are, since an enum cast does not check the range.
            CPUType = (CPU)((cpu >= 0) ? cpu : 0);
        }
        
        public void save()
        {
            ApplicationConfigData dataConfig = new ApplicationConfigData();

            //Save the variables to the datastore;
            UpdateMgr mgrUpd= new UpdateMgr();
            dataConfig.updateConfig(Constant.Config_Port, Port, mgrUpd);
            ServerIP.save(dataConfig, mgrUpd);

            dataConfig.updateConfig(Constant.Config_InstallService, InstallAsService, mgrUpd);
            dataConfig.updateConfig(Constant.Config_SearchClientPath, SearchClientPath, mgrUpd);
            dataConfig.updateConfig(Constant.Config_CopyToClientPath, CopyToClientPath, mgrUpd);
            dataConfig.updateConfig(Constant.Config_CPUType, (int)CPUType, mgrUpd);

            // Called only after every updateConfig call, so all queued changes go through this one
            // update().
            mgrUpd.update();
        }
	}
}
