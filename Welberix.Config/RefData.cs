/*
 * Reads an XML configuration into a table of section, key, value and order rows and answers
 * lookups against it. LoadConfig resolves the file name against the executing assembly's folder,
 * reads the file through ConfigMgr so that marked Password items come back unprotected, and passes
 * the text to LoadXMLString. That parser walks elements in document order, so each row takes the
 * most recently seen section and name. Lookups go through a view sorted on Section and Key, which
 * is created on the first load.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Reflection;
using System.Data;

namespace Welberix.Config
{
   public class RefData
   {
      private DSRefData m_dsRefData;
      private DataView m_viewRefData;
      private string m_strPath;
      private string m_strXML;

      public RefData()
      {
         m_dsRefData = new DSRefData();
         m_strPath = "";
         m_strXML = "";
      }

      public RefData(string strConfigFile)
      {
         m_dsRefData = new DSRefData();
         m_strPath = "";
         m_strXML = "";
         LoadConfig(strConfigFile);
      }

      /// <summary>
      /// Rows are appended rather than replaced, so a second call keeps the earlier rows, while
      /// m_strXML keeps only the latest text for error messages.
      /// </summary>
      public void LoadXMLString(string strXML)
      {
         m_strXML = strXML;

         StringReader srString = new StringReader(strXML);
         string strItem;
         string strSection;
         XmlTextReader xrConfig = new XmlTextReader(srString);
         xrConfig.XmlResolver = null;

         strSection = "";
         strItem = "";
         while (xrConfig.Read())
         {
            if (xrConfig.NodeType == XmlNodeType.Element)
            {
               string strElement = xrConfig.Name;
               if (Operators.CompareString(strElement, "section", false) == 0)
               {
                  strSection = xrConfig.GetAttribute("name");
               }

               else if (Operators.CompareString(strElement, "item", false) == 0)
               {
                  strItem = xrConfig.GetAttribute("name");

                  // Get the order attribute
                  int intOrder = 0;
                  string strOrder = xrConfig.GetAttribute("order");
                  if (Information.IsNothing(strOrder) == false)
                     intOrder = Convert.ToInt32(strOrder);

                  // Advances to the node after the start tag, whose Value is the element's text
                  // when the element holds plain text.
                  xrConfig.Read();
                  m_dsRefData.RefData.AddRefDataRow(strSection, strItem, xrConfig.Value, intOrder);
               }

               else if (Operators.CompareString(strElement, "multivalueitem", false) == 0)
               {
                  // Only records the name; each nested value element then adds its own row under
                  // it, so one key can map to several rows.
                  strItem = xrConfig.GetAttribute("name");
               }
               else if (Operators.CompareString(strElement, "value", false) == 0)
               {
                  // Get the order attribute
                  int intOrder = 0;
                  string strOrder = xrConfig.GetAttribute("order");
                  if (Information.IsNothing(strOrder) == false)
                     intOrder = Convert.ToInt32(strOrder);

                  xrConfig.Read();
                  m_dsRefData.RefData.AddRefDataRow(strSection, strItem, xrConfig.Value, intOrder);
               }
            }
         }

         // The view is built only once; it stays bound to the same table, so rows added by later
         // loads show up in it.
         if (Information.IsNothing(m_viewRefData))
            m_viewRefData = new DataView(m_dsRefData.RefData, null, "Section,Key", DataViewRowState.CurrentRows);
      }

      public void LoadConfig(string strConfigFile)
      {
         // load the assembly location
         string strAssemblyPath = Assembly.GetExecutingAssembly().Location;

         if (strAssemblyPath.Length > 0)
         {
            // get the folder
            FileInfo myFI = new FileInfo(strAssemblyPath);
            // The file must sit in the assembly's own folder.
            string strFilename = Path.Combine(myFI.DirectoryName, strConfigFile);

            if (File.Exists(strFilename))
            {
               // load the config
               ConfigMgr mgrConfig = new ConfigMgr(strFilename);
               LoadConfig(mgrConfig);
            }
            else
               throw new Exception(string.Format("{0} - File not found", strFilename));
         }
         else
            throw new Exception("Invalid assembly path");
      }

      public void LoadConfig(ConfigMgr mgrConfig)
      {
         LoadXMLString(mgrConfig.ReadConfigFile());
      }

      public string[] GetMultiValueData(string strSection, string strKey)
      {
         // Checking for rows first also guards the view, which is still null if nothing has been
         // loaded.
         if (m_dsRefData.RefData.Rows.Count == 0)
            throw new Exception("No XML Data loaded");

         // FindRows matches on both sort columns, Section then Key, and the Order column plays no
         // part in this lookup.
         DataRowView[] resultRows = m_viewRefData.FindRows(new object[] { strSection, strKey });
         if (resultRows.Length > 0)
         {
            string[] strResult = new string[resultRows.Length];

            for (int i = 0; i <= (resultRows.Length - 1); i++)
               strResult[i] = resultRows[i]["Value"].ToString();

            return strResult;
         }
         else
            throw new Exception(string.Format("Reference data not found. Looking in: {0} for {1}.{2} - XML: {3}", m_strPath, strSection, strKey, m_strXML));
      }

      public string GetStringValue(string strSection, string strKey)
      {
         // Returns the first matching row, so a multi-value key yields only one of its values; a
         // missing key throws.
         return GetMultiValueData(strSection, strKey)[0];
      }

      public int GetIntegerValue(string strSection, string strKey)
      {
         // Non-numeric text makes Convert.ToInt32 throw a FormatException rather than return a
         // default.
         return Convert.ToInt32(GetStringValue(strSection, strKey));
      }

      public bool GetBooleanValue(string strSection, string strKey)
      {
         // Convert.ToBoolean accepts only "true" or "false", in any case, and throws otherwise.
         return Convert.ToBoolean(GetStringValue(strSection, strKey));
      }

      public DSRefData.RefDataRow[] GetSection(string strSection)
      {
         // Quotes are doubled for the filter, so a section a'b becomes Section='a''b'; null is
         // treated as empty, and rows are sorted by Order.
         return (DSRefData.RefDataRow[])m_dsRefData.RefData.Select(string.Format("Section='{0}'", (strSection ?? "").Replace("'", "''")), "Order");
      }

   }
}
