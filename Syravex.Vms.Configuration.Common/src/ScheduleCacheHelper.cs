/*
 * Keeps one process-wide cache of recording schedule details keyed by coverage id and serves
 * copies of it to callers. Reading Schedules reloads the whole map from SchedulesQuery when it is
 * empty or older than the TTL, then subscribes the shared instance to events once, then returns a
 * copy. The coverage handlers patch single entries as notifications arrive and then raise matching
 * C# events for local listeners. Apart from the security token and TTL, all state is static and
 * shared through Instance, and one reader-writer lock guards the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.Schedules;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.Configuration.Common
{
  public class ScheduleCacheHelper : IScheduleEvent
  {

    private static readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

    //DB objects cache data
    private static ScheduleCacheHelper s_instance = null;
    /// <summary>
    /// Set at type initialisation, but the first read still loads because the dictionary starts
    /// null.
    /// </summary>
    private static DateTime s_lastDBQueryTime = DateTime.UtcNow;
    /// <summary>
    /// One hour: a cache loaded at 10:00 is reloaded by the first read after 11:00.
    /// </summary>
    private TimeSpan m_scheduleCacheTTL = new TimeSpan(1, 0, 0);
    public delegate void OnScheduleAddedEventHandler(int coverageId);
    public event OnScheduleAddedEventHandler OnScheduleAddedEvent;
    public delegate void OnScheduleChangedEventHandler(int coverageId);
    public event OnScheduleChangedEventHandler OnScheduleChangedEvent;
    public delegate void OnScheduleRemovedEventHandler(int coverageId);
    public event OnScheduleRemovedEventHandler OnScheduleRemovedEvent;
    private static SubscriptionToken s_subscriptionToken = null;
    private static Site s_siteObject = null;

    private ISecurityToken m_securityToken = null;

    /// <summary>
    /// Stays null until the first successful full load.
    /// </summary>
    private static Dictionary<int, List<RecordingScheduleDetailsDTO>> s_allLvmRecordSchedulesCoverages = null;

    /// <summary>
    /// These two locks guard one-time work only: creating the instance and subscribing. The
    /// dictionary uses the reader-writer lock.
    /// </summary>
    private static readonly object m_instanceLock = new object();
    private static readonly object m_subscriptionLock = new object();

    //Data lock
    private static ReaderWriterLockSlim m_schedulesWriteLock = new ReaderWriterLockSlim();

    /// <summary>
    /// Double-checked: the outer test skips locking once the instance exists. The inner test stops
    /// two threads that both saw null from each building one.
    /// </summary>
    public static ScheduleCacheHelper Instance {
      get {
        if (s_instance == null) {
          lock (m_instanceLock) {
            if (s_instance == null) {
              s_instance = new ScheduleCacheHelper();
            }
          }
        }
        return s_instance;
      }
    }

    /// <summary>
    /// The site matters only if this is called before the first subscription. Full reloads use the
    /// token, but the coverage handlers still call Security.GetAuthenticationToken().
    /// </summary>
    public void OverrideSecurityInfo(Site site, ISecurityToken token) {
      s_siteObject = site;
      m_securityToken = token;
    }

    public Dictionary<int, List<RecordingScheduleDetailsDTO>> Schedules {
      get {
        // Reloads when nothing has been loaded yet or the TTL has passed since the last load
        // attempt.
        if (s_allLvmRecordSchedulesCoverages == null || DateTime.UtcNow > (s_lastDBQueryTime + m_scheduleCacheTTL)) {
          FullGetSchedules();
        }
        // A failed subscribe is logged and leaves the token null, so the next read tries again.
        if (s_subscriptionToken == null) {
          lock (m_subscriptionLock) {
            if (s_subscriptionToken == null) {
              try {
                Site site;
                if (s_siteObject != null) {
                  site = s_siteObject;
                } else {
                  site = ConfigurationSettings.GetConfigurationSettings().SiteInfo;
                }
                s_subscriptionToken = EventInterfaceHelper.Subscribe(this, site);
              } catch (Exception ex) {
                m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in Schedules accessor. Subscribing to events", ex);
              }
            }
          }
        }

        // give a copy
        Dictionary<int, List<RecordingScheduleDetailsDTO>> allLvmRecordSchedulesCoverages = null;
        // Callers get a new dictionary that shares the cached lists. They can add or remove keys
        // without touching the cache. If no load has ever succeeded, the copy constructor throws
        // on null, the error is logged and null is returned.
        try {
          m_schedulesWriteLock.EnterReadLock();
          allLvmRecordSchedulesCoverages = new Dictionary<int, List<RecordingScheduleDetailsDTO>>(s_allLvmRecordSchedulesCoverages);
        } catch (Exception ex) {
          m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in Schedules accessor. Copying schedules", ex);
        } finally {
          m_schedulesWriteLock.ExitReadLock();
        }
        return allLvmRecordSchedulesCoverages;
      }
    }

    /// <summary>
    /// Swaps in a whole new dictionary under the write lock. If the query throws, the previous map
    /// stays in place.
    /// </summary>
    private void FullGetSchedules() {
      try {
        m_schedulesWriteLock.EnterWriteLock();
        if (m_securityToken != null) {
          s_allLvmRecordSchedulesCoverages = SchedulesQuery.GetAllScheduleDetails(m_securityToken);
        } else {
          s_allLvmRecordSchedulesCoverages = SchedulesQuery.GetAllScheduleDetails(Security.GetAuthenticationToken());
        }
      } catch (Exception ex) {
        m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in FullGetSchedules", ex);
      } finally {
        m_schedulesWriteLock.ExitWriteLock();
      }
      // Stamped even after a failed query, so the next reload waits a full TTL.
      s_lastDBQueryTime = DateTime.UtcNow;
      return;
    }

    #region Implementation of ICoverageEvent
    /// <summary> 
    /// Add a new coverage to the collection.
    ///</summary>
    [DelayedSubscription]
    [Asynchronous(true)]
    public void OnCoverageAdded(int coverageId) {
      //Get DB objects and update cache
      List<RecordingScheduleDetailsDTO> recordingScheduleCoverageDetails = null;
      // The query runs outside the lock so readers are not blocked during the database call.
      try {
        recordingScheduleCoverageDetails = SchedulesQuery.GetScheduleDetails(Security.GetAuthenticationToken(), coverageId);
      } catch (Exception ex) {
        m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageAdded getting schedules from DB", ex);
      }

      // A null or empty result leaves the cache unchanged. An id already present makes Add throw,
      // which is logged and keeps the old entry. The added event fires in every case.
      if (recordingScheduleCoverageDetails != null && recordingScheduleCoverageDetails.Count > 0) {
        try {
          m_schedulesWriteLock.EnterWriteLock();
          s_allLvmRecordSchedulesCoverages.Add(coverageId, recordingScheduleCoverageDetails);
        } catch (Exception ex) {
          m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageAdded adding new coverage ID = " + coverageId, ex);
        } finally {
          m_schedulesWriteLock.ExitWriteLock();
        }
      }

      // trigger update
      if (OnScheduleAddedEvent != null)
        OnScheduleAddedEvent(coverageId);

      return;
    }

    /// <summary> 
    /// Called when the coverage is changed. 
    ///</summary>
    [DelayedSubscription]
    [Asynchronous(true)]
    public void OnCoverageChanged(int coverageId) {
      // Get DB objects and update cache
      List<RecordingScheduleDetailsDTO> recordingScheduleCoverageDetails = null;
      // Separates a failed query, which keeps the cached entry, from an empty result, which means
      // the coverage has no schedules.
      bool queryFailed = false;
      try {
        recordingScheduleCoverageDetails = SchedulesQuery.GetScheduleDetails(Security.GetAuthenticationToken(), coverageId);
      } catch (Exception ex) {
        m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageChanged getting schedules from DB", ex);
        queryFailed = true;
      }

      // A non-empty result overwrites or inserts the entry.
      if (recordingScheduleCoverageDetails != null && recordingScheduleCoverageDetails.Count > 0) {
        try {
          m_schedulesWriteLock.EnterWriteLock();
          if (s_allLvmRecordSchedulesCoverages.ContainsKey(coverageId)) {
            s_allLvmRecordSchedulesCoverages[coverageId] = recordingScheduleCoverageDetails;
          } else // means it was added
          {
            s_allLvmRecordSchedulesCoverages.Add(coverageId, recordingScheduleCoverageDetails);
          }
        } catch (Exception ex) {
          m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageChanged adding new coverage ID = " + coverageId, ex);
        } finally {
          m_schedulesWriteLock.ExitWriteLock();
        }
      } else if (!queryFailed) { // means it was deleted
        // An empty or null result from a successful query drops the entry. Removing an id that is
        // not cached is a no-op.
        try {
          m_schedulesWriteLock.EnterWriteLock();
          s_allLvmRecordSchedulesCoverages.Remove(coverageId);
        } catch (Exception ex) {
          m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageChanged removing a coverage ID = " + coverageId, ex);
        } finally {
          m_schedulesWriteLock.ExitWriteLock();
        }
      }

      // Fires after every outcome, including a failed query. Because the write lock is already
      // released, a handler can read Schedules without a lock recursion error.
      if (OnScheduleChangedEvent != null)
        OnScheduleChangedEvent(coverageId);

      return;
    }

    /// <summary> 
    ///Called when the coverage is removed.
    /// </summary>
    [DelayedSubscription]
    [Asynchronous(true)]
    public void OnCoverageRemoved(int coverageId) {
      // No query is needed here: the entry is dropped directly, and an unknown id changes nothing.
      try {
        m_schedulesWriteLock.EnterWriteLock();
        s_allLvmRecordSchedulesCoverages.Remove(coverageId);
      } catch (Exception ex) {
        m_logger.SystemLogger.Error("ScheduleCacheHelper - Error in OnCoverageRemoved removing a coverage ID = " + coverageId, ex);
      } finally {
        m_schedulesWriteLock.ExitWriteLock();
      }

      // Raised after the write lock is released, so listeners can read Schedules safely.
      if (OnScheduleRemovedEvent != null)
        OnScheduleRemovedEvent(coverageId);

      return;
    }

    #endregion

    #region Implementation of IRecordScheduleEvent

    /// <summary>
    /// Service schedule notifications are ignored: each of these three bodies only returns.
    /// </summary>
    [NoSubscription]
    public void OnServiceScheduleAdded(string[] servicesId) {
      return;
    }

    [NoSubscription]
    public void OnServiceScheduleDeleted(string[] servicesId) {
      return;
    }

    [NoSubscription]
    public void OnServiceScheduleModified(string[] servicesId) {
      return;
    }

    #endregion
  }
}
