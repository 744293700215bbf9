/*
 * Declares disc writing: building an IDiscWriterTask from files, a destination and options, then
 * writing or cancelling it. It also covers checks on a drive's validity, readiness and lock state,
 * a space check that returns a string, and ejecting. Drives are named by string, and
 * GetRecordableDriveName has an overload that takes a reload flag.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{

    #region Using Directives

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    #endregion Using Directives

    public interface IDiscWriterManagerService
    {
        #region Methods

        IDiscWriterTask CreateDiscWriterTask(DiscWriterFile[] fileLocations, string destination, DiscWriteOptions options);
        void WriteDisc(IDiscWriterTask discWriterTask);
        void CancelWriteDisc(IDiscWriterTask discWriterTask);
        bool CheckValidityOfDevice(string drive);
        bool CheckReadinessOfDevice(string drive);
        string GetRecordableDriveName(bool reload);
        string GetRecordableDriveName();
        bool IsDeviceLocked(string drive);
        void LockDevice(string drive);
        void UnLockDevice(string drive);
        string CheckEnoughSpace(IDiscWriterTask m_DiscWriteTask);
        void Eject(string device);

        #endregion Methods
    }
}
