/*
 * Manages camera bookmarks on the server: it reads them through a filter, creates them by
 * archiving the video around the marked time and storing a row, updates their annotation, and
 * deletes them. Save is the entry point for writes. It sends a bookmark with no ObjectID to the
 * static AddBookmark and one with an ObjectID to ModifyBookmark, and the public AddBookmark wraps
 * Save for callers that only know a camera's IntelliStream number. Reads drop rows for cameras the
 * caller lacks privileges on. Changes and deletes go through CanModifyDeleteBookmark, which
 * re-reads the stored row so that the owner and camera come from the database rather than the
 * request.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server.Helpers.FilterHelperImplementations;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.Filters;
using Syravex.VideoSolutions.Configuration.CameraConfiguration;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Vms.CommonBusinessLayer.Helpers;
using DAL = Syravex.Video.Data.DataAccess;
using DAI = Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.DataAccess.Helpers;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// The static helpers below call SecurityToken, GetCurrentIdentity and the privilege checks, so
    /// these must be static members reachable from ManagerSkeletonServer.
    /// </summary>
    public class BookmarkManagerServer : ManagerSkeletonServer
    {

        /// <summary>
        /// Builds a bookmark with no ID, an empty annotation and zero buffers, so Save creates it
        /// and the configured pre- and post-buffer times apply. The static AddBookmark either
        /// returns the bookmark it was given or throws, so this returns true on success and
        /// otherwise lets the exception reach the caller.
        /// </summary>
        public bool AddBookmark(int cameraIntelliStreamNumber, DateTime utcBookmarkTime, string bookmarkName)
        {
            var cm = new CameraManagerServer();
            CameraDC cameraDC = cm.GetCameraByIntelliStreamNumber(cameraIntelliStreamNumber);
            var bookmark = new BookmarkDC(null, bookmarkName, utcBookmarkTime, "", 0, 0,
                                          cameraDC.ObjectID.Value.ToString(), null);
            return Save(bookmark) != null;
        }

        #region Additional members (public and internal)

        /// <summary>
        /// Rows are already limited by the filter. Each row is then kept only if the caller holds
        /// both bookmark-management and recorded-video privileges on its camera, so the result can
        /// be shorter than the filter's maximum.
        /// </summary>
        internal List<BookmarkDC> GetBookmarks(BookmarkFilter _filter)
        {
            List<BookmarkDC> bookmarks = new List<BookmarkDC>();

            BookmarkDS bookmarkDS = GetBookmarkDS(_filter);

            foreach (BookmarkDS.BookmarkRow bookmarkRow in bookmarkDS.Bookmark.Rows)
            {
                if (HasBookmarkPermissions(bookmarkRow.CameraID))
                {
                    // The buffers are not stored as such but derived from the archived window. A
                    // bookmark at 10:00:00 with a window of 09:59:30 to 10:01:00 gives 30 seconds
                    // before and 60 after, and the int cast drops fractional seconds.
                    TimeSpan _PreBufferTime = bookmarkRow.BookmarkTime - bookmarkRow.QueryStartTime;
                    TimeSpan _PostBufferTime = bookmarkRow.QueryEndTime - bookmarkRow.BookmarkTime;

                    BookmarkDC bookmark = new BookmarkDC(bookmarkRow.BookmarkID,
                                                            bookmarkRow.Title,
                                                            bookmarkRow.BookmarkTime,
                                                            bookmarkRow.Annotation,
                                                            (int)_PreBufferTime.TotalSeconds,
                                                            (int)_PostBufferTime.TotalSeconds,
                                                            bookmarkRow.CameraID.ToString(),
                                                            new UserDC(bookmarkRow.UserID, bookmarkRow.userName));

                    bookmarks.Add(bookmark);
                }
            }

            return bookmarks;
        }

        /// <summary>
        /// Runs the same query and per-camera privilege filter as GetBookmarks, but copies only the
        /// ID and title, for lists that need no times or owner.
        /// </summary>
        internal List<BookmarkBasicInformationDC> GetBookmarksBasicInformation(BookmarkFilter _filter)
        {
            List<BookmarkBasicInformationDC> bookmarkBasicInformationDC = new List<BookmarkBasicInformationDC>();

            BookmarkDS bookmarkDS = GetBookmarkDS(_filter);

            if (bookmarkDS != null && bookmarkDS.Bookmark.Count > 0)
            {
                foreach (BookmarkDS.BookmarkRow bookmarkRow in bookmarkDS.Bookmark.Rows)
                {
                    if (!HasBookmarkPermissions(bookmarkRow.CameraID))
                    {
                        continue;
                    }

                    BookmarkBasicInformationDC _BookmarkBasicInformationDC = new BookmarkBasicInformationDC();
                    _BookmarkBasicInformationDC.ObjectID = bookmarkRow.BookmarkID;
                    _BookmarkBasicInformationDC.Name = bookmarkRow.Title;

                    bookmarkBasicInformationDC.Add(_BookmarkBasicInformationDC);
                }
            }

            return bookmarkBasicInformationDC;
        }

        /// <summary>
        /// CanModifyDeleteBookmark returns false for a bookmark without an ObjectID or with no
        /// stored row, so those cases also end in CannotDeleteBookmarkCreatedByOtherUserException.
        /// </summary>
        internal void DeleteBookmark(BookmarkDC bookmark)
        {
            if (CanModifyDeleteBookmark(bookmark))
            {
                if (bookmark.ObjectID != null)
                {
                    DAL.Bookmarks bl = new DAL.Bookmarks(SecurityToken);
                    bl.RemoveBookmark(bookmark.ObjectID.Value);
                }
                else
                {
                    throw new FailedToDeleteBookmarkException();
                }
            }
            else
            {
                throw new CannotDeleteBookmarkCreatedByOtherUserException();
            }
        }

        /// <summary>
        /// Whether the bookmark is new depends only on ObjectID being null; any value, even one
        /// with no stored row, is routed to ModifyBookmark.
        /// </summary>
        internal BookmarkDC Save(BookmarkDC bookmark)
        {
            BookmarkDC bookmarkDC = null;

            // if object id is valid, update the requested bookmark
            if (bookmark.ObjectID != null)
            {
                bookmarkDC = ModifyBookmark(bookmark);
            }
            // otherwise, add new bookmark
            else
            {
                bookmarkDC = AddBookmark(bookmark);
            }

            return bookmarkDC;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Checks the resource ID and privilege, archives the video window, then stores the
        /// bookmark row. It fills in ObjectID, Owner and the buffer times on the same object it was
        /// given and returns that object.
        /// </summary>
        static BookmarkDC AddBookmark(BookmarkDC bookmark)
        {
            int nResourceId;
            BookmarkDC new_bookmarkDC;

            // A resource ID that is not an integer string stops the add before any privilege check
            // or archive work.
            if (!int.TryParse(bookmark.BookmarkedObjectResourceID, out nResourceId))
            {
                throw new FailedToAddBookmarkException();
            }

            CheckOperationPrivilegePermissionForCamera(ACLPrivilegeTypes.Operations.UserOperations.BookmarkManagement,
                                                            nResourceId);

            // the user's token: the bookmark is stored as made by that user
            DAL.Bookmarks dalBookmark = new DAL.Bookmarks(Security.GetAuthenticationToken());

            DateTime bookmarkDateTime = bookmark.BookmarkDateTime;
            DAL.GlobalSettings dalGlobalSettings = new DAL.GlobalSettings(SecurityToken);

            // Both settings reads take row 0, so each settings table needs at least one row.
            EsmGlobalSettingsDS.EsmGlobalSettingsRow esmGlobalSettingsRow = dalGlobalSettings.GetEsmGlobalSettings().EsmGlobalSettings[0];

            // 15 is used when the retention period column is null in the global settings.
            int BookmarksRetentionPeriod = 15;
            if (!esmGlobalSettingsRow.IsBookmarksRetentionPeriodNull())
            {
                BookmarksRetentionPeriod = esmGlobalSettingsRow.BookmarksRetentionPeriod;
            }

            // get the BookmarksSetting
            BookmarksSettingsDS.BookmarksSettingsRow bookmarksSettingsRow = dalGlobalSettings.GetBookmarksSettings().BookmarksSettings[0];

            // read the requested values from configuration
            bool UseFixedValues = bookmarksSettingsRow.UseFixedValues; 
            int PreBufferTime = bookmarksSettingsRow.PreBufferTime;
            int PostBufferTime = bookmarksSettingsRow.PostBufferTime;

            // verify that the values aren't fixed
            if (!UseFixedValues)
            {
                // With fixed values off, a requested buffer overrides the configured one only when
                // it is above zero. Configured 10/20 with a request of 0/45 gives 10 before and 45
                // after. With fixed values on, the request is ignored.
                if (bookmark.PreBufferTime > 0)
                {
                    PreBufferTime = bookmark.PreBufferTime;
                }

                if (bookmark.PostBufferTime > 0)
                {
                    PostBufferTime = bookmark.PostBufferTime;
                }
            }

            // The window runs from the bookmark time minus the pre-buffer to the bookmark time
            // plus the post-buffer; 12:00:00 with 10/45 gives 11:59:50 to 12:00:45.
            DateTime bookmarkStartTime = bookmarkDateTime - TimeSpan.FromSeconds(PreBufferTime);
            DateTime bookmarkEndTime = bookmarkDateTime + TimeSpan.FromSeconds(PostBufferTime);
            

            try
            {
                ArchivingHelper.ArchiveVideo(nResourceId, bookmarkStartTime, bookmarkEndTime, BookmarksRetentionPeriod);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);

                // The camera's recording status decides which exception reports the archive
                // failure. A Disabled camera gets
                // CannotCreateBookmarkForNonRecordingCameraException and any other status gets
                // FailedToArchiveBookmarkException; both wrap the original exception.
                if (ClientSDKHelper.Instance.CameraStatusCache.GetCameraRecStatus(nResourceId) == CameraRecStatus.Disabled)
                {
                    throw new CannotCreateBookmarkForNonRecordingCameraException(ex);
                }

                throw new FailedToArchiveBookmarkException(ex);
            }
            
            try
            {
                long bookmarkId = dalBookmark.CreateBookmark(bookmarkDateTime,
                                                             nResourceId,
                                                             bookmark.Annotation,
                                                             bookmark.Name,
                                                             BookmarksRetentionPeriod,
                                                             bookmarkStartTime,
                                                             bookmarkEndTime);

                // A non-positive ID counts as failure. The exception thrown below is caught by
                // this try's own handler and rethrown as FailedToAddBookmarkException, as is any
                // error from CreateBookmark or the owner lookup.
                if (bookmarkId > 0)
                {
                    // The long ID from the data layer is narrowed to int for ObjectID.
                    bookmark.ObjectID = (int)bookmarkId; ;

                    DAL.UsersDM _Users = new DAL.UsersDM(SecurityToken);
                    UserDTO _User = _Users.GetUser((int)GetCurrentIdentity().UserId);

                    // If the current user is not found, Owner keeps whatever the caller supplied,
                    // which is null when called from the public AddBookmark.
                    if (_User != null)
                    {
                        bookmark.Owner = new UserDC(_User.UniqueID.Value, _User.Login);
                    }

                    // Buffers are recomputed from the window so the returned bookmark reports the
                    // values actually applied, not the requested ones.
                    TimeSpan actualPreBufferTime = bookmarkDateTime - bookmarkStartTime;
                    TimeSpan actualPostBufferTime = bookmarkEndTime - bookmarkDateTime;

                    bookmark.PreBufferTime = (int)actualPreBufferTime.TotalSeconds;
                    bookmark.PostBufferTime = (int)actualPostBufferTime.TotalSeconds;                    
                }
                else
                {
                    throw new FailedToArchiveBookmarkException();
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
                throw new FailedToAddBookmarkException(ex);
            }

            return bookmark;
        }

        /// <summary>
        /// Only the annotation is written. Changes to the name, time or buffers in the passed
        /// bookmark are not stored, yet the same object is returned as given.
        /// </summary>
        static BookmarkDC ModifyBookmark(BookmarkDC bookmark)
        {
            if (CanModifyDeleteBookmark(bookmark))
            {
                if (bookmark.ObjectID != null)
                {
                    DAL.Bookmarks dalBookmark = new DAL.Bookmarks(SecurityToken);

                    dalBookmark.UpdateBookmark(
                        bookmark.ObjectID.Value, 
                        bookmark.Annotation);
                }
                else
                {
                    throw new FailedToModifyBookmarkException();
                }
            }
            else
            {
                throw new CannotModifyBookmarkCreatedByOtherUserException();
            }
            return bookmark;
        }

        /// <summary>
        /// Grants the change only when the stored bookmark exists, the caller holds both bookmark
        /// privileges on its camera, and the caller is either administrative or the user recorded
        /// as its creator. Any failing step leaves the result false.
        /// </summary>
        static bool CanModifyDeleteBookmark(BookmarkDC bookmark)
        {
            bool res = false;

            // the owner and camera are those of the stored bookmark, not those the caller sent
            BookmarkDS.BookmarkRow storedBookmark = null;
            if (bookmark != null && bookmark.ObjectID != null)
            {
                DynamicSQLWhereBuilder where = new DynamicSQLWhereBuilder();
                where.AddClause("b.bookmarkid", SqlOperators.Equal, bookmark.ObjectID.Value);
                BookmarkDS bookmarkDS = new DAL.Bookmarks(SecurityToken).GetBookmarks(where, 0);
                storedBookmark = bookmarkDS.Bookmark.Count > 0 ? bookmarkDS.Bookmark[0] : null;
            }

            if (storedBookmark != null && HasBookmarkPermissions(storedBookmark.CameraID))
            {
                int userID = (int)GetCurrentIdentity().UserId;

                IACLManager aclManager = GetACLManager();

                // check if the current user belongs to an 'administrative' role
                if (aclManager.HasAdministrativePermissions(userID))
                {
                    res = true;
                }

                else if (userID == storedBookmark.UserID)
                {
                    res = true;
                }
            }


            return res;
        }

        /// <summary>
        /// Both privileges are required, and the &amp;&amp; skips the recorded-video check once
        /// bookmark management is missing.
        /// </summary>
        static bool HasBookmarkPermissions(object cameraID)
        {
            return (HasOperationPrivilegePermissionForCamera(
                ACLPrivilegeTypes.Operations.UserOperations.BookmarkManagement, cameraID) &&
                    HasOperationPrivilegePermissionForCamera(
                    ACLPrivilegeTypes.Operations.UserOperations.RecordedVideo,
                        cameraID));
        }

        /// <summary>
        /// Covers the same two privileges as HasBookmarkPermissions, in the same order, using the
        /// Check form that AddBookmark uses for its single privilege.
        /// </summary>
        static void CheckBookmarkPermissions(object cameraID)
        {
            CheckOperationPrivilegePermissionForCamera(ACLPrivilegeTypes.Operations.UserOperations.BookmarkManagement, cameraID);
            CheckOperationPrivilegePermissionForCamera(ACLPrivilegeTypes.Operations.UserOperations.RecordedVideo, cameraID);
        }

        private BookmarkDS GetBookmarkDS(BookmarkFilter _filter)
        {
            DAL.Bookmarks bookmarkEsm = new DAL.Bookmarks(SecurityToken);

            DynamicSQLWhereBuilder _where = BookmarkFilterHelper.ConvertFilterToWhereClause(_filter);

            // A null filter passes 0 as the maximum count, the same value CanModifyDeleteBookmark
            // passes for its single-row lookup.
            int maxNumberOfObjects = _filter != null ? _filter.MaximumNumberOfReturnedObjects : 0;
            return bookmarkEsm.GetBookmarks(_where, maxNumberOfObjects);
        }

        #endregion

    }
}
