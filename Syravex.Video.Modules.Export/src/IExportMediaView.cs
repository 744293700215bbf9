/*
 * Contract for the single-media export view, closely matching IExportInvestigationView. It adds a
 * review selection flag, an export length in minutes through a NumericUpDown and its label, and an
 * ExportVideoInfo parameter. Its file name is read-only. It also has members to close the view,
 * start a pending export, and register its workspace under a given id. Presenters drive progress,
 * completion and failure reporting through the same set of methods as the investigation view.
 */
namespace Syravex.Video.Modules.Export
{  
   using System.Windows.Forms;
   
   using Syravex.Video.Modules.Infrastructure.UI;
   using Syravex.Video.Modules.Infrastructure.UI.Controls;
   using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

   public interface IExportMediaView : IReviewExport
   {
      #region public properties
      string FileName
      {
         get;
      }

      string DestinationFolder
      {
         get;
         set;
      }

      bool ExportAutoRunSelected
      {
         get;
         set;
      }

      bool ExportCodecsSelected
      {
         get;
         set;
      }

      bool ExportIncludeSiteNameSelected
      {
         get;
         set;
      }

      bool ExportStandardAvi
      {
         get;
         set;
      }

      /// <summary>
      /// Mirrors the ExportReview option that the pending export presenter adds to the export
      /// flags.
      /// </summary>
      bool ExportReviewSelected
      {
         get;
         set;
      }
      XPButton XPButtonCloseCancel
      {
         get;
         set;
      }      

      TextBox TextBoxExportFolder
      {
         get;
         set;
      }

      TextBox TextBoxFileName
      {
         get;
         set;
      }

      NumericUpDown NumericUpDownExportMinutes
      {
         get;
         set;
      }

      NGProgressBar ProgressBarExport
      {
         get;
         set;
      }

      Label LabelExportMinutes
      {
         get;
         set;
      }

      bool IsAutoCloseExport
      {
         get;
         set;
      }

      bool IsCDDefaultExpPath
      {
         get;
         set;
      }

      string LastExportDirectory
      {
         get;
         set;
      }

      #endregion public properties

      #region public methods

      void SetProgressStatus(int progressValues, string statusMessage);

      void SetProgressStatusOnly(string statusMessage);

      void SetProgressPercenteageOnly(int progressValues);
      string StatusMessgae
      {
         get;
         set;
      }

      void UpdateUIOnExportComplete();

      void UpdateUIOnExportFailed(string errMsg);

      void EnableControls(bool enable);

      void ShowMessage(string message);
      #endregion public methods

      ExportMediaViewPresenter PresenterMediaView
      {
         get;
      }

      void CloseExportMediaView();

      ExportVideoInfo ExportVideoInfoParam
      {
         get;
         set;
      }

      /// <summary>
      /// Unlike the investigation view, registration takes an id string, so each instance can have
      /// its own workspace.
      /// </summary>
      void RegisterWorkspace(string guid);
      void SetHideButtonOff();
      void SetViewVisibility(bool value);
      void StartPendingExport();

      void ValidateExport();

      void SetEnabledCloseCancelButton(bool enable);
   }
}
