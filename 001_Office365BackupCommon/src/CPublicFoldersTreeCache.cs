/*
 * Keeps a cached public folder tree for one account as XML in the application's folder under
 * common application data. Both constructors derive the file name from an email address and
 * immediately load any stored tree through CXmlSettingsLoaderStaged. Reload replaces TreeCache by
 * walking the public folder root over EWS. Save writes the current tree back through the same
 * staged loader, so a reloaded tree is kept only in memory until Save is called.
 */
using C2EWS;
using C2EWS.Exchange;
using Office365Backup.Common.Settings;
using System;
using System.IO;
using System.Threading;

namespace Office365Backup.Common
{
  public class CPublicFoldersTreeCache
  {
    public CMailboxFolderNode TreeCache { get; protected set; }
    public string CacheFilePath { get; protected set; }

    public CPublicFoldersTreeCache(CSettingsExchangeConnection connectionSettings)
    {
      // This path is absolute, so when the staged loader combines it with its own folder,
      // Path.Combine keeps it unchanged.
      this.CacheFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Backup", string.Format("{0}_FoldersTree.xml", connectionSettings.AdminUser.Email));

      CXmlSettingsLoaderStaged loader = new CXmlSettingsLoaderStaged(this.CacheFilePath);
      this.TreeCache = loader.Load<CMailboxFolderNode>();
    }

    public CPublicFoldersTreeCache(string targetEmailAddress)
    {
      this.CacheFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Backup", string.Format("{0}_FoldersTree.xml", targetEmailAddress));

      CXmlSettingsLoaderStaged loader = new CXmlSettingsLoaderStaged(this.CacheFilePath);
      this.TreeCache = loader.Load<CMailboxFolderNode>();
    }

    /// <summary>
    /// Reloads public folders tree
    /// </summary>
    public void Reload(CSettingsExchangeConnection connectionSettings, CancellationToken token)
    {
      CExchangeServiceConnector connector = new CExchangeServiceConnector();
      CExchangeService service = connector.ConnectToPublicFolders(connectionSettings);
      // TreeCache is assigned only after Resolve returns, so a cancellation or failure during the
      // walk leaves the previous tree in place.
      this.TreeCache = CExchangeFoldersTreeResolver.Resolve(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.PublicFoldersRoot, token);
    }

    public void Reload(CExchangeService service, CancellationToken token)
    {
      this.TreeCache = CExchangeFoldersTreeResolver.Resolve(service, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.PublicFoldersRoot, token);
    }

    /// <summary>
    /// Saves the cache to file
    /// </summary>
    public void Save()
    {
      CXmlSettingsLoaderStaged loader = new CXmlSettingsLoaderStaged(this.CacheFilePath);
      // Writes whatever TreeCache holds at this moment, including a tree loaded by the constructor
      // and never reloaded.
      loader.Store(this.TreeCache);
    }
  }
}
