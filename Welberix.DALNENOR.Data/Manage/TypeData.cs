using System;
using System.Data;

using Welberix.DALNENOR.Data;
using Welberix.DALNENOR.Data.Client;

namespace Welberix.DALNENOR.Data.Manage
{
    /*
     *  Provide all of the DB interface to field specific DB types. Examples
     *  include, but are not limited to: severity codes, target types, and
     *  any other field with a small fixed list of known values.
     */
    public class TypeData : MarshalByRefObject 
    { 
        private DSTargetTypeTableAdapters.TargetTypeTableAdapter m_adaptTargetType;
        private DSTargetType.TargetTypeDataTable m_tableTargetType;

        public override object InitializeLifetimeService()
        {             
            return null; 
        }

        /*
         *  Create the underlying DB part of 
         *  this implementation.
         */
        public TypeData()
        {
            m_adaptTargetType = new DSTargetTypeTableAdapters.TargetTypeTableAdapter { Connection = ConnectionMgr.getThreadDBConnection() };
        }

        public DSTargetType.TargetTypeDataTable getTargetTypeList()
        {
            return m_adaptTargetType.GetData();
        }

        /*
         *  Return the name that matches the code.
         */
        public string getTargetTypeDs(int nTargetTypeCd)
        {
            // The list is loaded once and cached for the life of the object, so later table
            // changes are not seen.
            if (m_tableTargetType == null)
            {
                m_tableTargetType = getTargetTypeList();
            } 
            // An unknown code makes FindByTargetTypeCd return null, and the property access then
            // throws NullReferenceException.
            return m_tableTargetType.FindByTargetTypeCd(nTargetTypeCd).TargetTypeShortDs;
        }
    }
}
