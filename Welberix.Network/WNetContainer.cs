using System;
using System.Collections.Generic;

using Welberix.Network.Host;

namespace Welberix.Network
{
    /// <summary>
    /// Lists the computers of a network group, a batch at a time.
    /// </summary>
    public unsafe partial class WNetContainer
    {
        private List<string> m_listComputers = null;
        private int m_nNext = 0;

        public void Open(string strContainer)
        {
            Close();
            m_listComputers = NetHost.getGroupMembers(strContainer);
            m_nNext = 0;
        }

        /// <summary>
        /// The next names, at most nCount; an empty list once all have been given.
        /// </summary>
        public ContainerList EnumNext(int nCount)
        {
            if (m_listComputers == null)
                throw new InvalidOperationException("Network container not open");
            ContainerList list = new ContainerList();
            while (list.Count < nCount && m_nNext < m_listComputers.Count)
                list.Add(m_listComputers[m_nNext++]);
            return list;
        }

        public void Close()
        {
            m_listComputers = null;
        }
    }
}
