/*
 * Provides a cross-process lock keyed by a file path, using a named mutex in the global namespace.
 * The constructor opens or creates the mutex and grants everyone full control where the platform
 * supports mutex ACLs. It then blocks until it gains ownership or the timeout passes. Dispose
 * releases ownership if held and closes the handle, so the lock is used in a using block around
 * file access.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Security.AccessControl;

namespace Office365Backup.Common
{
  class CGlobalLock : IDisposable
  {
    private Mutex m_mutex;

    private void InitMutex(string filePath)
    {
      // The name is built from the hash of the upper-cased path, so paths that differ only in
      // letter case share one mutex.
      string strMutexName = string.Format("Global\\MiviFenMutex_{0}", filePath.ToUpper().GetHashCode());

      // With initiallyOwned false, ownership is taken only by the WaitOne in the constructor.
      m_mutex = new Mutex(false, strMutexName);

      // define the security descriptor.
      SecurityIdentifier worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
      MutexAccessRule rule = new MutexAccessRule(worldSid,
                                                MutexRights.FullControl,
                                                AccessControlType.Allow);
      MutexSecurity mSec = new MutexSecurity();
      mSec.AddAccessRule(rule);

      // set the custom security settings on the mutex where the platform has mutex ACLs (Mono has
      // none); the named mutex guards the file either way.
      try
      {
        m_mutex.SetAccessControl(mSec);
      }
      catch (PlatformNotSupportedException)
      {
      }
    }

    public CGlobalLock(int timeOut, string filePath)
    {
      this.InitMutex(filePath);

      try
      {
        // A zero or negative timeout waits forever. Otherwise timeOut is in milliseconds, so 10000
        // waits up to ten seconds.
        if (timeOut <= 0)
          this.HasHandle = m_mutex.WaitOne(Timeout.Infinite, false);
        else
          this.HasHandle = m_mutex.WaitOne(timeOut, false);

        // On timeout the handle is closed before throwing, because the caller never receives an
        // object to dispose.
        if (this.HasHandle == false)
        {
          m_mutex.Dispose();
          throw new TimeoutException("Timeout waiting for exclusive access on GlobalLock");
        }
      }
      catch (AbandonedMutexException)
      {
        // An abandoned mutex still passes ownership to this thread, so the lock is treated as held
        // and is released in Dispose.
        this.HasHandle = true;
      }
    }

    /// <summary>
    /// Releases the lock.
    /// </summary>
    public void Dispose()
    {
      if (m_mutex != null)
      {
        // ReleaseMutex is called only when this instance acquired the mutex, since releasing an
        // unowned mutex throws.
        if (this.HasHandle == true)
          m_mutex.ReleaseMutex();

        m_mutex.Dispose();
      }
    }

    public bool HasHandle { get; protected set; }
  }
}
