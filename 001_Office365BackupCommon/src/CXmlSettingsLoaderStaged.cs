/*
 * Adds crash-safe writing and locked reading to CXmlSettingsLoader for XML files in the
 * application's folder under common application data. A write goes to a .tmp file, which is read
 * back to prove it deserializes. The current file is then moved to .bak, the temp file is moved
 * into place, and the backup is deleted. A read uses the main file or, when that is missing, the
 * backup. Both paths hold a CGlobalLock on the settings file path for up to ten seconds, so
 * processes sharing the file never see a half-written one.
 */
using C2Common;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Office365Backup.Common
{
  public class CXmlSettingsLoaderStaged : CXmlSettingsLoader
  {
    protected string m_filePathNameTmp = string.Empty;
    protected string m_filePathNameBak = string.Empty;
    /// <summary>
    /// When set, this is called with the temp path and writes the file in place of the serializer.
    /// The result must still pass the read-back check, or the exception stops the write before the
    /// existing file is touched.
    /// </summary>
    internal Action<string> SerializationMethod = null;
    
    public CXmlSettingsLoaderStaged(string strSettingsFilePath)
      : base(strSettingsFilePath)
    {
      // Path.Combine returns its second argument when that argument is rooted, so an absolute
      // settings path keeps its own directory for the .bak and .tmp files.
      this.m_filePathNameBak = Path.Combine(this.SettingsFolderPath, strSettingsFilePath + ".bak");
      this.m_filePathNameTmp = Path.Combine(this.SettingsFolderPath, strSettingsFilePath + ".tmp");
    }

    protected override void OnSerialize(DataContractSerializer serializer, object settings)
    {
      C2Common.Ensure.ParamNotNull(serializer, "serializer");

      using (new CGlobalLock(10000, this.SettingsFilePath))
      {
        //
        // Try to serialize into temporary file.
        //
        if (this.SerializationMethod != null)
          this.SerializationMethod(m_filePathNameTmp);
        else
        {
          using (XmlWriter writer = XmlWriter.Create(m_filePathNameTmp))
          {
            serializer.WriteObject(writer, settings);
          }
        }

        //
        // Veryfy is new file proper ?
        // Any exception means problems for de-serialization.
        //
        using (XmlReader reader = XmlReader.Create(m_filePathNameTmp))
        {
          // The deserialized object is discarded; this step exists only to throw before any
          // existing file is moved.
          serializer.ReadObject(reader);
        }

        //
        // Overwrite current file with new one.
        //
        if (File.Exists(this.SettingsFilePath))
        {
          if (File.Exists(m_filePathNameBak))
            File.Delete(m_filePathNameBak);

          // The old content sits in .bak between the two moves, so if the next move fails,
          // OnDeserialize can still load it.
          File.Move(this.SettingsFilePath, m_filePathNameBak);
        }

        File.Move(m_filePathNameTmp, this.SettingsFilePath);

        // After a successful swap the backup is removed, so a .bak file remains only when a write
        // stopped partway.
        if (File.Exists(m_filePathNameBak))
          File.Delete(m_filePathNameBak);
      }
    }

    protected override object OnDeserialize(DataContractSerializer serializer)
    {
      C2Common.Ensure.ParamNotNull(serializer, "serializer");

      using (new CGlobalLock(10000, this.SettingsFilePath))
      {
        if (File.Exists(this.SettingsFilePath))
        {
          using (XmlReader reader = XmlReader.Create(this.SettingsFilePath))
          {
            return serializer.ReadObject(reader);
          }
        }
        else
        {
          // A missing main file falls back to the backup. If the backup is missing too,
          // XmlReader.Create throws FileNotFoundException.
          using (XmlReader reader = XmlReader.Create(m_filePathNameBak))
            return serializer.ReadObject(reader);
        }
      }
    }

    public override string SettingsFilePath
    {
      get
      {
        // A relative name is placed inside the application folder, while a rooted name passes
        // through unchanged.
        string strResult = Path.Combine(this.SettingsFolderPath, base.SettingsFilePath);
        return strResult;
      }
    }

    public string SettingsFolderPath
    {
      get
      {
        string strResult = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        strResult = Path.Combine(strResult, "CalneLia Backup");

        // Runs on every read of this property, including from the constructor and
        // SettingsFilePath. The folder is created on first use, and any failure is rethrown as
        // DirectoryNotFoundException wrapping the cause.
        if (Directory.Exists(strResult) == false)
        {
          try
          {
            Directory.CreateDirectory(strResult);
          }
          catch (Exception e)
          {
            throw new DirectoryNotFoundException(string.Format("Failed to create directory '{0}'", strResult), e);
          }
        }

        return strResult;
      }
    }
  }
}
