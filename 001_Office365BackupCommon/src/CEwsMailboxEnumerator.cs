/*
 * Lists the mailboxes reachable with an Exchange connection's admin settings into an in-memory
 * cache, filled once per instance on a background thread. The first call to Refresh or to the
 * Mailboxes getter starts that thread. The thread raises StartRefresh, optionally adds a
 * public-folders root entry, adds each mailbox found and raises ItemAdded for it, then sets Loaded
 * and raises EndRefresh. All events fire on the background thread, and the cache and the refreshed
 * flag are shared with readers through one lock.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Threading;

using C2EWS;

using C2Common.LogFile;


namespace Office365Backup.Common
{
	public class CEwsMailboxEnumerator
	{
		/// <summary>
		/// Counts failures caught on the background thread: a failed public-folders bind and a
		/// failed enumeration each add one.
		/// </summary>
		private int m_iErrorCount;

		private bool m_showPublicFolders;

		private CSettingsExchangeConnection m_settings;

        private CEwsUrlCache m_urlCache;

		private IC2LogFile2 m_logFile;

		private bool m_loaded;
		private bool m_refreshed;

		public event Action<CEwsMailboxDesc> ItemAdded;

		public event Action StartRefresh;

		public event Action EndRefresh;

		private List<CEwsMailboxDesc> m_mailboxesCache = new List<CEwsMailboxDesc>();

		private object m_lock = new object();


		/// <summary>
		/// Returns a copy taken under the lock; because the refresh runs asynchronously, the first
		/// read may return an empty or partial list, and later reads see whatever has been found so
		/// far.
		/// </summary>
		public CEwsMailboxDesc[] Mailboxes
		{
			get
			{
				lock (m_lock)
				{
					if (!m_refreshed)
						RefreshMailboxCache();

					return m_mailboxesCache.ToArray();
				}
			}
		}

		public bool Loaded
		{
			get { return m_loaded; }
		}

		public int ErrorCount
		{
			get { return m_iErrorCount; }
		}


        public CEwsMailboxEnumerator(
            CSettingsExchangeConnection settings,
            CEwsUrlCache urlCache,
            bool showPublicFolders,
            IC2LogFile2 logFile)
        {
            m_settings = settings;
            m_urlCache = urlCache;
            m_showPublicFolders = showPublicFolders;
            m_logFile = logFile;
        }


		public void Refresh()
		{
			lock (m_lock)
			{
				if (!m_refreshed)
					RefreshMailboxCache();
			}
		}

		private void RefreshMailboxCache()
		{
			// Set before the thread starts and never cleared, so only one refresh ever runs per
			// instance, even if that refresh fails.
			m_refreshed = true;

			new Thread(() =>
			{
				try
				{
					try
					{
						if (StartRefresh != null)
							StartRefresh();
					}
					catch (Exception ex)
					{
						this.m_logFile.LogException(ex);
					}

                    CEnumEwsMailboxes enumerator;

					if (this.m_settings.UseOnPremisesExchange)
					{
						// On-premises

                        // evaluate on-premises ews url
                        string onPremisesUrl = null;
                        var endpointDesc = m_settings.EwsEndpointOnPremises;
                        if (!endpointDesc.UseAutodiscover)
                        {
                            onPremisesUrl = endpointDesc.ManualEwsUrl;
                        }
                        else
                        {
                            // With autodiscover, the URL is looked up through the shared URL cache
                            // from the on-premises admin's email.
                            onPremisesUrl = m_urlCache.GetUrlOnPremises(
                                m_settings.AdminUserDescOnPremises.Email,
                                null);
                        }

                        // get host name from ews url
                        var uri = new Uri(onPremisesUrl);
                        // Only the host of the EWS URL is passed on; a null or malformed URL makes
                        // the Uri constructor throw, which the outer catch logs and counts.
                        var host = uri.Host;

                        // create the mailbox enumerator
                        enumerator = new CEnumEwsMailboxes(
							host,
							this.m_settings.AdminUserDescOnPremises.LogonName,
							this.m_settings.AdminUserDescOnPremises.Password);
					}
					else
					{
						// Office365

						enumerator = new CEnumEwsMailboxes(
						    this.m_settings.AdminUserDescHosted.Email,
							this.m_settings.AdminUserDescHosted.Password);
					}

					try
					{
						if (m_showPublicFolders)
						{
                            var exProvider = new C2EWS.Exchange.CExchangeServiceConnector(
                                Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP1);

                            exProvider.UrlCache = this.m_urlCache;

                            var exService = exProvider.ConnectToPublicFolders(this.m_settings);

						    var exFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(
						        exService.Service,
						        Microsoft.Exchange.WebServices.Data.WellKnownFolderName.PublicFoldersRoot);

						    if (exFolder != null)
						    {
						        var mbDesc = CEwsMailboxDesc.CreateForPublicFoldersRoot();

						        lock (this.m_lock)
						        {
						            m_mailboxesCache.Add(mbDesc);
						        }

						        // Copying the handler to a local avoids a race if the last
						        // subscriber detaches between the null check and the call.
						        var itemAdded = this.ItemAdded;
						        if (itemAdded != null)
						            itemAdded(mbDesc);
						    }
						}
					}
                    catch (Exception ex)
                    {
                        // A public-folders failure is counted and logged, but the mailbox
                        // enumeration below still runs.
                        this.m_iErrorCount += 1;
                        this.m_logFile.LogException(ex);
                    }

					enumerator.Proceed(
							mailbox =>
							{
								var mailboxDesc = new CEwsMailboxDesc(mailbox);

								// Only the cache add is locked; ItemAdded is raised after the lock
								// is released, so handlers run without holding it.
								lock (this.m_lock)
								{
									m_mailboxesCache.Add(mailboxDesc);
								}

								var itemAdded = this.ItemAdded;
								if (itemAdded != null)
									itemAdded(mailboxDesc);
							},
							""
						);


				}
				catch (Exception ex)
				{
					this.m_iErrorCount += 1;
					this.m_logFile.LogException(ex);
				}

				// Loaded becomes true whether or not enumeration succeeded, so ErrorCount is what
				// separates a complete list from a partial one.
				m_loaded = true;

				try
				{
					if (EndRefresh != null)
						EndRefresh();
				}
				catch (Exception ex)
				{
					this.m_logFile.LogException(ex);
				}

			}) { IsBackground = true }.Start();

		}

	}

}
