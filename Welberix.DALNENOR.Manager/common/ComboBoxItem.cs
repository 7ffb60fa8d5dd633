/*
 * Holds a read-only display name, a typed data value and an optional extra note for one combo box
 * entry; all three are set only by the constructors.
 */
using System;

namespace Welberix.DALNENOR.Manager.common
{
    [Serializable()]
    class ComboBoxItem<T>
    {
        private T m_data;
        private string m_strName;
        private string m_strExtra;

        /// <summary>
        /// Extra becomes the empty string, so callers testing Extra.Length treat the item as having
        /// no note.
        /// </summary>
        public ComboBoxItem( string strName, T data )
        {
            m_strName = strName;
            m_data = data;
            m_strExtra = "";
        }

        public ComboBoxItem(string strName, T data, string strExtra)
        {
            m_strName = strName;
            m_data = data;
            m_strExtra = strExtra;
        }


        public string Extra
        {
            get
            {
                return m_strExtra;
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public T Data
        {
            get
            {
                return m_data;
            }
        }
    }
}
