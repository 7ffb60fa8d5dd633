using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Cryptography;

namespace Welberix.Config
{
   /// <summary>
   /// Manages an application configuration file. Password items are marked
   /// with a flag when the file is saved
   /// </summary>
   public class ConfigMgr
   {
      /// <summary>
      /// The marker is prepended to every item named Password on save, ahead of its protected text;
      /// reading strips it and unprotects the rest.
      /// </summary>
      private const string ENCRYPTION_FLAG = "{0CAED350-B7D7-46b8-B362-06591F8C7182}";

      private string m_strConfigFilePath;

      /// <summary>
      /// Protected for the current user (DPAPI) and kept as base64.
      /// </summary>
      private string UnProtectData(string strEncrypted)
      {
         return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(strEncrypted), null, DataProtectionScope.CurrentUser));
      }

      private string ProtectData(string strPlain)
      {
         return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(strPlain), null, DataProtectionScope.CurrentUser));
      }

      /// <summary>
      /// Constructs a new instance ConfigMgr class using the specified file path
      /// </summary>
      /// <param name="strConfigFilePath">The path to the XML file that will be loaded</param>
      public ConfigMgr(string strConfigFilePath)
      {
         m_strConfigFilePath = strConfigFilePath;
      }

      /// <summary>
      /// Reads the contents of the underlying XML file into a string
      /// </summary>
      /// <returns>The content of the XML file</returns>
      public string ReadConfigFile()
      {
         string strConfigFile;
         XmlDocument xmlConfig = new XmlDocument();
         // With no resolver, external entities and DTDs referenced by the file are not fetched.
         xmlConfig.XmlResolver = null;
         bool boolSaveNeeded;

         // Read the entire config file
         StreamReader sr = new StreamReader(m_strConfigFilePath);
         string strRawConfigFile = sr.ReadToEnd();
         sr.Close();

         // Convert it to an XML document
         xmlConfig.LoadXml(strRawConfigFile);

         // Marked password items are given back unprotected, without the marker
         foreach (XmlNode xmlPassword in xmlConfig.SelectNodes("descendant::item[@name=\"Password\"]"))
         {
            if (xmlPassword.InnerText.StartsWith(ENCRYPTION_FLAG, StringComparison.Ordinal))
               xmlPassword.InnerText = UnProtectData(xmlPassword.InnerText.Substring(ENCRYPTION_FLAG.Length));
         }

         // Always false here, so reading never rewrites the file.
         boolSaveNeeded = false;

         // If a save is needed..
         if (boolSaveNeeded)
            SaveConfigFile(xmlConfig.Clone()); // save the file

         // Returns the re-serialised document, not the raw file text, so formatting may differ
         // from the file.
         return xmlConfig.OuterXml;
      }

      /// <summary>
      /// Saves the specified XML data to the underlying XML file
      /// </summary>
      /// <param name="xmlConfig">The XML node to save</param>
      public void SaveConfigFile(XmlNode xmlConfig)
      {
         // Get our lovely password fields
         XmlNodeList xmlPasswords = xmlConfig.SelectNodes("descendant::item[@name=\"Password\"]");

         // Loop through each one
         foreach (XmlNode xmlPassword in xmlPasswords)
         {
            // and mark it, unless it is already marked and protected
            if (!xmlPassword.InnerText.StartsWith(ENCRYPTION_FLAG, StringComparison.Ordinal))
               xmlPassword.InnerText = ENCRYPTION_FLAG + ProtectData(xmlPassword.InnerText);
         }

         // Create a stream-writer
         StreamWriter sw = new StreamWriter(m_strConfigFilePath, false);
         // Overwrites the whole file.
         sw.Write(xmlConfig.OuterXml); // save the file

         sw.Close();
      }
   }
}
