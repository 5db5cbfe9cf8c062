/*
 * Holds at most one alert settings object per concrete settings type and exposes them as a
 * serializable collection contract. The KnownType list lets the serializer handle each listed
 * settings class when it travels behind the IEngineAlertSettings interface. Add replaces any
 * existing entry of the same runtime type. GetSettings returns the stored entry, or it creates,
 * stores and returns a default one, so callers always receive a non-null object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using C2Common;

namespace Office365Backup.Common.Alerts
{
    [CollectionDataContract(Namespace = Constants.Name.DataContractNamespace)]
    [KnownType(typeof(EngineAlertStorageFailed.Settings))]
    [KnownType(typeof(EngineAlertLicenseExpired.Settings))]
    [KnownType(typeof(EngineMessageJobStarted.Settings))]
    [KnownType(typeof(EngineMessageArchiveJobFinished.Settings))]
    [KnownType(typeof(EngineMessageJobImportFinished.Settings))]
    [KnownType(typeof(EngineMessageJobPSTExportFinished.Settings))]
    [KnownType(typeof(EngineMessageJobBackupFinished.Settings))]
    [KnownType(typeof(EngineMessageJobRestoreFinished.Settings))]
    [KnownType(typeof(EngineMessageLicenseStateChanged.Settings))]
    [KnownType(typeof(EngineMessageJobContinuousStats.Settings))]
    [KnownType(typeof(EngineAlertJobBlocked.Settings))]
    [KnownType(typeof(EngineAlertStorageRetentionFailed.Settings))]
    [KnownType(typeof(EngineAlertStorageIndexerFailed.Settings))]
    [KnownType(typeof(EngineAlertViaEmailSettings))]
	[KnownType(typeof(EngineAlertLicensingNoSeats.Settings))]
    [KnownType(typeof(EngineAlertLicensingDemoInfo.Settings))]
    [KnownType(typeof(EngineAlertStorageSpace.Settings))]
    [KnownType(typeof(EngineAlertJobFailed.Settings))]
    [KnownType(typeof(EngineAlertJobOvertime.Settings))]
    [KnownType(typeof(EngineAlertJobFailedMailboxes.Settings))]
    [KnownType(typeof(EngineAlertJobFailedMessages.Settings))]
    public class EngineAlertSettingsCollection : IEnumerable<IEngineAlertSettings>
    {
        /// <summary>
        /// Keyed by each object's runtime type, so two instances of one Settings class cannot
        /// coexist; the last one added wins.
        /// </summary>
        Dictionary<Type, IEngineAlertSettings> m_data = new Dictionary<Type, IEngineAlertSettings>();

        public EngineAlertSettingsCollection()
        {
        }

        /// <summary>
        /// A collection data contract is filled through this Add method during deserialization, so
        /// duplicates in the incoming data also resolve to the last entry.
        /// </summary>
        public void Add(IEngineAlertSettings settings)
        {
            Ensure.ParamNotNull(settings, "settings");
            Type settingsType = settings.GetType();
            // Removing first lets a later Add replace the earlier entry instead of throwing on the
            // duplicate key.
            if (m_data.ContainsKey(settingsType)) m_data.Remove(settingsType);
            m_data.Add(settingsType, settings);
        }

        public T GetSettings<T>() where T : class, IEngineAlertSettings, new()
        {
            Type settingsType = typeof(T);
            IEngineAlertSettings setting = null;
            // A missing key leaves setting null, so the cast below yields null and a default
            // instance is made.
            m_data.TryGetValue(settingsType, out setting);
            T settingT = setting as T;
            if (settingT == null)
            {
                // new T() applies that type's own parameterless defaults. Add stores the result,
                // so later calls return this same object.
                settingT = new T();
                Add(settingT);
            }
            return settingT;
        }

        #region IEnumerable<IEngineAlertSettings> Members

        /// <summary>
        /// Enumeration follows the dictionary's order, not the order in which entries were added.
        /// </summary>
        public IEnumerator<IEngineAlertSettings> GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }

        #endregion
    }
}
