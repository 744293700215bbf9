/*
 * Contract for the investigation export view. Its presenter reads and writes the file name, the
 * destination folder and the export option checkboxes, and it also reaches the WinForms controls
 * themselves. Progress, completion, failure and enabled state are pushed through methods. The view
 * carries the ExportInvestigationInfo being exported, exposes its presenter, and reports a root
 * temp folder.
 */
namespace Syravex.Video.Modules.Export
{
   using System.Windows.Forms;
  
   using Syravex.Video.Modules.Infrastructure.UI.Controls;
   using Syravex.Video.Modules.Infrastructure.UI;
   using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

   public interface IExportInvestigationView : IReviewExport
   {
      #region public properties

      /// <summary>
      /// Unlike IExportMediaView, the file name here is writable as well as readable.
      /// </summary>
      string FileName
      {
         get;
         set;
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

      XPButton XPButtonCloseCancel
      {
         get;
         set;
      }

      XPButton XPButtonExport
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

      NGProgressBar ProgressBarExport
      {
         get;
         set;
      }

      string XPButtonText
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
      #endregion Public properties

      #region public methods

      /// <summary>
      /// Progress can be set together with its status message or through either single-argument
      /// member below.
      /// </summary>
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

      void RegisterWorkspace();      
      #endregion public methods

      /// <summary>
      /// The investigation being exported, set on the view so that the presenter and validation can
      /// read it.
      /// </summary>
      ExportInvestigationInfo ExportInvestigationInfoParam
      {
          get;
          set;
      }

      ExportInvestigationViewPresenter PresenterInvestigationView
      {
         get;
      }      

      void SetViewVisibility(bool visible);
      void SetHideButtonOff();

      /// <summary>
      /// Validation is started from the view, and SetEnabledCloseCancelButton lets the caller lock
      /// the close button while work runs.
      /// </summary>
      void ValidateExport();

      void SetEnabledCloseCancelButton(bool enable);
      string RootTempFolder
      {
          get;
      }
   }
}
